/*
 * Shows a modal Windows Forms message box containing the task's ID and the message stored in its
 * config file. Execute loads the config and then calls MessageBox.Show, which blocks until the
 * user closes the box.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace KScheduledTasksLib.Tasks
{
    public class TaskMessageBox : Task
    {
        ConfigFile configFile;

        #region ctor
        public TaskMessageBox(string ownerProgramName, string ID)
            : base()
        {
            this.configFile = new ConfigFile(ownerProgramName, TasksTypes.TASK_TYPE.MessageBox,
                ID);
            
        }
        #endregion

        #region Task implement

        public override void Execute()
        {
            // The return value is ignored, so the message shown is whatever configFile holds after
            // the call, which is "Default message." for a config that was never saved.
            LoadConfigFile<ConfigFile>(this.ID, ref this.configFile);

            MessageBox.Show("Hello, my id is: " + this.ID + System.Environment.NewLine
                + this.configFile.message);
        }

        public override TasksTypes.TASK_TYPE TaskType
        {
            // Enum.Parse throws if the stored TaskType string is not a TASK_TYPE name.
            get { return (KScheduledTasksLib.Tasks.TasksTypes.TASK_TYPE)Enum.Parse(typeof(TasksTypes.TASK_TYPE), this.configFile.TaskType); }
        }

        public override string OwnerProgramName
        {
            get { return this.configFile.OwnerProgramName; }
        }

        public override string ID
        {
            get { return this.configFile.ID; }
        }

        #endregion

        #region ConfigFile
        [Serializable]
        public class ConfigFile : ConfigFileBase
        {
            [XmlAttribute("FormatVersion")]
            public string FormatVersion = "1.0";
            /// <summary>
            /// Serialized as an XML element. It is appended on the line below the ID.
            /// </summary>
            public string message = "Default message.";
            /// <summary>
            /// Create new ConfigFile object.
            /// </summary>
            
            public ConfigFile()
            {

            }

            /// <summary>
            /// Sets the identity that the ID property reads, which Execute passes to
            /// LoadConfigFile.
            /// </summary>
            public ConfigFile(string ownerProgramName,TasksTypes.TASK_TYPE taskType, string ID)
            {
                this.TaskType = taskType.ToString();
                this.OwnerProgramName = ownerProgramName;
                this.ID = ID;
            }
        }
        #endregion
    }
}
