using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using NetFwTypeLib;
using ICSharpCode.SharpZipLib.Zip;
using System.Web;
using Microsoft.Win32;
using System.DirectoryServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Management;
using System.Configuration;
using InstallService.Helper;

namespace InstallService
{
    public partial class EnvConfig : Form
    {
        private HelperClass hc = new HelperClass();
        public string path = null;

        public string sitepath = "";
        private string operatingSystemName;
        public EnvConfig()
        {
            InitializeComponent();
            this.MouseDown += new MouseEventHandler(Form_MouseDown);
        }
        //移动窗体
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        private void Form_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            // With no border the form has no title bar, so a press on the form's own surface is
            // turned into a system move. Capture is released first so the system can take the
            // mouse; SC_MOVE + HTCAPTION is 0xF012. Presses on child controls never reach this
            // handler.
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        protected string OperatingSystemName
        {
            get
            {
                // Computed on first read and cached for the life of the form.
                if (operatingSystemName == null)
                {
                    operatingSystemName = IISManagerLib.CheckOSInfo.GetOSName();
                }
                return operatingSystemName;
            }
        }

        private void EnvConfig_Load(object sender, EventArgs e)
        {
            // DoWork runs on the worker thread yet sets lbtext.Text and reads chkHelper.Checked.
            // Without this switch those calls throw InvalidOperationException.
            CheckForIllegalCrossThreadCalls = false;
            try
            {
                // This keeps only the first character of what getDisk returns. For example, "D:\"
                // gives "D:\webroot\zzidcconf\". Any exception leaves path null and chkIIS still
                // checked.
                path = hc.getDisk().Substring(0, 1);
                path += ":\\webroot\\zzidcconf\\";
                if (hc.checkIISInstalled())
                {
                    // chkIIS is disabled, so this unchecking is the only thing that makes
                    // btnInstall skip the IIS step.
                    chkIIS.Checked = false;
                    lbIISstate.Text = "已安装";
                }

            }
            catch { }

        }

        private void btnmin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void btnclose_Click(object sender, EventArgs e)
        {
            this.Close();
            base.Dispose();
            Application.Exit();
            
        }

        private void btnbrowse_Click(object sender, EventArgs e)
        {
            if (this.folderBrowser.ShowDialog() == DialogResult.OK)
            {
                txtInstallPath.Text = this.folderBrowser.SelectedPath;
            }
        }
        public void IISManager7()
        {
            try
            {
                string[] cmd;
                cmd = new string[1];
                cmd[0] = "start /w pkgmgr /iu:IIS-WebServerRole;IIS-WebServer;IIS-CommonHttpFeatures;IIS-StaticContent;IIS-DefaultDocument;IIS-DirectoryBrowsing;IIS-HttpErrors;IIS-HttpRedirect;IIS-ApplicationDevelopment;IIS-ASPNET;IIS-NetFxExtensibility;IIS-CGI;IIS-ISAPIExtensions;IIS-ISAPIFilter;IIS-ServerSideIncludes;IIS-HealthAndDiagnostics;IIS-HttpLogging;IIS-LoggingLibraries;IIS-RequestMonitor;IIS-HttpTracing;IIS-CustomLogging;IIS-ODBCLogging;IIS-Security;IIS-BasicAuthentication;IIS-WindowsAuthentication;IIS-DigestAuthentication;IIS-ClientCertificateMappingAuthentication;IIS-IISCertificateMappingAuthentication;IIS-URLAuthorization;IIS-RequestFiltering;IIS-ASP;IIS-IPSecurity;IIS-Performance;IIS-WebServerManagementTools;IIS-ManagementConsole;IIS-ManagementScriptingTools;IIS-ManagementService;IIS-IIS6ManagementCompatibility;IIS-Metabase;IIS-WMICompatibility;IIS-LegacyScripts;IIS-LegacySnapIn;WAS-WindowsActivationService;WAS-ProcessModel;WAS-NetFxEnvironment;WAS-ConfigurationAPI;";
                RunCmd(cmd);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        public static string RunCmd(string[] cmd)
        {
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.StandardInput.AutoFlush = true;
            for (int i = 0; i < cmd.Length; i++)
            {
                p.StandardInput.WriteLine(cmd[i]);
            }
            p.StandardInput.WriteLine("exit");
            // Output is read to the end before WaitForExit, so cmd cannot stall on a full output
            // pipe while this side waits. The "exit" written above is what ends cmd and lets
            // ReadToEnd return.
            string strRst = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Close();
            return strRst;
        }
        

        private void btnInstall_Click(object sender, EventArgs e)
        {
            btnInstall.BackgroundImage = InstallService.Properties.Resources.install1;
            btnInstall.Enabled = false;
            // The IIS step runs here on the UI thread, before the worker starts, so the window
            // does not respond until it ends. Its failures are swallowed and the site install
            // still goes ahead.
            if (chkIIS.Checked)
            {
                confWorker.ReportProgress(0);
                try
                {
                    lbtext.Text = "正在为您安装IIS，请不要关闭窗口...";
                    // Major version 6 and up uses pkgmgr through cmd. Older systems use
                    // IISRuntime, which is handed confWorker for progress.
                    if (System.Environment.OSVersion.Version.Major >= 6)
                    {
                        IISManager7();
                    }
                    else
                    {
                        IISManagerLib.IISRuntime iis = new IISManagerLib.IISRuntime();
                        iis.InstallIISRun(confWorker);
                    }
                    confWorker.ReportProgress(20);
                    lbtext.Text = "正在重启IIS，请不要关闭窗口...";
                    hc.reIIS();
                }
                catch { }
            }
            
            // sitepath is read on the UI thread before the worker starts. DoWork unzips into it
            // and points the site at it.
            sitepath = txtInstallPath.Text.Trim();
           
            lbtext.Visible = true;
            pbar.Visible = true;
            confWorker.WorkerReportsProgress = true;
            confWorker.WorkerSupportsCancellation = true;
            // Handlers are added on every call. btnInstall is disabled above, so this runs once. A
            // second run would fire each handler twice, and RunWorkerAsync throws while the worker
            // is still busy.
            confWorker.DoWork += new DoWorkEventHandler(DoWork);
            confWorker.ProgressChanged += new ProgressChangedEventHandler(ProgressChangedEvent);
            confWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CompleteWork);
            confWorker.RunWorkerAsync();
        }


        public void DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                confWorker.ReportProgress(30);
                // Type 1 falls into the final branch of checkVCRuntime, so this tests the 9.0
                // servicing key.
                if (!checkVCRuntime(1))
                {
                    InstallVC2008();
                }
                if (!hc.checknetframework())
                {
                    hc.net35();
                }
                if (chkHelper.Checked)
                {
                    try
                    {
                        lbtext.Text = "正在为您配置站点信息，安装过程较慢，请耐心等待...";
                        DownloadSite();                      
                        hc.UnZip(Application.StartupPath + "\\SoftMgr\\ServerHelper.zip",sitepath);
                        
                        confWorker.ReportProgress(50);
                        //创建web站点
                        hc.crtSite("ServerHelper", "", "", "8888", sitepath, "0", "0", "0", "<SITE_PASSWORD>", "", false, "", "ServerHelperPool");//创建助手站点 端口8888

                        NetFwAddPorts("星帆助手", "8888", "TCP");
                        confWorker.ReportProgress(60);
                        //自动导入系统配置数据库
                        InstallDB();
                        confWorker.ReportProgress(80);
                        hc.Modappide("ServerHelperPool");
                    }
                    catch (Exception ex)
                    {
                        hc.log("安装站点时异常：" + ex.Message); 
                        // Rethrown to the outer catch, which logs again and rethrows. The site
                        // failure is therefore logged twice and reaches CompleteWork as e.Error.
                        throw;
                    }
                }
                // The password is applied through updateuser before ReturnSiteConf writes it out,
                // so the desktop file holds the value that was set.
                string sitepwd = GenerateRandom();
                hc.updateuser(sitepwd);

                hc.updatesystem();
                ReturnSiteConf(sitepwd);      
                ReportStatistics();               
                lbtext.Text = "星帆web助手安装完成。";
                confWorker.ReportProgress(100);
            }
            catch(Exception ex)
            {
                hc.log("web站点安装过程中出现异常：" + ex.Message);
                throw;//交给 CompleteWork 提示安装失败
            }
        }
        public static bool DownloadSite()
        {
            try
            {
                string zipPath = Application.StartupPath + "\\SoftMgr\\ServerHelper.zip";
                // The old zip is deleted first, so a failed download leaves no zip rather than an
                // older one. DownloadSite's result is not checked by DoWork.
                if (File.Exists(zipPath))
                {
                    File.Delete(zipPath);
                }
                bool bdown = false;
                System.Net.NetworkInformation.Ping firstPing = new System.Net.NetworkInformation.Ping();
                // Ping.Send waits up to 1000 ms. If LanServer answers, its port 8888 is tried
                // first and the public mirror is the fallback. Otherwise the mirror is tried first
                // and then BackupServer. A missing or unresolvable LanServer makes Send throw,
                // which returns false and downloads nothing.
                System.Net.NetworkInformation.PingReply reply = firstPing.Send(ConfigurationManager.AppSettings["LanServer"], 1000);
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    bdown = HelperClass.NetDownloadFile("http://" + ConfigurationManager.AppSettings["LanServer"] + ":8888/ServerHelper.zip", zipPath);
                    if (!bdown)
                    {
                        HelperClass.DownloadFile("http://mirror.example/most/web/ServerHelper.zip", zipPath);
                    }
                }
                else
                {
                    bool bdown2 = HelperClass.NetDownloadFile("http://mirror.example/most/web/ServerHelper.zip", zipPath);
                    if (!bdown2)
                    {
                        HelperClass.DownloadFile("http://" + ConfigurationManager.AppSettings["BackupServer"] + "/manager/ServerHelper.zip", zipPath);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public void InstallDB()
        {
            try
            {
                string dbDir = "C:\\\\zhushouDB";
                if (!System.IO.Directory.Exists(dbDir))
                {
                    System.IO.Directory.CreateDirectory(dbDir);
                    // The SYSTEM rule is only added when the folder is created here, so an
                    // existing folder keeps its ACL. An existing helpdb is never downloaded again.
                    EnvConfig.AddFolderPower(dbDir);
                }
                if (!File.Exists(dbDir + "\\helpdb"))
                {
                    DownloadSiteDB(dbDir + "\\helpdb");
                }               
            }
            catch (Exception e)
            {
                hc.log("导入数据库异常：" + e.Message);
            }
        }
        public static void AddFolderPower(string dirPath)
        {
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(dirPath);
                DirectorySecurity dSecurity = dInfo.GetAccessControl(AccessControlSections.All);
                InheritanceFlags iFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                // ContainerInherit | ObjectInherit with PropagationFlags.None gives SYSTEM full
                // control of the folder and of every subfolder and file created under it.
                FileSystemAccessRule fsaRule = new FileSystemAccessRule("SYSTEM", FileSystemRights.FullControl, iFlags, PropagationFlags.None, AccessControlType.Allow);
                bool addResult = false;
                dSecurity.ModifyAccessRule(AccessControlModification.Add, fsaRule, out addResult);
                dInfo.SetAccessControl(dSecurity);
            }
            catch
            { }
        }


        public static bool DownloadSiteDB(string dbpath)//从远程下载配置数据库
        {
            try
            {
                bool bdown = false;
                System.Net.NetworkInformation.Ping firstPing = new System.Net.NetworkInformation.Ping();
                System.Net.NetworkInformation.PingReply reply = firstPing.Send(ConfigurationManager.AppSettings["LanServer"], 1000);
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    bdown = HelperClass.NetDownloadFile("http://" + ConfigurationManager.AppSettings["LanServer"] + ":8888/helpdb", dbpath);
                    if (!bdown)
                    {
                        HelperClass.DownloadFile("http://mirror.example/most/web/helpdb", dbpath);
                    }
                }
                else
                {
                    bool bdown2 = HelperClass.NetDownloadFile("http://mirror.example/most/web/helpdb", dbpath);
                    if (!bdown2)
                    {
                        HelperClass.DownloadFile("http://" + ConfigurationManager.AppSettings["BackupServer"] + "/manager/helpdb", dbpath);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public void ProgressChangedEvent(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Values outside the bar's 0..100 range throw ArgumentOutOfRangeException, which
                // is swallowed here.
                pbar.Value = e.ProgressPercentage;
                string strps = pbar.Value + "%";
                Font drawFont = new Font("微软雅黑", 10, FontStyle.Regular);
                // Text is drawn straight onto the bar's surface and is not kept. The next repaint
                // of the bar clears it. With a 632×10 bar the point is (306, -5).
                PointF drawPoint = new PointF(pbar.Width / 2 - 10, pbar.Height / 2 - 10);
                if (pbar.Value >= 90)
                {
                    pbar.CreateGraphics().DrawString(strps, drawFont, Brushes.Red, drawPoint);
                }
                else
                {
                    pbar.CreateGraphics().DrawString(strps, drawFont, Brushes.Black, drawPoint);
                }
            }
            catch
            {
            }
        }
        public void CompleteWork(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // e.Error is set when DoWork rethrows. The form then stays open with btnInstall
                // still disabled.
                if (e.Error != null)
                {
                    MessageBox.Show("安装过程中出现异常：" + e.Error.Message + "，详见log.txt", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                DialogResult bBox = MessageBox.Show("环境配置及主程序已安装完成，是否现在浏览网页配置信息", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (bBox == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start("http://" + getserverIP() + ":8888");
                }
                this.Close();
                this.Dispose();
            }
            catch { }
        }

        public string getserverIP()//获取服务器ip
        {
            
            string IP = "localhost";
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (Convert.ToBoolean(mo["ipEnabled"]) == true)
                {
                    // Only the first address of the first IP-enabled adapter found is used.
                    // "localhost" is returned when no adapter is enabled.
                    IP = ((String[])(mo["IPAddress"]))[0];
                    return IP;
                }
            }
            return IP;
        }

        public string NetFwAddPorts(string fwname, string fwport, string fwxy)//添加防火墙白名单 端口
        {
            string result = "";
            try
            {
                NetFwTypeLib.INetFwMgr Mgr = (NetFwTypeLib.INetFwMgr)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr"));
                NetFwTypeLib.INetFwOpenPort objPort = (NetFwTypeLib.INetFwOpenPort)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwOpenPort"));

                objPort.Name = fwname;
                // A port that is not numeric throws FormatException, and its message becomes the
                // return value.
                objPort.Port = Convert.ToInt32(fwport);
                // Any protocol other than "TCP", in any letter case, is opened as UDP.
                if (fwxy.ToUpper() == "TCP")
                    objPort.Protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
                else
                    objPort.Protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP;
                objPort.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                objPort.Enabled = true;
                bool flag = false;
                foreach (NetFwTypeLib.INetFwOpenPort gpo in Mgr.LocalPolicy.CurrentProfile.GloballyOpenPorts)     //不循环一下有问题
                {
                    if (objPort == gpo)
                    {
                        flag = true;
                        break;
                    }
                }
                // "" is returned when a matching entry was found. The success text is returned
                // only after an add.
                if (!flag)
                {
                    Mgr.LocalPolicy.CurrentProfile.GloballyOpenPorts.Add(objPort);
                    result = "添加成功";
                }
            }
            catch (Exception e)
            {
                result = e.Message;
            }
            return result;
        }        


        public void ReportStatistics()
        {
            string Serversip = GetIP();
            try
            {
                // The key is the current date as yyyyMMdd with a fixed suffix, so it changes
                // daily.
                string str = DateTime.Now.ToString("yyyyMMdd") + "alrelor";
                string path = "http://" + ConfigurationManager.AppSettings["StatServer"] + "/alrelor_ip/servlet/IPCount?IP=" + Serversip + "&KEY=" + str;
                this.GetRequest(path, 10000, Encoding.UTF8, Encoding.UTF8);

            }
            catch (Exception e)
            {
                hc.log("调用接口出错了，错误原因：" + e.Message);
            }

        }


        public string GetRequest(string url, int timeout,
      Encoding requestCoding, Encoding responseCoding)
        {
            string retString = string.Empty;
            try
            {
                WebRequest req = WebRequest.Create(url);
                req.Method = "GET";
                req.ContentType = "text/html;charset=UTF-8";
                WebResponse response = req.GetResponse();
                Stream stream = response.GetResponseStream();
                StreamReader reader = new StreamReader(stream, Encoding.Default);
                reader.ReadToEnd();
                reader.Close();
                response.Close();
                // The response body is read and thrown away. Callers only get this fixed text or
                // the exception message.
                return "接口调用成功！";

            }
            catch (Exception err)
            {
                hc.log("调用接口返回异常信息:" + err.Message);
                return err.Message;
            }
        }
        public string SystemVer()
        {

            string systemInfo = string.Empty;
            try
            {
                ConnectionOptions oConn = new ConnectionOptions();
                ManagementScope oMs = new ManagementScope("\\\\localhost", oConn);
                ObjectQuery oQuery = new System.Management.ObjectQuery("select AddressWidth from Win32_Processor");
                ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
                ManagementObjectCollection oReturnCollection = oSearcher.Get();
                foreach (ManagementObject oReturn in oReturnCollection)
                {
                    // AddressWidth of the last processor listed, e.g. "64". On failure the result
                    // is "", which every caller treats as not 64-bit.
                    systemInfo = oReturn["AddressWidth"].ToString();
                }
            }
            catch
            { }
            return systemInfo;
        }

        /////////////////检查vc2008/////////////////////////


        public bool checkVCRuntime(int type)//检查是否安装VC运行库
        {
            RegistryKey SoftWare = Registry.LocalMachine;

            RegistryKey SubSoftWare = null;
            // On 64-bit, Wow6432Node is tried first and the native key is the fallback. Only
            // whether the key exists matters.
            if (SystemVer() == "64")
            {
                if (type == 2)
                {
                    // Opening with writable=true can throw when the process lacks write access to
                    // HKLM. That exception is not caught here.
                    SubSoftWare = SoftWare.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\DevDiv\VC\Servicing\11.0", true);
                }
                else if (type == 3)
                {
                    SubSoftWare = SoftWare.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\DevDiv\VC\Servicing\14.0", true);
                }
                else
                {
                    SubSoftWare = SoftWare.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\DevDiv\VC\Servicing\9.0", true);
                }
            }
            if (SubSoftWare == null)
            {
                if (type == 2)
                {
                    SubSoftWare = SoftWare.OpenSubKey(@"SOFTWARE\Microsoft\DevDiv\VC\Servicing\11.0", true);
                }
                else if (type == 3)
                {
                    // The native fallback maps type 3 to 12.0.
                    SubSoftWare = SoftWare.OpenSubKey(@"SOFTWARE\Microsoft\DevDiv\VC\Servicing\12.0", true);
                }
                else
                {
                    SubSoftWare = SoftWare.OpenSubKey(@"SOFTWARE\Microsoft\DevDiv\VC\Servicing\9.0", true);
                }
            }

            if (SubSoftWare == null) return false;
            else
                return true;
        }
        //检查VC++2008是否已经安装
        public bool checkvcversion()
        {
            object DisplayName = null;
            RegistryKey myRegistryKey = null;
            string keyName = null;
            if (SystemVer() == "64")
            {
               keyName = @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";                            
            }
            else
            {
               keyName = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
            }
            RegistryKey RegistryKeyGroup = Registry.LocalMachine.OpenSubKey(keyName);
            try
            {
                // If the Uninstall key is missing, RegistryKeyGroup is null and the
                // NullReferenceException lands in the catch, giving false.
                string[] subKeyNames = RegistryKeyGroup.GetSubKeyNames();
                for (int i = 0; i < subKeyNames.Length; i++)
                {
                    string myKey = subKeyNames[i];
                    myRegistryKey = RegistryKeyGroup.OpenSubKey(myKey);
                    DisplayName = myRegistryKey.GetValue("DisplayName");
                    if (DisplayName != null)
                    {
                        // Only 2008 entries whose name contains x86 count. On 64-bit the
                        // Wow6432Node uninstall list is the one searched.
                        if (DisplayName.ToString().Contains("Microsoft Visual C++ 2008") && DisplayName.ToString().Contains("x86")) //仅安装x86 2008
                        {
                            RegistryKeyGroup.Close();
                            return true;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            RegistryKeyGroup.Close();
            return false;
        }
        /// <summary>
        /// 安装vc2008
        /// </summary>
        public void InstallVC2008(int type = 0)// 为零时按系统位数选择，不为零时安装32位
        {
            try
            {
                string vcpath = "vc2008_86.exe";
                string serverpath = Application.StartupPath + "\\SoftMgr\\";                
                // Type 0 picks the installer by system bitness. Any other type always uses the
                // 32-bit one. An existing file in SoftMgr is reused without downloading.
                if (SystemVer() == "64" && type == 0)
                {
                    vcpath = "vc2008_64.exe";
                }
                if (!File.Exists(serverpath + vcpath))
                {
                    bool bdown = false;
                    System.Net.NetworkInformation.Ping firstPing = new System.Net.NetworkInformation.Ping();
                    System.Net.NetworkInformation.PingReply reply = firstPing.Send(ConfigurationManager.AppSettings["LanServer"], 1000);
                    if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                    {
                        bdown = HelperClass.NetDownloadFile("http://" + ConfigurationManager.AppSettings["LanServer"] + ":8888/" + vcpath, serverpath + vcpath);
                        if (!bdown)
                        {
                            HelperClass.DownloadFile("http://mirror.example/most/web/" + vcpath, serverpath + vcpath);
                        }
                    }
                    else
                    {
                        bool bdown2 = HelperClass.NetDownloadFile("http://mirror.example/most/web/" + vcpath, serverpath + vcpath);
                        if (!bdown2)
                        {
                            HelperClass.DownloadFile("http://" + ConfigurationManager.AppSettings["BackupServer"] + "/manager/" + vcpath, serverpath + vcpath);
                        }
                    }
                }
                string ds = serverpath + vcpath;
                // Each path segment containing a space is quoted on its own so cmd keeps it as one
                // token. For example, C:\Program Files\X\SoftMgr\vc2008_86.exe becomes C:\"Program
                // Files"\X\SoftMgr\vc2008_86.exe. Every segment gets a trailing "\", and the last
                // one is cut off below.
                string[] strarr = ds.Split('\\');
                string strvc = null;
                foreach (string str in strarr)
                {
                    if (str.Contains(" "))
                    {
                        strvc += "\"" + str + "\"" + "\\";
                    }
                    else
                    {
                        strvc += str + "\\";
                    }
                }
                strvc = strvc.Substring(0, strvc.Length - 1);
                // start /wait keeps cmd from reading the following "exit" until the installer
                // returns, so RunCmd blocks for the whole install.
                string[] cmd = { "start /wait " + strvc + " /qn REBOOT=Suppress" };
                RunCmd(cmd);

            }
            catch (Exception e)
            {
                hc.log("安装vc++2008异常：" + e.Message);
            }
        }
       
        /// <summary>
        /// 根据配置桌面返回站点密码
        /// </summary>
        public void ReturnSiteConf(string sitepwd)
        {
            // This lookup sits outside the try. A missing key or value throws into DoWork and
            // fails the whole install.
            RegistryKey regDesktop = OpenRegistryPath(Registry.CurrentUser, @"\software\microsoft\windows\currentversion\explorer\shell folders");
            string RegDir = regDesktop.GetValue("Desktop").ToString();
            try
            {
                // Append means every install adds a new block, so earlier passwords stay in the
                // file.
                using (FileStream aFileTxt = new FileStream(RegDir + "\\Web小助手初始配置信息.txt", FileMode.Append))
                {
                    string zhushouurl = "http://" + getserverIP() + ":8888";
                    string text = DateTime.Now + " Web助手初始信息: \r\n";
                    text += "助手站点连接路径：\r\n";
                    text += zhushouurl + "\r\n";
                    text += " 初始用户名：administrator \r\n";
                    text += " 初始密码：";
                    text += sitepwd + "\r\n";
                    text = text.Replace("\n", "\r\n");
                    // Encoding.Default writes in the system ANSI code page, so the file opens
                    // correctly in editors that assume it.
                    byte[] strBytes = System.Text.Encoding.Default.GetBytes(text);
                    aFileTxt.Write(strBytes, 0, strBytes.Length);
                    aFileTxt.Flush();
                    aFileTxt.Close();

                }
                // Opens the file in whatever program is associated with .txt.
                Process.Start(RegDir + "\\Web小助手初始配置信息.txt");
            }
            catch { }
        }

        /// <summary>
        /// 随机密码
        /// </summary>
        /// <returns></returns>
        public string GenerateRandom()
        {

            string result = "";
            try
            {
                using (RNGCryptoServiceProvider rand = new RNGCryptoServiceProvider())
                {
                    string letters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ_";
                    string lettersAndDigits = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_";
                    // The password is always 8 characters. The first comes from letters only, so
                    // it never starts with a digit, and 7 more come from lettersAndDigits. If
                    // anything throws, the caught exception leaves whatever was built so far,
                    // possibly "".
                    for (int i = 0; i < 1; i++)
                    {
                        result += letters[NextIndex(rand, letters.Length)];
                    }
                    for (int i = 0; i < 7; i++)
                    {
                        result += lettersAndDigits[NextIndex(rand, lettersAndDigits.Length)];
                    }
                }

            }
            catch { }
            return result;
        }

        private static int NextIndex(RandomNumberGenerator rand, int max)
        {
            byte[] buf = new byte[4];
            rand.GetBytes(buf);
            // The result is always in 0..max-1. A max of 0 throws DivideByZeroException. For
            // example, max 63 and a drawn value of 130 give 130 % 63 = 4.
            return (int)(BitConverter.ToUInt32(buf, 0) % (uint)max);
        }
        /// <summary>
        /// 打开注册表路径
        /// </summary>
        /// <param name="root">HKEY_CURRENT_USER;HKEY_LOCAL_MACHINE;HKEY_CLASSES_ROOT;HKEY_USERS;HKEY_CURRENT_CONFIG</param>
        /// <param name="s">注册表项路径</param>
        /// <returns></returns>
        private RegistryKey OpenRegistryPath(RegistryKey root, string s)
        {
            // The path must start with one separator, which is dropped. A trailing one is added so
            // every segment ends in "\". For example, "\software\microsoft" becomes
            // "software\microsoft\", then "software" is opened, then "microsoft". A missing
            // segment makes OpenSubKey return null, and the next pass throws.
            s = s.Remove(0, 1) + @"\";
            while (s.IndexOf(@"\") != -1)
            {
                root = root.OpenSubKey(s.Substring(0, s.IndexOf(@"\")));
                s = s.Remove(0, s.IndexOf(@"\") + 1);
            }
            return root;
        }

        /// <summary>
        /// 获取IP
        /// </summary>
        /// <returns></returns>
        public static string GetIP()
        {
            string result = "127.0.0.1";
            try
            {
                System.Net.WebRequest wr = System.Net.WebRequest.Create("http://ip.qq.com/");
                wr.Timeout = 10000;
                System.Net.WebResponse response = wr.GetResponse();
                Stream stream = response.GetResponseStream();
                System.IO.StreamReader reader2 = new System.IO.StreamReader(stream, System.Text.Encoding.Default);
                string s = reader2.ReadToEnd();
                // Takes the first dotted quad in the page, and the last octet may not be 0. With
                // no match, Value is "", so "" replaces 127.0.0.1.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"((25[0-5]|2[0-4]\d|1\d\d|[1-9]\d|\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]\d|[1-9])");
                System.Text.RegularExpressions.Match match = regex.Match(s);

                result = match.Groups[0].Value;
                stream.Close();
                reader2.Close();

            }
            catch (Exception)
            {
                try
                {
                    string url = "http://www.ip138.com/ip2city.asp";
                    System.Uri geoURI = new System.Uri(url);
                    System.Net.WebRequest geoReq = System.Net.WebRequest.Create(geoURI);
                    System.IO.Stream geoStream = geoReq.GetResponse().GetResponseStream();
                    System.IO.StreamReader sr = new System.IO.StreamReader(geoStream, System.Text.Encoding.Default);
                    string all = sr.ReadToEnd();
                    int startPos = all.IndexOf("[") + 1;
                    // 15 is the length of the longest dotted quad, 255.255.255.255. Shorter
                    // addresses pick up "]" and spaces, which the next line strips. Fewer than 15
                    // remaining characters make Substring throw, and the silent catch keeps the
                    // earlier result.
                    result = all.Substring(startPos, 15);
                    result = result.Replace("]", "").Replace(" ", "");
                }
                catch
                {
                }
            }
            return result;
        }     

    }
}
