using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using InstallService.Helper;
using Microsoft.Win32;
using Xunit;

namespace InstallService.Tests
{
    // 由 tests/run 在 stubs 的替代品环境中运行（服务器 127.0.0.1:8888、PATH 上的 cmd.exe、临时注册表）
    public class InstallTests
    {
        private const string helpdb = "C:\\\\zhushouDB\\helpdb";
        private readonly HelperClass hc = new HelperClass();

        /// <summary>
        /// Searches all nested controls; indexing [0] throws if no control has that name.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static void Click(Control c)
        {
            // OnClick is protected, so it is called through reflection to raise Click on forms
            // that are never shown.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        //执行 action 后 cmd.log 新增的内容
        private static string Shell(Action action)
        {
            // The length before the action marks where its output begins, so only text appended
            // during the action is returned; the action must leave cmd.log behind or OpenRead
            // throws.
            long start = File.Exists("cmd.log") ? new FileInfo("cmd.log").Length : 0;
            action();
            using (FileStream fs = File.OpenRead("cmd.log"))
            {
                fs.Seek(start, SeekOrigin.Begin);
                return new StreamReader(fs).ReadToEnd();
            }
        }

        [Fact]
        public void Start_LoadShowsWhetherIISIsInstalled()
        {
            // The key is created before the first form loads and deleted before the second,
            // because the IIS state is read when the form loads.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\InetStp").Close();
            using (EnvConfig env = new EnvConfig())
            {
                // Show raises Load, which fills in the path and the IIS state checked below.
                env.Show();
                Assert.Equal(@"C:\webroot\zzidcconf\", env.path);
                Assert.False(Find<CheckBox>(env, "chkIIS").Checked);
                Assert.Equal("已安装", Find<Label>(env, "lbIISstate").Text);
            }
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\InetStp");
            using (EnvConfig env = new EnvConfig())
            {
                env.Show();
                Assert.True(Find<CheckBox>(env, "chkIIS").Checked);
                Assert.Equal("等待安装", Find<Label>(env, "lbIISstate").Text);
            }
        }

        [Fact]
        public void Window_MinimiseAndClose()
        {
            //Xvfb 下没有窗口管理器，窗口句柄不会真正最小化，所以不显示窗口
            EnvConfig env = new EnvConfig();
            Click(Find<PictureBox>(env, "btnmin"));
            Assert.Equal(FormWindowState.Minimized, env.WindowState);
            Click(Find<PictureBox>(env, "btnclose"));
            Assert.True(env.IsDisposed);
        }

        [Fact]
        public void Browse_FillsInstallPath()
        {
            using (EnvConfig env = new EnvConfig())
            {
                env.Show();
                FolderBrowserDialog folderBrowser = (FolderBrowserDialog)typeof(EnvConfig).GetField("folderBrowser", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(env);
                folderBrowser.SelectedPath = Path.GetTempPath().TrimEnd('/');
                Timer timer = new Timer { Interval = 500 };
                // ShowDialog blocks, so the timer fires inside the modal loop and closes the most
                // recently opened form, the folder dialog, with OK.
                timer.Tick += (s, e) => Application.OpenForms[Application.OpenForms.Count - 1].DialogResult = DialogResult.OK;
                timer.Start();
                Click(Find<PictureBox>(env, "btnbrowse"));
                // Stopped straight after the dialog returns so it cannot close a later form.
                timer.Stop();
                Assert.Equal(folderBrowser.SelectedPath, Find<TextBox>(env, "txtInstallPath").Text);
            }
        }

        [Fact]
        public void InstallIIS_HandsFeatureListAndRestartToShell()
        {
            string log = Shell(() =>
            {
                new EnvConfig().IISManager7();
                hc.reIIS();
            });
            Assert.Contains("start /w pkgmgr /iu:IIS-WebServerRole;IIS-WebServer;", log);
            Assert.Contains("iisreset", log);
        }

        [Fact]
        public void Runtimes_CheckedInRegistryElseInstalled()
        {
            EnvConfig env = new EnvConfig();
            // checkVCRuntime(1) turns true only once the 9.0 servicing key exists.
            Assert.False(env.checkVCRuntime(1));
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\DevDiv\VC\Servicing\9.0").Close();
            Assert.True(env.checkVCRuntime(1));

            // The installer name follows SystemVer: "64" picks vc2008_64.exe, anything else
            // vc2008_86.exe.
            string vc = Application.StartupPath + "\\SoftMgr\\vc2008_" + (env.SystemVer() == "64" ? "64" : "86") + ".exe";
            // Deleted first so that File.Exists proves InstallVC2008 fetched the installer.
            File.Delete(vc);
            string log = Shell(() => env.InstallVC2008());
            Assert.True(File.Exists(vc));
            Assert.Contains(Path.GetFileName(vc) + " /qn REBOOT=Suppress", log);

            Assert.False(hc.checknetframework());
            // An int argument stores a DWORD, which checknetframework reads as "1".
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5").SetValue("Install", 1);
            Assert.True(hc.checknetframework());
            Assert.Contains("start /w pkgmgr /iu:NetFx3", Shell(() => hc.net35()));
        }

        [Fact]
        public void HelperSite_DownloadedUnzippedCreatedAndDatabaseInstalled()
        {
            // A new GUID folder each run, so index.html can only come from this extraction.
            string site = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Assert.True(EnvConfig.DownloadSite());
            hc.UnZip(Application.StartupPath + "\\SoftMgr\\ServerHelper.zip", site);
            Assert.True(File.Exists(Path.Combine(site, "index.html")));

            string log = Shell(() =>
            {
                hc.crtSite("ServerHelper", "", "", "8888", site, "0", "0", "0", "<SITE_PASSWORD>", "", false, "", "ServerHelperPool");
                hc.Modappide("ServerHelperPool");
            });
            Assert.Contains("add apppool /name:ServerHelperPool", log);
            Assert.Contains("add site /name:ServerHelper /bindings:http/*:8888: /physicalPath:\"" + site + "\" /applicationDefaults.applicationPool:ServerHelperPool", log);
            Assert.Contains("set apppool /apppool.name:ServerHelperPool /processModel.identityType:LocalSystem", log);

            File.Delete(helpdb);
            EnvConfig env = new EnvConfig();
            env.InstallDB();
            Assert.Contains("administrator", File.ReadAllText(helpdb));
            // Replacing the file and calling InstallDB again shows that an existing database is
            // left as it is.
            File.WriteAllText(helpdb, "kept");
            env.InstallDB();
            Assert.Equal("kept", File.ReadAllText(helpdb));
        }

        [Fact]
        public void InitialPassword_SavedInDatabaseAndNotice()
        {
            EnvConfig env = new EnvConfig();
            File.Delete(helpdb);
            env.InstallDB();
            string pwd = env.GenerateRandom();
            // Eight characters, the first a letter or underscore, never a digit.
            Assert.Matches("^[A-Za-z_][A-Za-z0-9_]{7}$", pwd);

            hc.updateuser(pwd);
            hc.updatesystem();
            DataSet ds = new DataSet();
            ds.ReadXml(helpdb);
            Assert.Equal(pwd, ds.Tables["user"].Select("username='administrator'")[0]["password"]);
            Assert.Equal(IISManagerLib.CheckOSInfo.GetOSName(), ds.Tables["system"].Rows[0]["osname"]);

            env.ReturnSiteConf(pwd);
            // The notice is looked for on the Desktop folder named in the current user's Shell
            // Folders key.
            string desktop = Registry.CurrentUser.OpenSubKey(@"software\microsoft\windows\currentversion\explorer\shell folders").GetValue("Desktop").ToString();
            string notice = File.ReadAllText(desktop + "\\Web小助手初始配置信息.txt");
            Assert.Contains("http://" + env.getserverIP() + ":8888", notice);
            Assert.Contains("初始用户名：administrator", notice);
            Assert.Contains("初始密码：" + pwd, notice);
        }

        [Fact]
        public void Statistics_ServerCountsOneReport()
        {
            string count = "http://127.0.0.1:8888/alrelor_ip/servlet/IPCount?IP=" + EnvConfig.GetIP() + "&KEY=" + DateTime.Now.ToString("yyyyMMdd") + "alrelor";
            int before = int.Parse(new WebClient().DownloadString(count));
            new EnvConfig().ReportStatistics();
            Assert.Equal(before + 2, int.Parse(new WebClient().DownloadString(count)));
        }

        [Fact]
        public void Progress_MovesBar()
        {
            using (EnvConfig env = new EnvConfig())
            {
                env.Show();
                // Called directly with a null sender; the bar takes ProgressPercentage as its
                // value.
                env.ProgressChangedEvent(null, new ProgressChangedEventArgs(60, null));
                Assert.Equal(60, Find<ProgressBar>(env, "pbar").Value);
            }
        }

        [Fact]
        public void Failures_LoggedAndHandedToCompletion()
        {
            string path = Path.GetTempFileName();
            Assert.False(HelperClass.NetDownloadFile("http://127.0.0.1:8888/missing.zip", path));

            //安装路径是一个文件：站点解压失败
            EnvConfig env = new EnvConfig();
            env.InstallDB();
            // A file as the install path makes extraction into it fail, so DoWork throws.
            env.sitepath = Path.GetTempFileName();
            Assert.ThrowsAny<Exception>(() => env.DoWork(null, null));

            //没有配置数据库：修改初始密码失败
            File.Delete(helpdb);
            // The old log is removed so the check below sees only this run's entry.
            File.Delete(Application.StartupPath + "\\log.txt");
            // With chkHelper unchecked, DoWork goes on to the password update, which fails because
            // helpdb has been deleted.
            Find<CheckBox>(env, "chkHelper").Checked = false;
            Assert.ThrowsAny<Exception>(() => env.DoWork(null, null));
            Assert.Contains("修改初始密码异常", File.ReadAllText(Application.StartupPath + "\\log.txt"));
        }
    }
}
