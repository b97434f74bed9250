/*
 * Hosts the task runner's window. When started with arguments, it builds and runs the task from
 * them, shows a tray progress animation and closes. Without arguments it stays visible with demo
 * buttons. Two buttons write a demo config file under a fixed task ID and run the matching task
 * through the same ExecutionController; the third opens a scheduling dialog that saves a
 * message-box config under the ID it supplies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using KScheduledTasksLib.Tasks;

namespace KScheduledTasksLib
{
    public partial class FrmMain : KMain.KDialog
    {
        Telvilor.SiteKeeper.Controls.SystemTrayIcon trayIcon;
        System.Windows.Forms.Timer timer1;
        ExecutionController controller = new ExecutionController();
        /// <summary>
        /// Number drawn on the tray icon; runAnimationDemo resets it to 0 and each timer tick
        /// raises it by 10.
        /// </summary>
        int progress = 0;

        public FrmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With the designer's 2000 ms interval, ticks take progress to 10, 20 and so on up to 100.
        /// The eleventh tick reaches 110, stops the timer and hides the icon, about 22 seconds in
        /// all, and 110 is still drawn once.
        /// </summary>
        void timer1_Tick(object sender, EventArgs e)
        {
            progress += 10;
            if (progress > 100)
            {
                timer1.Stop();
                trayIcon.Hide();
            }
            using (Font font = new Font(FontFamily.GenericSansSerif, 7))
                trayIcon.SetTextAsIcon(progress.ToString(), font, Color.Azure, Color.DarkRed);
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            string[] args = Environment.GetCommandLineArgs();
            // More than the program path means a scheduled run. The task executes synchronously
            // here, then the animation starts and the form closes.
            if (args.Length > 1)
            {
                controller.Init(args);
                controller.Execute();
                runAnimationDemo();
                Close();
            }
            else
            {
                WindowState = FormWindowState.Normal;
                ShowInTaskbar = true;
            }
        }

        /*<<<SUPPORT METHODS>>>>*/

        private void runAnimationDemo()
        {
            progress = 0;
            // A new tray icon is created on each call, with the form's own icon as its base.
            trayIcon = new Telvilor.SiteKeeper.Controls.SystemTrayIcon(Icon, "Telvilor Site Control - Scheduled firmware update in progress");
            using (Font font = new Font(FontFamily.GenericSansSerif, 7))
                trayIcon.SetTextAsIcon(progress.ToString(), font, Color.Azure, Color.DarkRed);
            trayIcon.Show();
            timer1.Start();            
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string[] args = Environment.GetCommandLineArgs();
            //<<<Firmware Update Example>>>
            List<string> ipList = new List<string>(Properties.Settings.Default.firmwareDemoIPs.Split(','));
            TaskFirmwareUpdater.ConfigFile cf = new TaskFirmwareUpdater.ConfigFile("Site Control", Tasks.TasksTypes.TASK_TYPE.FirmwareUpdater, "37d9996fae54489294c86d943af74128");
            cf.IPList = ipList;
            cf.FileList.Add(Properties.Settings.Default.firmwareDemoFile);
            Tasks.Task.SaveConfigFile("37d9996fae54489294c86d943af74128", cf);

            runAnimationDemo();
            trayIcon.showMessage("Telvilor Site Control", "Scheduled time update in progress...", ToolTipIcon.Info, 3000);
            // With no command-line arguments a fixed argument array is used; its first entry only
            // fills the program-path slot that Init ignores.
            if (args.Length == 1)
                controller.Init(new string[] { @"C:\SiteControl\Projects\Site-CTRL\KScheduledTasksLib\bin\Debug\TaskExecuter.exe", "Site Control", "FirmwareUpdater", "37d9996fae54489294c86d943af74128" });
            else
                controller.Init(args);
            // Execute runs on the UI thread, so the window does not respond until the task
            // returns.
            controller.Execute();

        }

        private void button2_Click(object sender, EventArgs e)
        {
            
            string[] args = Environment.GetCommandLineArgs();
            //<<<Configuration Update Example>>>
            List<string> ipList = new List<string>(Properties.Settings.Default.configurationDemoIPs.Split(','));
            // The updater pairs RoomList with IPList by index, so these five names must cover at
            // least as many entries as the configured IPs.
            List<string> roomList = new List<string>(new string[] { "room1", "room2", "room3", "room4","room5" });
            TaskConfigurationUpdater.ConfigFile cf = new TaskConfigurationUpdater.ConfigFile("Site Control", Tasks.TasksTypes.TASK_TYPE.ConfigurationUpdater, "37d9996fae54489294c86d943af74128");
            cf.IPList = ipList;
            cf.RoomList= roomList;
            cf.FileList.Add(Properties.Settings.Default.configurationDemoFile);
            Tasks.Task.SaveConfigFile("37d9996fae54489294c86d943af74128", cf);

            runAnimationDemo();
            trayIcon.showMessage("Telvilor Site Control", "Scheduled time update in progress...", ToolTipIcon.Info, 3000);
            if (args.Length == 1)
                controller.Init(new string[] { @"C:\SiteControl\Projects\Site-CTRL\KScheduledTasksLib\bin\Debug\TaskExecuter.exe", "Site Control", "ConfigurationUpdater", "37d9996fae54489294c86d943af74128" });
            else
                controller.Init(args);
            controller.Execute();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            KScheduledTasksLib.Dialogs.KSchedulingDialog kSchedulingDialog = new Dialogs.KSchedulingDialog("Site Control", Tasks.TasksTypes.TASK_TYPE.MessageBox);
            kSchedulingDialog.TaskDescription = "Shows a message dialog for testing purpose.";
            // The dialog calls this with the ID it assigns, and the message-box config is saved
            // under that same ID.
            kSchedulingDialog.needCreateTaskConfigurationHandler += (ID) =>
            {
                TaskMessageBox.ConfigFile cf = new TaskMessageBox.ConfigFile("Site Control", Tasks.TasksTypes.TASK_TYPE.MessageBox, ID);
                cf.message = "Hello sam, I am alive!";
                Tasks.Task.SaveConfigFile(ID, cf);

            };
            kSchedulingDialog.ShowDialog();
        }
    }
}
