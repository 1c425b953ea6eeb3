/*
 * Runs the update window and holds the static methods and fields that the window uses to drive
 * external tools. Main shows the window modally. check() runs FWUpdate.exe with "-check", then
 * reads an integer Status from the Result section of Result.ini into c_result and sets cFlag.
 * update() runs the flash utility from the FW subfolder and stores its exit code in u_result, then
 * sets uFlag. The window polls uFlag on its progress worker and reads u_result once the bar
 * reaches 100, so these static fields are the only link between the update thread and the UI.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;

using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace FWUpdater
{
    class Program
    {
        // Import the function from the DLL with the same calling convention
        [DllImport("FbkGo.dll", CharSet = CharSet.Unicode)]
        private static extern bool WriteFeedbackFile(string szFbkString, string szModuleName, string szOutputPath);
        [DllImport("user32.dll")]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, UIntPtr wParam, IntPtr lParam);
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// Folder of the entry assembly, reset at the start of check() and update(); every tool and
        /// file path below is built from it.
        /// </summary>
        static string szCurrentPath;
        public static bool cFlag;
        /// <summary>
        /// Set by update() both on completion and on exception; the progress worker holds the bar
        /// at 99 until it turns true.
        /// </summary>
        public static bool uFlag;
        public static int c_result;
        public static int u_result;
        public static ProgramWindow pWindow;
        /// <summary>
        /// Replaced by a new Process on each call to check() or update().
        /// </summary>
        public static Process m_Process;
        /// <summary>
        /// WPF needs a single-threaded apartment to create and show windows; this attribute applies
        /// to Main below.
        /// </summary>
        [STAThread]
        

        static void Main(string[] args)
        {

            cFlag = false;
            uFlag = false;
            // u_result starts at -1, so the window reports failure unless update() runs the
            // utility to completion and it exits with 0.
            u_result = -1;

            pWindow = new ProgramWindow();

            // ShowDialog blocks until the window closes, so Main returns and the process ends only
            // then.
            pWindow.ShowDialog();
           
        }

        public static void check()
        {
            szCurrentPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);

            Console.WriteLine(szCurrentPath);

            string execPath = szCurrentPath + "\\FWUpdate.exe";
            string checkPath = szCurrentPath + "\\Result.ini";

            try
            {
                if (Directory.Exists(szCurrentPath))
                {
                    m_Process = new Process();
                    m_Process.StartInfo.FileName = execPath; // Specify exe name.
                    m_Process.StartInfo.Arguments = "-check";
                    m_Process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    m_Process.Start();

                    // Waits here for the process to exit.
                    m_Process.WaitForExit();

                    // Capacity 255 matches the size passed to GetPrivateProfileString, so the read
                    // cannot overrun the buffer.
                    StringBuilder value = new StringBuilder(255);

                    if (Directory.Exists(szCurrentPath))
                    {
                        // If the key or the file is missing, the empty default comes back and
                        // int.Parse throws; the catch shows the message and cFlag stays false. A
                        // line "Status=3" gives c_result 3.
                        GetPrivateProfileString("Result", "Status", "", value, 255, checkPath);
                        c_result = int.Parse(value.ToString());
                        cFlag = true;
                        Console.WriteLine(value + ", " + c_result);
                    }

                }

            }
            catch (Exception err)
            {
                // Any failure, such as a missing executable or a non-numeric Status, ends up here;
                // c_result and cFlag keep their earlier values.
                System.Windows.MessageBox.Show(err.Message);
            }
        }

        public static void update()
        {
            szCurrentPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);

            Console.WriteLine(szCurrentPath);

            string execPath = szCurrentPath + "\\FW\\ASUSHIDFWU";
            try
            {
                if (Directory.Exists(szCurrentPath))
                {
                    m_Process = new Process();
                    // The working directory is the FW folder, so the relative .ini and .bin names
                    // in the arguments resolve there.
                    m_Process.StartInfo.WorkingDirectory = szCurrentPath + "\\FW"; ;
                    m_Process.StartInfo.FileName = execPath; // Specify exe name.
                    // The argument string is passed to the utility verbatim.
                    m_Process.StartInfo.Arguments = "AURJ0-S452.ini AURJ0-S452.bin 08005000 5000 234 N Y";
                    m_Process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    m_Process.Start();

                    // Waits here for the process to exit.
                    m_Process.WaitForExit();
                    // The utility's exit code is the result; 0 means the flash succeeded.
                    u_result = m_Process.ExitCode;
                    uFlag = true;

                }
            }
            catch (Exception err)
            {
                // uFlag is still set so the progress loop can reach 100. u_result is not written
                // here and keeps -1, so the window shows "Update Fail.".
                uFlag = true;
                System.Windows.MessageBox.Show(err.Message);
            }
        }

    }
}
