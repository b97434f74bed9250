// Stand-in for the Windows Task Scheduler (not available): what a task is made of before it is registered.
using System.Collections.Generic;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskDefinition
    {
        private readonly List<Trigger> triggers = new List<Trigger>();
        private readonly List<ExecAction> actions = new List<ExecAction>();
        private readonly TaskRegistrationInfo registrationInfo = new TaskRegistrationInfo();
        private readonly TaskSettings settings = new TaskSettings();

        public List<Trigger> Triggers { get { return triggers; } }
        public List<ExecAction> Actions { get { return actions; } }
        public TaskRegistrationInfo RegistrationInfo { get { return registrationInfo; } }
        public TaskSettings Settings { get { return settings; } }
    }

    public class TaskRegistrationInfo
    {
        public string Author { get; set; }
        public string Description { get; set; }
    }

    public class TaskSettings
    {
        /// <summary>
        /// Starts false here; the real TaskSettings.Enabled is true on a new task.
        /// </summary>
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Path, Arguments and WorkingDirectory aren't readable here, unlike the real ExecAction's
    /// properties.
    /// </summary>
    public class ExecAction
    {
        private readonly string path;
        private readonly string arguments;
        private readonly string workingDirectory;

        public ExecAction(string path, string arguments, string workingDirectory)
        {
            this.path = path;
            this.arguments = arguments;
            this.workingDirectory = workingDirectory;
        }

        // The command line the task runs, with the working directory when one is given.
        public override string ToString()
        {
            string command = '"' + path + '"' + (string.IsNullOrEmpty(arguments) ? "" : " " + arguments);
            return string.IsNullOrEmpty(workingDirectory) ? command : command + " (in " + workingDirectory + ")";
        }
    }
}
