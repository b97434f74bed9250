/*
 * Builds text commands of the form "#[id@]NAME params\r" from the command definitions in an
 * XmlDeviceInfoFile. The stateful path needs this order: beginNewCommand picks a definition into
 * p3001Cmd, setParamValue fills its reply parameters, then getCommand renders it. The
 * composeSingleParamCommand overloads and composeGroupOfQueries format strings directly, without
 * that state.
 */
using System;
using System.Collections.Generic;


namespace SydaLia.XmlDevice
{
    public class CommandComposer
    {
        private XmlDeviceInfoFile xmlDeviceInfoFile;
        private XmlDeviceInfoFile.P3001.Command p3001Cmd;
        SydaLia.Connections.Connection connection = null;
        private readonly object beginNewCommandLock = new object();
        public CommandComposer(XmlDeviceInfoFile xmlDeviceInfoFile)
        {
            this.xmlDeviceInfoFile = xmlDeviceInfoFile;
        }

        public void beginNewCommand(string commandName, int commandId = 0)
        {

            beginNewCommand(commandName, null, commandId);


        }
        /// <summary>
        /// The definition is looked up by exact name and ID. If none matches, p3001Cmd becomes
        /// null, and a non-null kNetID then throws NullReferenceException here; otherwise the later
        /// calls throw. The object returned is the instance stored in the definition list, so
        /// KNetID and parameter contents set through this class stay on that definition for later
        /// users.
        /// </summary>
        public void beginNewCommand(string commandName, int? kNetID, int commandId = 0)
        {

            p3001Cmd = xmlDeviceInfoFile.getCommand(commandName, commandId);
            
            if (kNetID != null) p3001Cmd.KNetID = kNetID;



        }

        /// <summary>
        /// Only ReplyParameters are searched, not SendParameters. The first parameter with that
        /// name gets the value, and an unknown name changes nothing.
        /// </summary>
        public void setParamValue(string paramName, string value)
        {
             
            for (int i=0; i<p3001Cmd.ReplyParameters.Count; i++)
            {
                if (p3001Cmd.ReplyParameters[i].Name == paramName)
                {
                    p3001Cmd.ReplyParameters[i].Content = value;
                    return;
                }
            }

        }

        /// <summary>
        /// Non-null contents are joined with commas, then the trailing comma is cut. With KNetID 1
        /// and contents "a" and "b", the result is "#1@NAME a,b\r". With no contents it is "#NAME
        /// \r", which keeps the space before the carriage return.
        /// </summary>
        public string getCommand()
        {

            string strParams = "";
            for (int i = 0; i < p3001Cmd.ReplyParameters.Count; i++)
            {

                
                if (p3001Cmd.ReplyParameters[i].Content != null)
                    strParams += p3001Cmd.ReplyParameters[i].Content + ",";

                
                }
            if (strParams.Length > 0) strParams = strParams.Substring(0, strParams.Length - 1);

            string strKnetID = p3001Cmd.KNetID != null ? p3001Cmd.KNetID.ToString() + "@" : "";
            
            return "#" + strKnetID + p3001Cmd.Name + " " + strParams + "\r";
        }

        public string composeSingleParamCommand(string commandName, string param)
        {
            return "#" + commandName + " " + param + "\r";

        }
        public string composeSingleParamCommand(string commandName, string param, int kid)
        {
            return "#" + kid + "@" + commandName + " " + param + "\r";

        }

        /// <summary>
        /// Each GET command in the group becomes a query such as "#1@VOL?\r", with kid defaulting
        /// to 1. The lookup already returns null rather than an empty list, so the method returns
        /// null when the group has no GET commands.
        /// </summary>
        public List<string> composeGroupOfQueries(string groupName, int kid = 1)
        {
            List<string> queries = xmlDeviceInfoFile.getQueryCommandsNamesByGroup(groupName);

            if (queries!=null)
            {
                if(queries.Count>0)
                {
                    List<string> commands = new List<string>(queries.Count);

                    foreach (string query in queries)
                    {
                        commands.Add("#" + kid + "@" + query + "?\r");
                    }

                    return commands;
                }
            }

            return null;
        }
    }
}
