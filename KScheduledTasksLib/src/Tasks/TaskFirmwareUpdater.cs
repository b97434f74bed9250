/*
 * Runs firmware uploads to every address in a loaded IP list, for KnetIDs 1 to 5 at each address,
 * and logs progress to the shared output log. Execute keeps a grid of success flags with one row
 * per IP and five columns, one per KnetID. It retries only the cells still false, for up to 15
 * passes. For each cell whose model matches a file name, it starts a KUploadBase upload on a
 * BackgroundWorker and spins until the upload event handler sets moveToNext or 15 minutes pass.
 * The handler learns which cell to mark through the shared currentIP and currentKnetid fields.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using System.Threading;
using KUploadBase;

namespace KScheduledTasksLib.Tasks
{
        public class TaskFirmwareUpdater : Task
        {
            /// <summary>
            /// Replaced by the instance LoadConfigFile reads in Execute. The ID property reads from
            /// this object, so the ID passed to LoadConfigFile comes from the one the constructor
            /// built.
            /// </summary>
            private TaskFirmwareUpdater.ConfigFile configFile;
            /// <summary>
            /// Execute swaps in a fresh instance for each upload and sets the field to null once
            /// that upload's wait ends.
            /// </summary>
            KUploadBase.KUploadBase kUploadBase = new KUploadBase.KUploadBase();
            /// <summary>
            /// Holds the last text written by the event handler, so the same message raised twice
            /// in a row is logged once.
            /// </summary>
            private String _prvoutput;
            /// <summary>
            /// Success grid indexed [IP index][KnetID - 1]. Execute appends one row per IP in
            /// IPList order, so row i belongs to IPList[i], and each row has exactly five entries.
            /// </summary>
            List<List<Boolean>> succesList = new List<List<Boolean>>();
            /// <summary>
            /// currentIP and currentKnetid are the cell the running upload belongs to. The event
            /// handler writes its result into succesList at these indices.
            /// </summary>
            int currentIP = 0;
            int currentKnetid = 0;
            /// <summary>
            /// Volatile because the event handler sets it while Execute's wait loop reads it, and
            /// that loop has no other synchronization.
            /// </summary>
            volatile bool moveToNext =false;
            #region ctor
            public TaskFirmwareUpdater(string ownerProgramName, string ID)
                : base()
            {
                this.configFile = new ConfigFile(ownerProgramName, TasksTypes.TASK_TYPE.FirmwareUpdater, ID);

            }
            #endregion
            #region helperfunctions
           
            /// <summary>
            /// Maps each upload status to a log line and, for terminal statuses, closes the upload
            /// connection, records the result in the current grid cell and releases Execute's wait.
            /// FINISH_OK and FINISH_WITH_REBOOT count as success and close with (true, true).
            /// CONNECTION_CLOSED, FINISH_WITH_ERROR and NO_CONNECTION count as failure and close
            /// with (false, false).
            /// </summary>
            private void kUploadBase_e_eventHasOcurred(KUploadBase.KUploadBase.EVENT_STATUS status, string message)
            {
                try
                {
                    
                    String outputstring = String.Empty;
                    switch (status)
                    {
                        // Progress only produces a log line. It neither marks the cell nor ends
                        // the wait.
                        case KUploadBase.KUploadBase.EVENT_STATUS.UPLOAD_PROGRESS: //update progress upload percent
                            outputstring += "UPLOAD_PROGRESS " + message + Environment.NewLine;
                            break;
                        case KUploadBase.KUploadBase.EVENT_STATUS.CONNECTION_CLOSED: //unknown error
                            kUploadBase.CloseConnection(false, false);
                            outputstring += "Unknown Error" + "\r\n";
                            succesList[currentIP][currentKnetid] = false;
                            moveToNext = true;
                            break;
                        case KUploadBase.KUploadBase.EVENT_STATUS.FINISH_OK: //upload finished
                            kUploadBase.CloseConnection(true, true);
                            outputstring += "Upload Finished" + "\r\n";
                            succesList[currentIP][currentKnetid] = true;
                            moveToNext = true;
                            break;
                        case KUploadBase.KUploadBase.EVENT_STATUS.FINISH_WITH_REBOOT: //upload finished
                            kUploadBase.CloseConnection(true, true);
                            outputstring += "Upload Finished" + "\r\n";
                            succesList[currentIP][currentKnetid] = true;
                            moveToNext = true;
                            break;
                        case KUploadBase.KUploadBase.EVENT_STATUS.FINISH_WITH_ERROR: //upload finished with error
                            kUploadBase.CloseConnection(false, false);
                          
                            outputstring += "Upload Error" + "\r\n";
                            succesList[currentIP][currentKnetid] = false;
                            moveToNext = true;
                            break;
                        case  KUploadBase.KUploadBase.EVENT_STATUS.NO_CONNECTION: //upload finished with error
                            kUploadBase.CloseConnection(false, false);
                           
                            outputstring += "No Connection Error" + "\r\n";
                            succesList[currentIP][currentKnetid] = false;
                            moveToNext = true;
                            break;
                        // UPLOAD_STARTED and any status not listed leave outputstring empty, so
                        // nothing is logged for them.
                        case KUploadBase.KUploadBase.EVENT_STATUS.UPLOAD_STARTED:
                            
                            break;
                        default:
                            break;
                    }

                    // Logs only text that is non-empty and differs from the previous logged text.
                    // For example, two consecutive UPLOAD_PROGRESS events with the same message
                    // produce a single log line.
                    if (_prvoutput != outputstring && !string.IsNullOrEmpty(outputstring))
                    {
                        _prvoutput = outputstring;
                        TryAppendToOutputlogFile(outputstring);
                    }


                }
                catch (Exception ex)
                {
                    // Catches everything so that an error while handling an event, such as an
                    // index outside succesList, ends up in the log.
                    Task.TryAppendToOutputlogFile("Exception in upload event:" + ex.Message + "\r\n");
                }

            }
        
            #endregion

        /// <summary>
        /// Runs the whole upload campaign while holding Task.MutexObj, which
        /// TaskTimeUpdater.Execute also waits on. Per IP, per file, per KnetID the order is:
        /// connect with ConnectionsManager, compare the model, close that connection, run the
        /// upload and wait, then reconnect for the next KnetID.
        /// </summary>
        public override void Execute()
            {
                // Tracks whether WaitOne actually acquired the mutex, so that finally releases it
                // only in that case.
                bool ownsMutex = false;
                try
                {
                    Task.InitMutex();
                    // If the mutex is not obtained within five hours, the method returns without
                    // writing anything to the log.
                    if (!(ownsMutex = Task.MutexObj.WaitOne(TimeSpan.FromHours(5))))
                    {
                        return;
                    }
                    Task.TryAppendToOutputlogFile("\r\n\r\n\r\n entered execute\r\n");
                    // If loading fails, no uploads run and only the enter and leave lines are
                    // logged.
                    if (Task.LoadConfigFile<TaskFirmwareUpdater.ConfigFile>(ID, ref configFile))
                    {
                        ConnectionsManager conn = new ConnectionsManager();

                        for (int i = 0; i < configFile.IPList.Count; i++)
                        {

                            succesList.Add(new List<bool>());
                            // Five columns, one for each KnetID from 1 to 5 that the inner loop
                            // addresses.
                            for (int x = 0; x < 5; x++)
                            {

                                succesList[i].Add(false);
                            }
                        }
                        int loopindex = 0;
                        Boolean foundFalseSucces = true;
                        // Stops after 15 passes or as soon as a pass ends with every cell true. A
                        // KnetID whose model never matches any file keeps its cell false, so in
                        // that case all 15 passes run.
                        while (loopindex < 15 && foundFalseSucces)
                        {
                            Task.TryAppendToOutputlogFile("loop number:" + loopindex.ToString() + "\r\n");
                            currentIP = 0;
                            while (currentIP < configFile.IPList.Count)
                            {
                                // An IP whose five cells are all true is skipped for the rest of
                                // the run.
                                Boolean isallcorrect = true;
                                for (int i = 0; i < 5; i++)
                                    if (!succesList[currentIP][i])
                                        isallcorrect = false;
                                if (!isallcorrect)
                                {
                                    Task.TryAppendToOutputlogFile("Current IP: " + configFile.IPList[currentIP].ToString() + "\r\n");

                                    for (int j = 0; j < configFile.FileList.Count; j++)
                                    {
                                        Task.TryAppendToOutputlogFile("Current file: " + configFile.FileList[j].ToString() + "\r\n");
                                        // A new ConnectionsManager connection is opened for each
                                        // file and closed after that file's KnetIDs have been
                                        // tried.
                                        conn.StartConnection(configFile.IPList[currentIP]);
                                        if (conn.isConnected())
                                        {

                                            // Fallback name used for the model comparison if
                                            // GetFileName throws.
                                            string comparetoName = "xxx";

                                            try
                                            {
                                                // Model comparison uses the bare file name with
                                                // underscores turned into hyphens. For example, a
                                                // path ending in "a_b.bin" compares as "a-b.bin".
                                                comparetoName = System.IO.Path.GetFileName(configFile.FileList[j]).Replace('_', '-');
                                            }
                                            catch { }
                                            currentKnetid = 0;
                                            while (currentKnetid < 5)
                                            {
                                                // Once any file has succeeded for a KnetID, later
                                                // files in FileList skip that KnetID at this IP.
                                                if (!succesList[currentIP][currentKnetid])
                                                {
                                                    Task.TryAppendToOutputlogFile("Current IP: " + configFile.IPList[currentIP].ToString() + " KnetID: " + (currentKnetid + 1).ToString() + "\r\n");
                                                    string currentModel = string.Empty;
                                                    // compareModel is given the 1-based KnetID. When it
                                                    // returns false, an empty currentModel means the
                                                    // board did not answer, and a non-empty one is the
                                                    // model it reported.
                                                    if (conn.compareModel(comparetoName, ref currentModel, currentKnetid + 1))
                                                    {
                                                        Task.TryAppendToOutputlogFile("correct model, starting upload " + comparetoName + "\r\n");

                                                        // The comparison connection is closed, with pauses
                                                        // on both sides, before KUploadBase opens its own
                                                        // connection to the same IP.
                                                        System.Threading.Thread.Sleep(500);

                                                        conn.CloseConnection();

                                                        System.Threading.Thread.Sleep(1500);
                                                        kUploadBase = new KUploadBase.KUploadBase();
                                                        kUploadBase.SetNewConnection(configFile.IPList[currentIP], true);
                                                        // Subscribed on each fresh instance, so the handler
                                                        // only receives events from the upload started here.
                                                        kUploadBase.e_eventHasOcurred += new KUploadBase.KUploadBase.eventHasOcurredHandler(kUploadBase_e_eventHasOcurred);

                                                        // Cleared before the upload starts, so the wait
                                                        // below ends only on this upload's terminal event or
                                                        // on the timeout.
                                                        moveToNext = false;

                                                        kUploadBase.FileName = configFile.FileList[j];
                                                        kUploadBase.knetDependent = true;
                                                        // KnetIDs are 1-based on the device side, while
                                                        // succesList columns are 0-based.
                                                        kUploadBase.knetId = (currentKnetid + 1);
                                                        System.ComponentModel.BackgroundWorker uploadWorker = new System.ComponentModel.BackgroundWorker();

                                                        // DoWork runs on a thread-pool thread, so Upload
                                                        // blocks that thread and not this loop, and its
                                                        // events reach the handler while this thread waits.
                                                        uploadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((object obj, System.ComponentModel.DoWorkEventArgs arg) => kUploadBase.Upload());  // long running task here


                                                        uploadWorker.RunWorkerAsync();

                                                        // Each upload gets a 15-minute deadline. If it
                                                        // passes, the cell keeps whatever value it had,
                                                        // which is false at this point, and is retried on
                                                        // the next pass.
                                                        DateTime endtime = DateTime.Now.AddMinutes(15);
                                                        // Spins without sleeping until the handler sets
                                                        // moveToNext or the deadline passes.
                                                        while (!moveToNext && endtime > DateTime.Now)
                                                        {

                                                        }
                                                        // Removal works with a new delegate because delegate
                                                        // equality compares the target object and the
                                                        // method, which match the one added above.
                                                        kUploadBase.e_eventHasOcurred -= new KUploadBase.KUploadBase.eventHasOcurredHandler(kUploadBase_e_eventHasOcurred);
                                                        if (!moveToNext)// timed out: the upload's later events must not land on the next board
                                                            kUploadBase.CloseConnection(false, false);
                                                        moveToNext = true;
                                                        kUploadBase = null;



                                                        // Reopens the ConnectionsManager link after the
                                                        // upload, so the next KnetID at this IP can be
                                                        // compared.
                                                        System.Threading.Thread.Sleep(1500);
                                                        conn.CloseConnection();
                                                        System.Threading.Thread.Sleep(500);
                                                        conn.StartConnection(configFile.IPList[currentIP]);
                                                        System.Threading.Thread.Sleep(200);
                                                    }
                                                    else
                                                    {
                                                        if (string.IsNullOrEmpty(currentModel))
                                                        {
                                                            Task.TryAppendToOutputlogFile("no response \r\n");
                                                        }
                                                        else
                                                        {
                                                            Task.TryAppendToOutputlogFile("different model  " + currentModel + "\r\n");
                                                        }
                                                    }

                                                }
                                                currentKnetid++;
                                            }
                                        }
                                        // Reached whether or not the connection succeeded. An
                                        // unreachable IP leaves all its cells false for the next
                                        // pass.
                                        System.Threading.Thread.Sleep(200);

                                        conn.CloseConnection();
                                        System.Threading.Thread.Sleep(500);
                                    }
                                }

                                currentIP++;
                            }
                            loopindex++;
                            // Recomputed after each full pass over the IPs. Any false cell
                            // anywhere triggers another pass.
                            foundFalseSucces = false;
                            for (int i = 0; i < configFile.IPList.Count; i++)
                                for (int j = 0; j < 5; j++)
                                    if (!succesList[i][j])
                                        foundFalseSucces = true;
                        }
                    }
                    Task.TryAppendToOutputlogFile("left execute\r\n\r\n\r\n");

                }
                catch (Exception ex)
                {
                    // An exception ends all remaining passes. The mutex is still released in
                    // finally.
                    Task.TryAppendToOutputlogFile("Exception in execute:" + ex.Message + "\r\n\r\n\r\n");

                }
                finally
                {
                    // Releasing a Mutex the thread does not own throws, so release happens only
                    // after a successful WaitOne.
                    if (ownsMutex)
                        Task.MutexObj.ReleaseMutex();

                }

            }

            public override TasksTypes.TASK_TYPE TaskType
            {
                // The stored string was written from TASK_TYPE.ToString(). Enum.Parse throws if a
                // loaded config holds a name that is not in the enum.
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

            #region ConfigFile
            /// <summary>
            /// Public fields and the parameterless constructor let XmlSerializer read and write
            /// this class. FormatVersion is written as an XML attribute.
            /// </summary>
            [Serializable]
            public class ConfigFile : ConfigFileBase
            {
                [XmlAttribute("FormatVersion")]
                public string FormatVersion = "1.0";
                /// <summary>
                /// IPList and FileList are used by index. Each file is tried against every KnetID
                /// of every IP that is not yet done.
                /// </summary>
                public List<string> IPList = new List<string>();
                public List<string> FileList = new List<string>();
                /// <summary>
                /// Create new ConfigFile object.
                /// </summary>

                public ConfigFile()
                {

                }

                /// <summary>
                /// Fills in the identity fields that TaskType, OwnerProgramName and ID read back
                /// before any config has been loaded.
                /// </summary>
                public ConfigFile(string ownerProgramName, TasksTypes.TASK_TYPE taskType, string ID)
                {
                    this.TaskType = taskType.ToString();
                    this.OwnerProgramName = ownerProgramName;
                    this.ID = ID;
                }
            }
            #endregion


        }
    
}
