/*
 * Pushes configuration archives to a list of devices and retries failed devices for up to three
 * passes. Execute loads the task config; for each pending IP and each file, it checks the device
 * model over UDP against the file name, patches the archive's IP and room name, then runs the
 * KUploadBase upload on its own thread. The upload reports back through
 * kUploadBase_e_eventHasOcurred, which records the outcome in succesList at currentIP and sets
 * moveToNext to end Execute's wait. Task's cross-process mutex keeps runs from overlapping, and
 * progress goes to the desktop output log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KUploadBase;
using System.Threading;
using System.IO;
using System.Xml.Serialization;
using SydaLia.Protocols;
using Ionic.Zip;

namespace KScheduledTasksLib.Tasks
{
    /// <description>
    /// <para>Uploads configuration files to a list of devices</para>
    /// </description> 
    public class TaskConfigurationUpdater : Task
    {
        KUploadBase.KUploadBase kUploadBase = new KUploadBase.KUploadBase();
        ConfigFile configFile;
        /// <summary>
        /// Last text the event handler wrote to the log; used to skip repeated identical lines.
        /// </summary>
        string _prvoutput;

        /// <summary>
        /// One flag per IP. A flag becomes true once that device finished uploading or was skipped
        /// as a different model, and later passes revisit only the false entries.
        /// </summary>
        List<bool> succesList = new List<bool>();
        /// <summary>
        /// Index of the device in progress. The event handler writes its outcome at this index,
        /// which does not change while Execute waits.
        /// </summary>
        int currentIP = 0;
        /// <summary>
        /// Written by the handler on the upload thread and polled by Execute; volatile so the
        /// polling loop sees the change.
        /// </summary>
        volatile bool moveToNext = false;
        public TaskConfigurationUpdater(string ownerProgramName, string ID)
        {
            configFile = new ConfigFile(ownerProgramName, TasksTypes.TASK_TYPE.ConfigurationUpdater, ID);
        }

        /// <summary>
        /// Error statuses close the upload connection and mark the current device failed, and both
        /// finish statuses close it and mark it succeeded; each of these sets moveToNext. Progress
        /// only adds a log line, and UPLOAD_IN_NOT_IN_PROGRESS does nothing.
        /// </summary>
        void kUploadBase_e_eventHasOcurred(KUploadBase.KUploadBase.EVENT_STATUS status, string message)
        {
            
            try
            {
            string retstring = string.Empty;
            switch (status)
            {
                case KUploadBase.KUploadBase.EVENT_STATUS.UPLOAD_PROGRESS:
                    retstring += "UPLOAD_PROGRESS " + message + Environment.NewLine;
                    break;
                case KUploadBase.KUploadBase.EVENT_STATUS.UNKNOWN_ERROR:
                    kUploadBase.CloseConnection(false, false);
                    retstring += "Unknown Error\r\n";
                        succesList[currentIP] = false;
                        moveToNext = true;
                    break;
                case KUploadBase.KUploadBase.EVENT_STATUS.UNKNOWN_FINITO:
                    kUploadBase.CloseConnection(true, false);
                    retstring += "Upload Finished\r\n";
                        succesList[currentIP] = true;
                        moveToNext = true;
                    break;
                case KUploadBase.KUploadBase.EVENT_STATUS.UPLOAD_FINITO:
                    kUploadBase.CloseConnection(true, false);
                    retstring += "Upload Finished\r\n";
                        succesList[currentIP] = true;
                        moveToNext = true;
                    break;
                case KUploadBase.KUploadBase.EVENT_STATUS.UPLOAD_ERROR:
                    kUploadBase.CloseConnection(false, false);
                    retstring += "Upload Error\r\n";
                        succesList[currentIP] = false;
                        moveToNext = true;
                    break;
                case KUploadBase.KUploadBase.EVENT_STATUS.NO_CONNECTION_ESTABLISHED:
                    kUploadBase.CloseConnection(false, false);
                    retstring += "No Connection Error\r\n";
                        succesList[currentIP] = false;
                        moveToNext = true;
                    break;
                case KUploadBase.KUploadBase.EVENT_STATUS.UPLOAD_IN_NOT_IN_PROGRESS:
                    break;
            }
            // Consecutive identical texts, such as a repeated progress message, are logged once,
            // and empty text is never logged.
            if (_prvoutput != retstring && !string.IsNullOrEmpty(retstring))
            {
                _prvoutput = retstring;
                TryAppendToOutputlogFile(retstring);
            }
            }
            catch (Exception ex)
            {
                TryAppendToOutputlogFile("Exception in upload event:" + ex.Message + "\r\n");
            }

        }
        
        /// <summary>
        /// Rewrites the IP and room name inside the archive's ethernetConfig.js and saves the
        /// archive back to the same path, so the configured file itself changes for each device.
        /// The current values are read from the file each time, so the next device simply
        /// overwrites what the previous one wrote. Errors are printed to the console and swallowed.
        /// </summary>
        private void updateRoomNameAndIP(string fileName, string ip, string roomname)
        {

            using (ZipFile zip = ZipFile.Read(fileName))
            {
                try
                {
                    zip.Password = "123";
                    MemoryStream mem = new MemoryStream();
                    // Every entry whose name ends in ethernetConfig.js is extracted into the same
                    // stream, so several matches would be joined together.
                    foreach (string name in zip.EntryFileNames)
                    {
                        if (name.EndsWith("ethernetConfig.js"))
                            zip[name].Extract(mem);
                    }
                    if (mem.Length > 0)
                    {
                        mem.Position = 0;
                        StreamReader reader = new StreamReader(mem);
                        string str = reader.ReadToEnd();

                        // The old value is the text between the first two quotes after the first
                        // occurrence of "ip" anywhere in the file; for ip: "old" it is old.
                        string ipstr = str.Substring(str.IndexOf("ip"));
                        ipstr = ipstr.Substring(ipstr.IndexOf('"') + 1);
                        ipstr = ipstr.Substring(0, ipstr.IndexOf('"'));

                        string roomstr = str.Substring(str.IndexOf("roomName"));
                        roomstr = roomstr.Substring(roomstr.IndexOf('"') + 1);
                        roomstr = roomstr.Substring(0, roomstr.IndexOf('"'));

                        int ipStart = str.IndexOf('"', str.IndexOf("ip")) + 1;
                        str = str.Remove(ipStart, ipstr.Length).Insert(ipStart, ip);
                        // The roomName position is found again after the IP edit, because a new IP
                        // of a different length shifts everything after it.
                        int roomStart = str.IndexOf('"', str.IndexOf("roomName")) + 1;
                        str = str.Remove(roomStart, roomstr.Length).Insert(roomStart, roomname);


                        zip.UpdateEntry("ethernetConfig.js", str, new System.Text.UTF8Encoding(false));
                        zip.Save(fileName);

                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error :" + ex.Message);

                }

            }
        }

        #region Task Interface Implementations

        public override void Execute()
        {
            bool ownsMutex = false;
            try
            {
                Task.InitMutex();
                if (!(ownsMutex = MutexObj.WaitOne(TimeSpan.FromHours(5))))//failed in 5 hours - someone else is executing
                {
                    return;
                }
                TryAppendToOutputlogFile("\r\n\r\n\r\n entered execute\r\n");
                // The ID comes from the constructor's config. On success configFile is replaced by
                // the loaded content; on failure no device is touched.
                if (LoadConfigFile<ConfigFile>(ID, ref configFile))
                {
                    ConnectionsManager connectionsmanager = new ConnectionsManager();
                    for (int i = 0; i < configFile.IPList.Count; i++)
                        succesList.Add(false);
                    // At most three passes, and the loop stops early once every device has a true
                    // entry.
                    for (int cnt = 0; cnt < 3 && succesList.Contains(false); cnt++)
                    {
                        TryAppendToOutputlogFile("loop number:" + cnt.ToString() + "\r\n");
                        for (currentIP = 0; currentIP < configFile.IPList.Count; currentIP++)
                        {
                            if (succesList[currentIP] == false)
                            {
                                TryAppendToOutputlogFile("Current IP: " + configFile.IPList[currentIP].ToString() + "\r\n");
                                // Each file opens a new connection and checks the model again, and
                                // the device's entry keeps the outcome of the last file that
                                // changed it.
                                for (int i = 0; i < configFile.FileList.Count; i++)
                                {
                                    TryAppendToOutputlogFile("Current file: "+configFile.FileList[i].ToString()+"\r\n");
                                    connectionsmanager.StartConnection(configFile.IPList[currentIP]);
                                    // If the connection fails, the entry stays as it was, so a
                                    // false device is retried on the next pass.
                                    if (connectionsmanager.isConnected())
                                    {
                                        string model = "xxx";
                                        try
                                        {
                                            // The expected model is the file name before
                                            // "-Configuration", so ABC-1-Configuration.zip gives
                                            // ABC-1. Without that marker Substring throws, the
                                            // catch swallows it, and model stays xxx.
                                            model = Path.GetFileName(configFile.FileList[i]).Substring(0,Path.GetFileName(configFile.FileList[i]).IndexOf("-Configuration"));
                                        }
                                        catch
                                        {}
                                        string currentModel = string.Empty;
                                        
                                        if (connectionsmanager.compareModel(model, ref currentModel))
                                        {
                                            TryAppendToOutputlogFile("correct model, starting upload" + model+"\r\n");
                                            updateRoomNameAndIP(configFile.FileList[i], configFile.IPList[currentIP], configFile.RoomList[currentIP]);
                                            Thread.Sleep(200);
                                            // The UDP link is closed before the upload, which uses
                                            // its own connection from SetNewConnection; the
                                            // CloseConnection after this branch then has nothing
                                            // left to close.
                                            connectionsmanager.CloseConnection();
                                            Thread.Sleep(1500);
                                            kUploadBase = new KUploadBase.KUploadBase();
                                            kUploadBase.SetNewConnection(configFile.IPList[currentIP], true);
                                            kUploadBase.e_eventHasOcurred += new KUploadBase.KUploadBase.eventHasOcurredHandler(kUploadBase_e_eventHasOcurred);
                                            // Reset before the upload thread starts, so an outcome
                                            // from an earlier device cannot end this wait.
                                            moveToNext = false;
                                            kUploadBase.FileName = configFile.FileList[i];
                                            Thread thr = new Thread(kUploadBase.Upload);
                                            thr.Start();
                                            DateTime endTime = DateTime.Now.AddMinutes(15);// wait for 15 minutes
                                            // Spins until the handler reports an outcome or 15
                                            // minutes pass. On timeout the entry keeps its current
                                            // value, so a device still false is retried on a later
                                            // pass.
                                            while (!moveToNext && endTime > (DateTime.Now))
                                            {
                                                
                                            }
                                            kUploadBase.e_eventHasOcurred -= new KUploadBase.KUploadBase.eventHasOcurredHandler(kUploadBase_e_eventHasOcurred);
                                            if (!moveToNext)// timed out: the upload's later events must not land on the next device
                                                kUploadBase.CloseConnection(false, false);
                                            moveToNext = true;
                                            kUploadBase = null;
                                            Thread.Sleep(1500);
                                        }
                                        else
                                        {
                                            // An empty model means no usable reply, so the entry
                                            // stays false for a retry; a reply naming another
                                            // model marks the device done so it is not retried.
                                            if (string.IsNullOrEmpty(currentModel))
                                            {
                                                TryAppendToOutputlogFile("no response \r\n");
                                            }
                                            else
                                            {
                                                TryAppendToOutputlogFile("different model  " + currentModel + "\r\n");
                                                succesList[currentIP] = true;
                                            }
                                        }
                                        Thread.Sleep(200);
                                        connectionsmanager.CloseConnection();
                                        Thread.Sleep(500);
                                    }
                                }
                            }
                        }
                    }
                }
                TryAppendToOutputlogFile("left execute\r\n\r\n\r\n");
            }
            catch (Exception ex)
            {
                TryAppendToOutputlogFile("Exception in execute:" + ex.Message + "\r\n\r\n\r\n");
            }
            finally
            {
                // Released only when it was acquired, which also covers an exception that ended
                // the loop early.
                if (ownsMutex)
                    MutexObj.ReleaseMutex();
            }
        }
        public override TasksTypes.TASK_TYPE TaskType
        {
            // Parses the stored enum name back to TASK_TYPE; an unknown name makes Enum.Parse
            // throw.
            get { return (TasksTypes.TASK_TYPE)Enum.Parse(typeof(TasksTypes.TASK_TYPE), configFile.TaskType); }
        }

        public override string OwnerProgramName
        {
            get { return configFile.OwnerProgramName; }
        }

        public override string ID
        {
            get { return configFile.ID; }
        }


        #endregion

        /// <summary>
        /// <para>Description: Configuration File</para>
        /// </summary>
        [Serializable]
        public class ConfigFile : ConfigFileBase
        {
            /// <summary>
            /// Written as an XML attribute on the root element instead of a child element.
            /// </summary>
            [XmlAttribute("FormatVersion")]
            public string FormatVersion = "1.0";

            public List<string> IPList = new List<string>();
            /// <summary>
            /// Lines up with IPList by index: Execute uses RoomList[i] as the room name for
            /// IPList[i].
            /// </summary>
            public List<string> RoomList = new List<string>();
            public List<string> FileList = new List<string>();

            /// <summary>
            /// XmlSerializer needs a public parameterless constructor to create the object when
            /// loading.
            /// </summary>
            public ConfigFile()
            {
            }

            public ConfigFile(string ownerProgramName, TasksTypes.TASK_TYPE taskType, string ID)
            {
                TaskType = taskType.ToString();
                OwnerProgramName = ownerProgramName;
                this.ID = ID;
            }
        }
    }
}
