using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using KScheduledTasksLib;
using KScheduledTasksLib.Tasks;
using Xunit;
using Task = KScheduledTasksLib.Tasks.Task;

namespace Tests.TaskExecuter
{
    // The device stand-in (stubs/Device) on 127.0.2.10, saving uploads to a temp folder.
    public class DeviceFixture : IDisposable
    {
        public const string Ip = "127.0.2.10";
        /// <summary>
        /// A new GUID per fixture keeps concurrent or leftover runs from sharing a folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "taskexecuter-tests-" + Guid.NewGuid().ToString("N"));
        readonly Process device;

        public DeviceFixture()
        {
            Directory.CreateDirectory(Folder);
            // Tasks append to this log, so its folder must exist before any task runs.
            Directory.CreateDirectory(Path.GetDirectoryName(Task.GetOutputLogPath()));
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device.exe");
            // Under Mono the device executable is started through the mono command with its path
            // as the first argument; elsewhere it is run directly.
            bool mono = Type.GetType("Mono.Runtime") != null;
            device = new Process();
            device.StartInfo = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + Ip + " 50000 SV-551 \"" + Folder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // The first line the device writes to standard output is taken to mean it is
            // listening. The wait gives up after 10 s without failing, and later sends would then
            // find no device.
            ManualResetEvent listening = new ManualResetEvent(false);
            device.OutputDataReceived += (s, e) => listening.Set();
            device.Start();
            device.BeginOutputReadLine();
            listening.WaitOne(10000);
        }

        public void Dispose()
        {
            // Kill is followed by a bounded wait so the process has ended before the folder it
            // writes to is deleted.
            device.Kill();
            device.WaitForExit(5000);
            Directory.Delete(Folder, true);
        }
    }

    // One class: every task here talks to the same device endpoint and takes the tasks' shared mutex. The tasks'
    // connections bind SydaLia's saved local port, so other UDP tests that bind it sit in the same collection.
    [Collection("SydaLia local port")]
    public class TaskExecuterTests : IClassFixture<DeviceFixture>
    {
        readonly DeviceFixture device;

        public TaskExecuterTests(DeviceFixture device)
        {
            this.device = device;
        }

        static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }

        // Runs the task as TaskExecuter does (factory from the type's name, then Execute) on an STA thread,
        // and returns what it appended to the output log.
        static string Execute(TasksTypes.TASK_TYPE type, string id, int timeoutSeconds, Action<Task> run = null)
        {
            // The log's length before the run is the offset where this run's text starts.
            string logPath = Task.GetOutputLogPath();
            long start = File.Exists(logPath) ? new FileInfo(logPath).Length : 0;
            Task task = TasksTypes.TaskFactory(type.ToString(), "Site Control", id);
            Exception error = null;
            // An exception in the task is captured and asserted null on the test thread; if it
            // were left unhandled on the worker thread it would not fail the test.
            Thread thread = new Thread(() =>
            {
                try { (run ?? (t => t.Execute()))(task); }
                catch (Exception e) { error = e; }
            });
            // STA is needed because tasks can show Windows Forms windows.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join with a timeout, so a task that hangs fails the test instead of blocking it.
            Assert.True(thread.Join(TimeSpan.FromSeconds(timeoutSeconds)), type + " did not finish in time");
            Assert.Null(error);
            // The config file is deleted after every run so saved ids do not pile up.
            Task.DeleteConfigFile(id);
            byte[] log = File.Exists(logPath) ? File.ReadAllBytes(logPath) : new byte[0];
            // Decodes only the bytes after the starting offset, i.e. what this run added.
            return Encoding.UTF8.GetString(log, (int)start, log.Length - (int)start);
        }

        [Fact]
        public void MessageBoxTaskShowsTheSavedMessage()
        {
            string id = NewId();
            TaskMessageBox.ConfigFile cf = new TaskMessageBox.ConfigFile("Site Control", TasksTypes.TASK_TYPE.MessageBox, id);
            cf.message = "Hello from the saved config";
            Task.SaveConfigFile(id, cf);
            string shown = null;

            Execute(TasksTypes.TASK_TYPE.MessageBox, id, 30, task =>
            {
                // This Windows Forms timer is created on the task's STA thread, so its Tick runs
                // inside the modal message box's message loop while Execute is blocked showing the
                // box.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Mono's message box form keeps its text in this field.
                        shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                        timer.Stop();
                        box.Close();
                    }
                };
                timer.Start();
                task.Execute();
            });

            Assert.Contains("Hello from the saved config", shown);
        }

        // TaskExecuter started as the Task Scheduler starts it runs the saved TimeUpdater task.
        [Fact]
        public void CommandLineStartRunsTheSavedTaskAndLogsTheReply()
        {
            string id = NewId();
            TaskTimeUpdater.ConfigFile cf = new TaskTimeUpdater.ConfigFile("Site Control", TasksTypes.TASK_TYPE.TimeUpdater, id);
            cf.IPList.Add(DeviceFixture.Ip);
            Task.SaveConfigFile(id, cf);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TaskExecuter.exe");

            // The task built by Execute is not run here: the lambda starts TaskExecuter.exe with
            // the owner, type name and id, as a scheduler would, and waits for it to exit. Execute
            // still captures the log text the process appended.
            string log = Execute(TasksTypes.TASK_TYPE.TimeUpdater, id, 60, t => Process.Start("mono", "\"" + exe + "\" \"Site Control\" TimeUpdater " + id).WaitForExit());

            // The expected log line is the device address, two spaces, then the device's TIME
            // reply.
            Assert.Matches(DeviceFixture.Ip + @"  ~01@TIME \w+, [\d.]+, [\d:]+ OK", log);
        }

        /// <summary>
        /// The runtime's own function, found through "__Internal", sets what
        /// Environment.GetCommandLineArgs returns for this process.
        /// </summary>
        [DllImport("__Internal")]
        static extern void mono_runtime_set_main_args(int argc, string[] argv);

        // The firmware demo button of TaskExecuter started with no argument (FrmMain reads the process's arguments).
        [Fact]
        public void FirmwareDemoButtonUploadsTheSetFileToTheSetDevice()
        {
            string file = Path.Combine(device.Folder, "source", "SV_551_DEMO.kfw");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            byte[] firmware = new byte[2000];
            new Random(7).NextBytes(firmware);
            File.WriteAllBytes(file, firmware);
            // The settings class is fetched by name through reflection, and its Default instance
            // is given the demo device and file.
            SettingsBase settings = (SettingsBase)typeof(FrmMain).Assembly.GetType("KScheduledTasksLib.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["firmwareDemoIPs"] = DeviceFixture.Ip;
            settings["firmwareDemoFile"] = file;
            string[] args = Environment.GetCommandLineArgs();
            // Only the program path is left as an argument, so FrmMain takes the no-argument path;
            // the full arguments are put back right after.
            mono_runtime_set_main_args(1, args);

            // The lambda clicks the demo button on a new FrmMain by calling its private handler,
            // instead of executing the factory's task; the id only serves for Execute's config
            // cleanup.
            Execute(TasksTypes.TASK_TYPE.FirmwareUpdater, "37d9996fae54489294c86d943af74128", 300,
                t => typeof(FrmMain).GetMethod("button1_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new FrmMain(), new object[] { null, EventArgs.Empty }));
            mono_runtime_set_main_args(args.Length, args);

            // The device saves uploads under the file's name in its folder, so the bytes there
            // must match the random firmware.
            Assert.Equal(firmware, File.ReadAllBytes(Path.Combine(device.Folder, "SV_551_DEMO.kfw")));
        }

        [Fact]
        public void FirmwareUpdaterUploadsTheFileOncePerKnetId()
        {
            string id = NewId();
            string file = Path.Combine(device.Folder, "source", "SV_551_MASTER_V1.0.kfw");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            byte[] firmware = new byte[3000];
            new Random(6).NextBytes(firmware);
            File.WriteAllBytes(file, firmware);
            TaskFirmwareUpdater.ConfigFile cf = new TaskFirmwareUpdater.ConfigFile("Site Control", TasksTypes.TASK_TYPE.FirmwareUpdater, id);
            cf.IPList.Add(DeviceFixture.Ip);
            cf.FileList.Add(file);
            Task.SaveConfigFile(id, cf);

            string log = Execute(TasksTypes.TASK_TYPE.FirmwareUpdater, id, 300);

            // One "Upload Finished" is logged per upload, and five are expected for this device.
            Assert.Equal(5, Regex.Matches(log, "Upload Finished").Count);
            Assert.Equal(firmware, File.ReadAllBytes(Path.Combine(device.Folder, "SV_551_MASTER_V1.0.kfw")));
        }

        // The second file's ip and room name are empty (a template not yet filled): they are filled in too.
        [Fact]
        public void ConfigurationUpdaterRewritesIpAndRoomAndUploadsTheZip()
        {
            string id = NewId();
            TaskConfigurationUpdater.ConfigFile cf = new TaskConfigurationUpdater.ConfigFile("Site Control", TasksTypes.TASK_TYPE.ConfigurationUpdater, id);
            cf.IPList.Add(DeviceFixture.Ip);
            cf.RoomList.Add("Room A");
            foreach (string name in new[] { "Test", "Empty" })
            {
                string file = Path.Combine(device.Folder, "source", "SV-551-Configuration-" + name + ".kpt");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                using (ZipFile zip = new ZipFile())
                {
                    zip.Password = "123";
                    // No BOM, so the rewritten entry can be compared with plain ASCII text later.
                    // The "Empty" entry holds empty ip and roomName values.
                    zip.AddEntry("ethernetConfig.js", name == "Test" ? "var ip = \"192.168.0.100\";\nvar roomName = \"Old Room\";\n" : "var ip = \"\";\nvar roomName = \"\";\n", new UTF8Encoding(false));
                    zip.Save(file);
                }
                cf.FileList.Add(file);
            }
            Task.SaveConfigFile(id, cf);

            string log = Execute(TasksTypes.TASK_TYPE.ConfigurationUpdater, id, 180);

            // Both files are uploaded, each logging one "Upload Finished".
            Assert.Equal(2, Regex.Matches(log, "Upload Finished").Count);
            foreach (string name in new[] { "Test", "Empty" })
            {
                MemoryStream entry = new MemoryStream();
                // The device saved each zip under its own name; the entry is read with the same
                // password, so the rewritten archive keeps it.
                using (ZipFile received = ZipFile.Read(Path.Combine(device.Folder, "SV-551-Configuration-" + name + ".kpt")))
                    received["ethernetConfig.js"].ExtractWithPassword(entry, "123");
                // Both entries, whatever values they started with, must now hold the device
                // address and the first room name.
                Assert.Equal("var ip = \"" + DeviceFixture.Ip + "\";\nvar roomName = \"Room A\";\n", Encoding.ASCII.GetString(entry.ToArray()));
            }
        }

        [Fact]
        public void ConfigFileRoundTripsAndAFailedLoadKeepsTheDefault()
        {
            string id = NewId();
            TaskFirmwareUpdater.ConfigFile saved = new TaskFirmwareUpdater.ConfigFile("Site Control", TasksTypes.TASK_TYPE.FirmwareUpdater, id);
            saved.IPList.Add("127.0.2.11");
            saved.FileList.Add("a.kfw");
            Assert.True(Task.SaveConfigFile(id, saved));

            // Default-constructed, so every value checked below must come from the file.
            TaskFirmwareUpdater.ConfigFile loaded = new TaskFirmwareUpdater.ConfigFile();
            Assert.True(Task.LoadConfigFile(id, ref loaded));
            Assert.Equal(new object[] { "FirmwareUpdater", "Site Control", id, "127.0.2.11", "a.kfw" },
                new object[] { loaded.TaskType, loaded.OwnerProgramName, loaded.ID, loaded.IPList.Single(), loaded.FileList.Single() });

            Task.DeleteConfigFile(id);
            TaskFirmwareUpdater.ConfigFile kept = loaded;
            // Loading a deleted config returns false and leaves the ref argument as it was: the
            // same object, not replaced by a new default.
            Assert.False(Task.LoadConfigFile(id, ref kept));
            Assert.Same(loaded, kept);
        }

        // The mutex is held elsewhere and the task's wait for it ends without it (here interrupted): the task leaves
        // without releasing the mutex it never got, so nothing is thrown out of Execute.
        [Fact]
        public void ATaskThatDidNotGetTheMutexLeavesQuietly()
        {
            ManualResetEvent held = new ManualResetEvent(false), done = new ManualResetEvent(false);
            Thread holder = new Thread(() =>
            {
                // Opens the same named mutex the tasks take and holds it until the test sets done.
                using (Mutex mutex = new Mutex(false, "TelvilorSiteCTRLTaskExecuter"))
                {
                    mutex.WaitOne();
                    held.Set();
                    done.WaitOne();
                    mutex.ReleaseMutex();
                }
            });
            holder.Start();
            // The tasks run only after the mutex is known to be held.
            held.WaitOne();
            try
            {
                foreach (TasksTypes.TASK_TYPE type in new[] { TasksTypes.TASK_TYPE.TimeUpdater, TasksTypes.TASK_TYPE.FirmwareUpdater, TasksTypes.TASK_TYPE.ConfigurationUpdater })
                {
                    string id = NewId();
                    // The TimeUpdater config class is saved for all three types; only the type
                    // recorded in it differs.
                    Task.SaveConfigFile(id, new TaskTimeUpdater.ConfigFile("Site Control", type, id));
                    // Interrupting the thread before Execute makes the task's blocking wait for
                    // the mutex end at once; Execute must return normally, as asserted in Execute.
                    Execute(type, id, 30, t => { Thread.CurrentThread.Interrupt(); t.Execute(); });
                }
            }
            finally
            {
                // Runs even if a task fails, so the holder releases the mutex and is joined before
                // the next test.
                done.Set();
                holder.Join();
            }
        }

        [Fact]
        public void EachTaskReportsItsOwnType()
        {
            // The factory is given the enum member's name, and the task it makes must report that
            // same type.
            foreach (TasksTypes.TASK_TYPE type in new[] { TasksTypes.TASK_TYPE.MessageBox, TasksTypes.TASK_TYPE.TimeUpdater, TasksTypes.TASK_TYPE.FirmwareUpdater, TasksTypes.TASK_TYPE.ConfigurationUpdater })
                Assert.Equal(type, TasksTypes.TaskFactory(type.ToString(), "Site Control", NewId()).TaskType);
        }
    }
}
