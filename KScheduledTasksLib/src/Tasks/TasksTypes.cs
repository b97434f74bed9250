/*
 * Maps between the TASK_TYPE enum, display strings, Task instances and config-file classes. The
 * factories turn a type, or the name of one, into the matching Task subclass. GetConfigFileType
 * goes the other way, from a loaded config object back to its type.
 */
using System;

namespace KScheduledTasksLib.Tasks
{
    public static class TasksTypes
    {
        /// <summary>
        /// MessageBox and UNKNOWN both map to an empty string.
        /// </summary>
        public static string TaskTypeToString(TASK_TYPE type)
        {
            string retVal = string.Empty;
            if (type == TASK_TYPE.ConfigurationUpdater)
                retVal = "Configuration Update";
            else if (type == TASK_TYPE.FirmwareUpdater)
                retVal = "Firmware Update";
            else if (type == TASK_TYPE.TimeUpdater)
                retVal = "Time Update";
            else if (type == TASK_TYPE.MessageBox)
                retVal = "";
            return retVal;
        }

        /// <summary>
        /// A factory that produces Task objects.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="ownerProgramName"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static Task TaskFactory(TASK_TYPE type, string ownerProgramName, string ID)
        {
            // UNKNOWN, and any value not listed, leaves retVal null, so callers receive null.
            Task retVal = null;
            if (type == TASK_TYPE.ConfigurationUpdater)
                retVal = new TaskConfigurationUpdater(ownerProgramName, ID);
            else if (type == TASK_TYPE.FirmwareUpdater)
                retVal = new TaskFirmwareUpdater(ownerProgramName, ID);
            else if (type == TASK_TYPE.TimeUpdater)
                retVal = new TaskTimeUpdater(ownerProgramName, ID);
            // A separate if, but the earlier branches cannot match MessageBox, so the result
            // equals an else-if chain.
            if (type == TASK_TYPE.MessageBox)
                retVal = new TaskMessageBox(ownerProgramName, ID);
            return retVal;
        }
        /// <summary>
        /// A factory that produces Task objects.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="ownerProgramName"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static Task TaskFactory(string taskType, string ownerProgramName, string ID)
        {
            // Enum.Parse here is case-sensitive and throws ArgumentException for a name that is
            // not in TASK_TYPE. For example, "TimeUpdater" works but "timeupdater" throws.
            TASK_TYPE task_type = (TASK_TYPE)Enum.Parse(typeof(TASK_TYPE), taskType);
            return TaskFactory(task_type, ownerProgramName, ID);
        }

        /// <summary>
        /// Uses type tests, so a null config or one of any other class returns UNKNOWN.
        /// </summary>
        public static TASK_TYPE GetConfigFileType(ConfigFileBase cfgFile)
        {
            if (cfgFile is TaskConfigurationUpdater.ConfigFile)
                return TASK_TYPE.ConfigurationUpdater;
            else if (cfgFile is TaskFirmwareUpdater.ConfigFile)
                return TASK_TYPE.FirmwareUpdater;
            else if (cfgFile is TaskTimeUpdater.ConfigFile)
                return TASK_TYPE.TimeUpdater;
            else if (cfgFile is TaskMessageBox.ConfigFile)
                return TASK_TYPE.MessageBox;
            else
                return TASK_TYPE.UNKNOWN;
        }
        /// <summary>
        /// Names are used as strings in config files via ToString and Enum.Parse, so renaming a
        /// member breaks configs that were already saved.
        /// </summary>
        public enum TASK_TYPE
        {
            ConfigurationUpdater,
            FirmwareUpdater,
            TimeUpdater,
            MessageBox,
            UNKNOWN
        }
    }
}
