/*
 * Defines the abstract task contract and static helpers shared by the task types. Config files are
 * XML, named task_<ID>.cfg, in a Tasks folder under the local application data directory.
 * SaveConfigFile writes one, LoadConfigFile reads it back into a caller-chosen ConfigFile type,
 * and DeleteConfigFile or DeleteExpiredConfigFiles remove them. A named mutex lets tasks that wait
 * on it run one at a time across processes, and a best-effort text log on the desktop records
 * progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

using Ionic.Zip;

using System.Threading;
using System.Diagnostics;
using System.ComponentModel;
namespace KScheduledTasksLib.Tasks
{
    /// <summary>
    /// Fields every task config carries. Subclass constructors fill them, with TaskType holding the
    /// enum name as text, and XmlSerializer writes them as elements.
    /// </summary>
    public class ConfigFileBase
    {

        public string TaskType;
        public string OwnerProgramName;
        public string ID;
    }

    /// <summary>
    /// <para>Description: This class represents a task, with helpers for its serialized configuration files</para>
    /// </summary>
    public abstract class Task
    {
        #region Properties
        public abstract TasksTypes.TASK_TYPE TaskType { get; }
        public abstract string OwnerProgramName { get; }
        public abstract string ID { get; }
        #endregion

        #region Methods
        public abstract void Execute();

        /// <summary>
        /// Set by InitMutex; tasks that wait on it run one at a time, even across processes.
        /// </summary>
        public static Mutex MutexObj
        {
            get;
            set;
        }
        
        /// <summary>
        /// Load task Configuration File (XML format)
        /// </summary>
        /// <typeparam name="T">A generic argument in which a predefined ConfigFile class should be passed along</typeparam>
        /// <param name="taskID">Task ID</param>
        /// <param name="configFile">generic ConfigFile to which serialized data will be put</param>
        /// <returns>returns true if succeeds, false otherwise</returns>
        public static bool LoadConfigFile<T>(string taskID, ref T configFile)
        {
            string fileName = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"Telvilor Electronics\TaskExecuter\Tasks\task_" + taskID + ".cfg");
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                FileStream stream = new FileStream(fileName, FileMode.Open);
                // configFile is assigned only after deserialization succeeds. On a missing or
                // malformed file it keeps its previous value and the method returns false.
                configFile = (T)serializer.Deserialize(stream);
                stream.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes serialized configuration file defined by task ID
        /// </summary>
        /// <param name="taskID">Task ID</param>
        public static void DeleteConfigFile(string taskID)
        {
            string dir = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"Telvilor Electronics\TaskExecuter\Tasks\");
            string fileName = dir + "task_" + taskID + ".cfg";
            // File.Delete does not throw when the file is absent, so deleting an unknown ID does
            // nothing; a missing directory does throw.
            File.Delete(fileName);
        }

        /// <summary>
        /// Saves configuration file (Xml format) Configuration file will be given a task id based name
        /// </summary>
        /// <typeparam name="T">Generic type. ConfigFile should still extend ConfigFileBase and implement it's methods</typeparam>
        /// <param name="taskID"></param>
        /// <param name="configFile"></param>
        /// <returns></returns>
        public static bool SaveConfigFile<T>(string taskID, T configFile)
        {
            string dir = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"Telvilor Electronics\TaskExecuter\Tasks\");
            string fileName = dir + "task_" + taskID + ".cfg";
            // Directory creation sits outside the try, so a failure there throws instead of
            // returning false.
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                MemoryStream memoryStream = new MemoryStream();
                StreamWriter streamWriter = new StreamWriter(memoryStream);
                serializer.Serialize(streamWriter, configFile);
                // The serialized bytes are collected in memory and written in one call, replacing
                // any existing file for the same ID.
                File.WriteAllBytes(fileName, memoryStream.ToArray());
                streamWriter.Close();
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each .cfg file not listed in activeTasksNames gets its own background worker. The method
        /// therefore returns at once and the deletions happen later. Every error, including a
        /// missing directory, is swallowed.
        /// </summary>
        public static void DeleteExpiredConfigFiles(List<string> activeTasksNames, TasksTypes.TASK_TYPE taskType)
        {
            try
            {
                string dir = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"Telvilor Electronics\TaskExecuter\Tasks\");
                string[] files = Directory.GetFiles(dir, "*.cfg");
                // Matching uses the exact full path returned by Directory.GetFiles, not the bare
                // file name.
                string[] filesToDelete = files.Where(p => !activeTasksNames.Any(p2 => p2 == p)).ToArray();
                foreach (var fileName in filesToDelete)
                {
                    try
                    {
                        using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                        {
                            backgroundWorker.DoWork += (obj, arg) =>
                                {
                                    DateTime time = File.GetLastWriteTime(fileName);
                                    // timeToDelete is negative while the file is less than 15
                                    // minutes old. For a file written 5 minutes ago it is -10
                                    // minutes, and the worker then sleeps the full 15 minutes
                                    // rather than the 10 that remain.
                                    TimeSpan timeToDelete = DateTime.Now.Subtract(time.AddMinutes(15));
                                    if (timeToDelete.TotalMinutes < 0)
                                    {
                                        Thread.Sleep(TimeSpan.FromMinutes(15));
                                    }
                                    //delete only if no taskexecuter processes are running !
                                    if (!Process.GetProcesses().Any(x => x.ProcessName.Contains("TaskExecuter")))
                                    {
                                        File.Delete(fileName);
                                    }
                                };
                            backgroundWorker.RunWorkerAsync();
                        }
                    }
                    catch
                    {

                    }
                }
            }
            catch
            {

            }
        }

        public static void InitMutex()
        {
            // A named mutex is shared by every process that uses the same name. initiallyOwned is
            // false, so callers must call WaitOne to hold it. Each call replaces MutexObj with a
            // new handle.
            MutexObj = new Mutex(false, "TelvilorSiteCTRLTaskExecuter");
        }
        public static void TryAppendToOutputlogFile(string text)
        {
            try
            {
                // Write failures are ignored so that logging never stops a task.
                File.AppendAllText(GetOutputLogPath(), text);
            }
            catch
            {

            }
        }

        public static string GetOutputLogPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "outputlog.cfg");
        }
        #endregion
    }
}
