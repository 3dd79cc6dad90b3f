// 替代品：外部库 IISManagerLib（无可用的安装包），只含 InstallService 调用的成员。
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace IISManagerLib
{
    public static class CheckOSInfo
    {
        /// <summary>
        /// 本机操作系统名称
        /// </summary>
        public static string GetOSName()
        {
            return RuntimeInformation.OSDescription.Trim();
        }
    }

    public class IISRuntime
    {
        /// <summary>
        /// Windows 2003/XP 下用 sysocmgr 按应答文件安装IIS
        /// </summary>
        public void InstallIISRun(BackgroundWorker worker)
        {
            string answer = Path.Combine(Path.GetTempPath(), "iis_answer.txt");
            File.WriteAllText(answer, "[Components]\r\niis_common = on\r\niis_inetmgr = on\r\niis_www = on\r\niis_asp = on\r\ncomplusnetwork = on\r\n");
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.StandardInput.WriteLine("sysocmgr /i:%windir%\\inf\\sysoc.inf /u:\"" + answer + "\" /q");
            p.StandardInput.WriteLine("exit");
            p.WaitForExit();
            p.Close();
            worker.ReportProgress(10);
        }
    }
}
