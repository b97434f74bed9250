/*
 * Sends the local time to every address in a loaded IP list and records which devices acknowledge
 * it. Execute holds Task.MutexObj for the whole run and keeps one success flag per IP. It makes up
 * to three passes that retry only the IPs still false. All messages are gathered in one string
 * that is written to the output log once, at the end.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Threading;
namespace KScheduledTasksLib.Tasks
{
    public class TaskTimeUpdater:Task
    {
        #region ctor
        public TaskTimeUpdater(string ownerProgramName, string ID)
            : base()
        {
            this.configFile = new ConfigFile(ownerProgramName,TasksTypes.TASK_TYPE.TimeUpdater, ID);
        }
        #endregion
        #region Task implement
        TaskTimeUpdater.ConfigFile configFile = new ConfigFile();
        public override void Execute()
        {
            // True only after WaitOne succeeds, so finally never releases a mutex this call did
            // not acquire.
            bool ownsMutex = false;
            try
            {
                Task.InitMutex();
                // On a five-hour timeout the method returns and logs nothing.
                if (!(ownsMutex = Task.MutexObj.WaitOne(TimeSpan.FromHours(5))))
                {
                    return;
                }
                if (Task.LoadConfigFile<TaskTimeUpdater.ConfigFile>(this.ID, ref this.configFile))
                {
                    ConnectionsManager conn = new ConnectionsManager();
                    // succesList[i] belongs to IPList[i]. An empty IPList gives an empty list, so
                    // the while loop never runs.
                    List<bool> succesList = new List<bool>();
                    for (int i = 0; i < configFile.IPList.Count; i++)
                        succesList.Add(false);
                    int j = 0;
                    string outputstring = String.Empty;
                    // At most three passes, ending early once no IP is still false.
                    while (j < 3 && succesList.Contains(false))
                    {
                        outputstring += "loop number:" + j.ToString() + "\r\n";
                        for (int i = 0; i < configFile.IPList.Count; i++)
                        {

                            if (!succesList[i])
                            {

                                conn.StartConnection(configFile.IPList[i]);
                                // The timestamp is taken separately for each IP at send time, in
                                // the format "#Time " followed by the abbreviated day name,
                                // day.month.year and 24-hour time, ending with
                                // Environment.NewLine.
                                string datetimeString = "#Time " + DateTime.Now.ToString("ddd, dd.MM.yyyy, HH:mm:ss") + Environment.NewLine;
                                outputstring += datetimeString + "\r\n";
                                
                                   string result=  conn.SendStringWaitResponseToConnection(datetimeString);
                                   // Any reply containing "TIME" counts as acknowledged. Other
                                   // replies leave the flag false for the next pass.
                                   if (result.Contains("TIME"))
                                   {
                                       succesList[i] = true;
                                   }
                                outputstring += configFile.IPList[i].ToString()+"  " + result + "\r\n";
                                // Waits three seconds after each exchange before closing the
                                // connection.
                                Thread.Sleep(3000);

                                conn.CloseConnection();
                            }
                        }
                        j++;
                    }
                    // The log is written only after all passes finish. If an exception occurs, the
                    // catch below logs just the exception message and the gathered text is not
                    // written.
                    Task.TryAppendToOutputlogFile(outputstring+"\r\n\r\n\r\n");

                }
            }
            catch (Exception ex)
            {
                Task.TryAppendToOutputlogFile("Exception in execute:" + ex.Message + "\r\n\r\n\r\n");
            }
            finally
            {
                if (ownsMutex)
                    Task.MutexObj.ReleaseMutex();
            }

        }
        public override TasksTypes.TASK_TYPE TaskType
        {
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
            /// The only settings field besides the identity. The order of addresses sets the order
            /// of the sends.
            /// </summary>
            public List<string> IPList = new List<string>();
            /// <summary>
            /// Create new ConfigFile object.
            /// </summary>

            public ConfigFile()
            {
            }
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
