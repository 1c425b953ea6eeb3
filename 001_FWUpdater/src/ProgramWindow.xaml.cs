/*
 * Drives the firmware update window. The constructor queries the device through the native
 * library. If ReadCommand answers on product ID 0x18AE, it shows the version taken from the reply.
 * If only 0x18AD is found, it reports bootloader mode. Otherwise it reports no device and never
 * shows Start. Clicking Start runs a BackgroundWorker that paces the progress bar and, in
 * parallel, a background thread running Program.update. When the bar reaches its maximum, the
 * outcome is judged from Program.u_result plus a fresh device check, and on success the user may
 * reboot.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;

using System.Threading;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows.Forms;


namespace FWUpdater
{
    /// <summary>
    /// <para>視窗名稱(ProgramWindow) </para>
    /// </summary>
    public partial class ProgramWindow
    {
        // According to the controller program interface definition, "CommandData" is defined as byte-array type.
        // But, C++ Programs call in a way that is equivalent to referencing a pointer variable, and C# programs should refer to the following (as shown below). 
        [DllImport("AuraIC.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool ReadCommand(int nDeviceVID, int nDevicePID, int icommand, byte[] iData, byte[] retData);

        /// <summary>
        /// Returns whether a device with the given vendor and product ID is present; it is called
        /// with 0x18AD in the constructor and with 0x18AE after the update.
        /// </summary>
        [DllImport("AuraIC.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CheckDevice(int nDeviceVID, int nDevicePID);

        /// <summary>
        /// Its handlers are attached in Window_ContentRendered, which runs before the user can
        /// click Start.
        /// </summary>
        BackgroundWorker worker = new BackgroundWorker();
        Program mProgram = new Program();
        /// <summary>
        /// A Thread can be started only once, so this window can run the update a single time.
        /// </summary>
        Thread updateThread = new Thread(Program.update);
        /// <summary>
        /// Loop counter of worker_DoWork, kept as a field.
        /// </summary>
        int i;

        string TOOL_NAME = "RYUJIN Firmware Update Tool - 0205";
        string TOOL_BUILD = "build 0114";

        public ProgramWindow()
        {

            this.InitializeComponent(); // UI component initialization.

            UpdateProgress.Minimum = 0;
            UpdateProgress.Maximum = 100;
            // Both buffers are 65 bytes. Only the first three request bytes are set and the rest
            // stay zero.
            byte[] iData = new byte[65];
            byte[] retData = new byte[65];
            iData[0] = 2;
            iData[1] = 0;
            iData[2] = 0;

            if (ReadCommand(0x0B05, 0x18AE, 2, iData, retData))
            {

                // The 65-byte reply always decodes to 65 characters, so Substring(12, 4) is always
                // in range; it shows the characters from reply bytes 12 to 15.
                string output = System.Text.Encoding.ASCII.GetString(retData);
                VersionStr.Text = "Current version :   " + output.Substring(12, 4);


            }
            else if (CheckDevice(0x0B05, 0x18AD))
            {
                VersionStr.Text = "Device in Bootloader mode.";
            }
            else
            {
                // No device found: Start stays hidden and the return skips the setup below,
                // leaving only Close.
                VersionStr.Text = "";
                TextDescription.Text = "Device not found !!";
                UpdateProgress.Visibility = Visibility.Hidden;
                BtnClose.Visibility = Visibility.Visible;
                BtnClose.Content = "Close";
                BtnStart.Visibility = Visibility.Hidden;
                BtnStart.Content = "Next";
                BtnConfirm.Visibility = Visibility.Hidden;

                TxtGadgetName.Text = TOOL_NAME;
                TxtVersion.Text = TOOL_BUILD;


                return;

            }



            try
            {
                TextDescription.Text = "Please click next to start the firmware update.";
                BtnClose.Visibility = Visibility.Visible;
                BtnClose.Content = "Close";
                BtnStart.Visibility = Visibility.Visible;
                BtnStart.Content = "Next";
                BtnConfirm.Visibility = Visibility.Hidden;
               
                TxtGadgetName.Text = TOOL_NAME;
                TxtVersion.Text = TOOL_BUILD;


            }

            catch (Exception err)
            {
                System.Windows.MessageBox.Show(err.Message);
                System.Windows.Application.Current.Shutdown();
            }
           

        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            worker.WorkerReportsProgress = true;
            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += worker_ProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;


        }


        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {           
            // Each step sleeps 800 ms and then reports i, so an unfinished update fills the bar in
            // about 80 s. At 100 with uFlag still false, i drops to 99, is reported, and is
            // incremented back to 100, so the bar holds at 99. Once uFlag is true, i jumps to 100,
            // is reported, and the loop ends at 101.
            for (i = 0; i <= 100; i++)
            {
                if (i >= 100 && Program.uFlag == false)
                {
                    i = 99;
                }
                if (Program.uFlag == true)
                {
                    i = 100;
                }
                if ((sender as BackgroundWorker).CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                Thread.Sleep(800);
                (sender as BackgroundWorker).ReportProgress(i);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the UI thread that started it, so controls can be
        /// touched directly; the buttons are hidden again on every tick.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BtnClose.Visibility = Visibility.Hidden;
            BtnClose.Content = "Close";
            BtnStart.Visibility = Visibility.Hidden;

            TextDescription.Text = "Please wait while the firmware updates.";

            UpdateProgress.Value = e.ProgressPercentage;
            // Reached only after uFlag is true, because DoWork reports 100 only then.
            if (UpdateProgress.Value == UpdateProgress.Maximum)
            {
                BtnClose.Visibility = Visibility.Visible;

                if (Program.u_result == 0)
                {
                    // An exit code of 0 counts as failure too if the device is not found again
                    // under product ID 0x18AE.
                    if (!CheckDevice(0x0B05, 0x18AE))
                        TextDescription.Text = "Update Fail.";
                    else
                    {
                        TextDescription.Text = "Update successful.";
                        // OK restarts the machine at once; Cancel leaves the success text shown.
                        if ((System.Windows.Forms.MessageBox.Show("Update complete, reboot the system to apply the changes.", "Message", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK))
                        {

                            RebootsComputer();

                        }


                    }

                }

                // Covers any nonzero exit code and the -1 left when update() threw.
                if (Program.u_result != 0)
                {
                    TextDescription.Text = "Update Fail.";
                }

            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BtnClose.Visibility = Visibility.Visible;
            BtnStart.Visibility = Visibility.Hidden;


            // Re-enables Close once the update thread has finished, whatever the outcome.
            if (Program.uFlag == true)
            {
                BtnClose.IsEnabled = true;
                BtnClose.Content = "Close";
            }

        }

        private void BtnStart_Click(object sender, RoutedEventArgs e)
        {

            // Hidden at once so a second click cannot start the worker or the thread again.
            BtnStart.Visibility = Visibility.Hidden;
            UpdateProgress.Value = 0;
            worker.RunWorkerAsync();
            updateThread.IsBackground = true;
            updateThread.Start();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            updateThread.Abort();
            this.Close();
        }

        /// <summary>
        /// Reboots only after a successful exit code, then waits 2 s before closing the window.
        /// </summary>
        private void BtnConfirm_Click(object sender, RoutedEventArgs e)
        {
            if (Program.u_result == 0)
            {
                RebootsComputer();
                Thread.Sleep(2000);
                Close();
            }
        }

        /// <summary>
        /// DragMove must run while the left button is down; it lets the window be dragged from
        /// anywhere on it.
        /// </summary>
        private void Window_MouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Runs the system shutdown command with restart and zero delay; if it cannot start, only a
        /// message box appears.
        /// </summary>
        private void RebootsComputer()
        {
            try
            {
                System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo();
                procStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                procStartInfo.FileName = "shutdown";
                procStartInfo.Arguments = "/r /t 0";
                System.Diagnostics.Process.Start(procStartInfo);
            }

            catch (Exception err)
            {
                System.Windows.MessageBox.Show(err.Message);
            }
        }


    }
}
