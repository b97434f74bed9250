// Stand-in for the Windows Task Scheduler (not available): registering a task writes it to <local application data>/ScheduledTasks/<name>.task and prints that path.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskService : IDisposable
    {
        private readonly TaskFolder rootFolder = new TaskFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScheduledTasks"));

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        public TaskFolder RootFolder { get { return rootFolder; } }

        // Nothing is held open between calls.
        public void Dispose()
        {
        }
    }

    public class TaskFolder
    {
        private readonly string directory;

        internal TaskFolder(string directory)
        {
            this.directory = directory;
        }

        /// <summary>
        /// Returns void and files the task as text; the real method registers it with the Windows
        /// Task Scheduler and returns the registered Task.
        /// </summary>
        public void RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            List<string> lines = new List<string>();
            lines.Add("Name: " + path);
            lines.Add("Author: " + definition.RegistrationInfo.Author);
            lines.Add("Description: " + definition.RegistrationInfo.Description);
            lines.Add("Enabled: " + definition.Settings.Enabled);
            foreach (Trigger trigger in definition.Triggers)
                lines.Add("Trigger: " + trigger);
            foreach (ExecAction action in definition.Actions)
                lines.Add("Action: " + action);

            Directory.CreateDirectory(directory);
            string file = Path.Combine(directory, path + ".task");
            File.WriteAllLines(file, lines.ToArray());
            Console.WriteLine("Scheduled task registered: " + file);
        }
    }
}
