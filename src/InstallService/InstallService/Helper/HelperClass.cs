using System;
using System.Data;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;

namespace InstallService.Helper
{
    /// <summary>
    /// Helpers for the installer: IIS, .NET 3.5 and site setup through shell commands, zip
    /// extraction, downloads and edits to the helper database.
    /// </summary>
    public class HelperClass
    {
        //IIS7 命令行工具
        private const string appcmd = "%windir%\\system32\\inetsrv\\appcmd.exe";
        //配置数据库，与 EnvConfig.InstallDB 下载的路径一致
        private const string helpdb = "C:\\\\zhushouDB" + "\\helpdb";

        /// <summary>
        /// 获取系统盘
        /// </summary>
        public string getDisk()
        {
            return Environment.GetEnvironmentVariable("SystemDrive");
        }

        /// <summary>
        /// 检查IIS是否已经安装
        /// </summary>
        public bool checkIISInstalled()
        {
            RegistryKey iisKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\InetStp");
            // Only the presence of the InetStp key is tested; OpenSubKey gives null when it is
            // absent, and its values are never read.
            if (iisKey == null) return false;
            iisKey.Close();
            return true;
        }

        /// <summary>
        /// 重启IIS
        /// </summary>
        public void reIIS()
        {
            try
            {
                EnvConfig.RunCmd(new string[] { "iisreset" });
            }
            catch (Exception e)
            {
                log("重启IIS异常：" + e.Message);
            }
        }

        /// <summary>
        /// 检查是否安装.NET Framework 3.5
        /// </summary>
        public bool checknetframework()
        {
            RegistryKey netKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5");
            if (netKey == null) return false;
            object install = netKey.GetValue("Install");
            netKey.Close();
            // A DWORD value of 1 turns into "1"; a key with no Install value counts as not
            // installed.
            return install != null && install.ToString() == "1";
        }

        /// <summary>
        /// 开启.NET Framework 3.5
        /// </summary>
        public void net35()
        {
            try
            {
                // start /w makes the shell wait until pkgmgr exits before the next command runs.
                EnvConfig.RunCmd(new string[] { "start /w pkgmgr /iu:NetFx3" });
            }
            catch (Exception e)
            {
                log("安装.NET Framework 3.5异常：" + e.Message);
            }
        }

        /// <summary>
        /// 解压zip到目标目录，覆盖已有文件
        /// </summary>
        public void UnZip(string zipFile, string targetDir)
        {
            FastZip fz = new FastZip();
            // Without this, folders that are empty in the archive are not created. A null filter
            // extracts every entry.
            fz.CreateEmptyDirectories = true;
            fz.ExtractZip(zipFile, targetDir, null);
        }

        /// <summary>
        /// 创建应用程序池及web站点（flag1 至 extra3 在调用处含义不明，保留未用）
        /// </summary>
        public void crtSite(string siteName, string ip, string hostName, string port, string sitePath, string flag1, string flag2, string flag3, string sitePassword, string extra1, bool extra2, string extra3, string poolName)
        {
            // Nothing is caught here, so a failure reaches the caller, unlike Modappide. The pool
            // is added first because the site names it as its application pool.
            string[] cmd = new string[2];
            cmd[0] = appcmd + " add apppool /name:" + poolName;
            cmd[1] = appcmd + " add site /name:" + siteName + " /bindings:http/" + (ip == "" ? "*" : ip) + ":" + port + ":" + hostName
                + " /physicalPath:\"" + sitePath + "\" /applicationDefaults.applicationPool:" + poolName;
            EnvConfig.RunCmd(cmd);
        }

        /// <summary>
        /// 修改应用程序池标识为LocalSystem
        /// </summary>
        public void Modappide(string poolName)
        {
            try
            {
                EnvConfig.RunCmd(new string[] { appcmd + " set apppool /apppool.name:" + poolName + " /processModel.identityType:LocalSystem" });
            }
            catch (Exception e)
            {
                log("修改应用程序池标识异常：" + e.Message);
            }
        }

        /// <summary>
        /// 写日志
        /// </summary>
        public void log(string msg)
        {
            try
            {
                // Every error is swallowed so that logging can never replace the exception a
                // caller is already handling.
                File.AppendAllText(Application.StartupPath + "\\log.txt", DateTime.Now + " " + msg + "\r\n");
            }
            catch { }
        }

        /// <summary>
        /// 修改助手管理员administrator的密码
        /// </summary>
        public void updateuser(string pwd)
        {
            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(helpdb);
                // Every row matching administrator is updated; with none the file is still
                // rewritten unchanged, and a missing user table throws.
                foreach (DataRow dr in ds.Tables["user"].Select("username='administrator'"))
                {
                    dr["password"] = pwd;
                }
                ds.WriteXml(helpdb);
            }
            catch (Exception e)
            {
                log("修改初始密码异常：" + e.Message);
                // Rethrown after logging so the caller still sees the failure.
                throw;
            }
        }

        /// <summary>
        /// 写入服务器操作系统名称
        /// </summary>
        public void updatesystem()
        {
            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(helpdb);
                // Only the first row is written; an empty system table throws.
                ds.Tables["system"].Rows[0]["osname"] = IISManagerLib.CheckOSInfo.GetOSName();
                ds.WriteXml(helpdb);
            }
            catch (Exception e)
            {
                log("写入系统信息异常：" + e.Message);
                throw;
            }
        }

        /// <summary>
        /// 下载文件，成功返回true
        /// </summary>
        public static bool NetDownloadFile(string url, string path)
        {
            try
            {
                DownloadFile(url, path);
                return true;
            }
            catch
            {
                // Any exception, including a bad URL or a missing file on the server, becomes
                // false.
                return false;
            }
        }

        /// <summary>
        /// 下载文件，失败抛出异常
        /// </summary>
        public static void DownloadFile(string url, string path)
        {
            using (WebClient wc = new WebClient())
            {
                wc.DownloadFile(url, path);
            }
        }
    }
}
