/*
 * Turns received protocol text into Command objects by checking it against the loaded definitions.
 * parseData splits multi-line input and recurses per line. For a single line it reads the prefix,
 * id and name with a regex, splits the comma-separated values, and strips a trailing OK. It then
 * returns an ERROR or HANDSHAKE result, or goes through parseCommand to getCommand, which uses
 * isCommandMuch to choose a definition whose parameter formats accept the values. The public
 * Command field is overwritten by each successful match.
 */
using System;
using System.Collections.Generic;

using System.Text.RegularExpressions;

namespace SydaLia.XmlDevice
{
    public class CommandParser
    {

        private XmlDeviceInfoFile xmlDeviceInfoFile;
        public XmlDeviceInfoFile.P3001.Command Command;
        public CommandParser(XmlDeviceInfoFile xmlDeviceInfoFile)
        {
            this.xmlDeviceInfoFile = xmlDeviceInfoFile;
           
        }

        /// <summary>
        /// An empty string gives null. Input is split only on "\r\n" after trailing CR/LF are
        /// trimmed, so lines separated by a bare "\r" stay together. Each line is parsed on its
        /// own, and the last non-null result wins.
        /// </summary>
        public XmlDeviceInfoFile.P3001.Command parseData(string data)
        {
            if (data == "") return null;

            XmlDeviceInfoFile.P3001.Command retCommand= null;
            string[] buferData = Regex.Split(data.TrimEnd('\r', '\n'), "\r\n");
            if (buferData.Length > 1)
            {
                foreach (string item in buferData)
                    retCommand = parseData(item) ?? retCommand;
                return retCommand;
            }

            Console.WriteLine("P3K[" + data + "]");
            try
            {
                int kNetID = 1;
                string commandName= "";
                // Group 1 is the lead char ('#' or '~'), group 3 an optional two-digit id before
                // '@', and group 4 the name with an optional trailing '?'. For "~01@VOL 5 OK\r"
                // these are "~", "01" and "VOL". kNetID stays 1 when no id is present.
                Match m = Regex.Match(data, @"^([#~])((\d\d)@)?\s?([\w\-]+\??).*");
                if (!m.Success) return null;
                if (m.Groups[3].Success) kNetID = int.Parse(m.Groups[3].Value);
                commandName = m.Groups[4].Value;
                // Any prefix other than '#' is treated as a reply.
                XmlDeviceInfoFile.P3001.Command.CommandType cmdType = XmlDeviceInfoFile.P3001.Command.CommandType.Reply;
                if (m.Groups[1].Value == "#") cmdType = XmlDeviceInfoFile.P3001.Command.CommandType.Send;
                else if (m.Groups[1].Value == "~") cmdType = XmlDeviceInfoFile.P3001.Command.CommandType.Reply;
                // One pass only, so four spaces become two. Only "\r" is removed; a "\n" left in
                // the line stays in the values.
                data = data.Replace("  ", " ");
                data = data.Replace("\r", "");
               
                

                string[] strarray = data.Split(' ');
                // Values start after the first space and are comma-separated and trimmed: "~01@VOL
                // 5 OK" gives the single value "5 OK".
                int firstSpace = data.IndexOf(' ');
                string params4Command = data;
                if (firstSpace > 0)
                    params4Command = data.Substring(firstSpace);
                string[] dataparamsarray = firstSpace > 0 ? params4Command.Split(',') : new string[0];
                for (int i = 0; i < dataparamsarray.Length; i++) dataparamsarray[i] = dataparamsarray[i].Trim();
                // A trailing OK word is dropped from the last value, so "5 OK" becomes "5". If the
                // last value is only "OK", or there are no values at all, the index goes negative
                // and throws; the catch leaves the array as it was.
                try
                {
                    string lastWord = dataparamsarray[dataparamsarray.Length - 1];
                    string[] wordList = lastWord.Split(' ');
                    if (wordList[wordList.Length - 1] == "OK\r\n" || wordList[wordList.Length - 1] == "OK\r" || wordList[wordList.Length - 1] == "OK")
                    {
                        dataparamsarray[dataparamsarray.Length - 1] = wordList[wordList.Length - 2];
                    }
                }
                catch { }

                // An "ERR n" anywhere in the line takes priority over any command name. "~01@VOL
                // ERR 003" becomes an ERROR command with one reply parameter "value" = "003".
                m = Regex.Match(data, @"ERR (\d+)");
                if (m.Success)
                {
                    retCommand = new XmlDeviceInfoFile.P3001.Command();
                    retCommand.Name = "ERROR";
                    retCommand.SpecialCommandType = XmlDeviceInfoFile.P3001.Command.SpecialCommands.ERROR;
                    retCommand.ReplyParameters.Add(new XmlDeviceInfoFile.P3001.Command.Parameter("value",0, false,
                            XmlDeviceInfoFile.NO_REPEAT, m.Groups[1].Value));
                }
                else if (commandName=="OK")
                {
                    retCommand = new XmlDeviceInfoFile.P3001.Command();
                    retCommand.Name = "HANDSHAKE";
                    retCommand.SpecialCommandType = XmlDeviceInfoFile.P3001.Command.SpecialCommands.HANDSHAKE;
                }
                else
                retCommand= parseCommand(commandName, dataparamsarray, kNetID, cmdType);

            }
            catch { }
         
            // Any exception raised above, from int.Parse, an undefined FormatType, or a null
            // lookup in parseCommand, is swallowed, and the method returns whatever retCommand
            // held (normally null).
            return retCommand;
        }

        /// <summary>
        /// The regex allows '?' only as the last char of the name, so cutting one char removes it:
        /// "VOL?" becomes "VOL".
        /// </summary>
        private XmlDeviceInfoFile.P3001.Command parseCommand(string commandName, string[] data, int kNetID, XmlDeviceInfoFile.P3001.Command.CommandType cmdType)
        {
            int intconsult = commandName.IndexOf("?");

            if (intconsult >= 0) 
                commandName = commandName.Substring(0, commandName.Length-1);


            // getCommand returns null when no definition fits. Setting KNetID on null then throws,
            // and parseData's catch turns that into a null result.
            Command=  getCommand(commandName, data, cmdType);
            Command.KNetID = kNetID;

            return Command;
          
        }

        /// <summary>
        /// The first definition with this name is located, then only the run of consecutive entries
        /// with the same name is tried; a same-name entry further down the list is never reached.
        /// The first entry whose formats accept the values is copied, and a fresh parameter list is
        /// built from the received values. Only the list for cmdType is replaced, so the other list
        /// is still the definition's own.
        /// </summary>
        public  XmlDeviceInfoFile.P3001.Command getCommand(string commandName, string[] data, XmlDeviceInfoFile.P3001.Command.CommandType cmdType)
        {
            for (int i = 0; i < xmlDeviceInfoFile.Protocol3001.Commands.Count; i++)
            {


                if (xmlDeviceInfoFile.Protocol3001.Commands[i].Name == commandName)
                {
                    int i2 = i;
                    while (i2 < xmlDeviceInfoFile.Protocol3001.Commands.Count && xmlDeviceInfoFile.Protocol3001.Commands[i2].Name == commandName)
                    {
                        
                        if (isCommandMuch(xmlDeviceInfoFile.Protocol3001.Commands[i2], data, cmdType))
                        {

                            Command = new XmlDeviceInfoFile.P3001.Command(xmlDeviceInfoFile.Protocol3001.Commands[i2]);
                            List<XmlDeviceInfoFile.P3001.Command.Parameter> parameters = new List<XmlDeviceInfoFile.P3001.Command.Parameter>();
                            for (int k = 0; k < data.Length; k++)
                            {
                                // Each value takes the metadata of the definition parameter at the
                                // same position, clamped to the last one. With two defined
                                // parameters and four values, values 2 and 3 both take parameter
                                // 1's name. Format is shared by reference with the definition.
                                XmlDeviceInfoFile.P3001.Command.Parameter parameter = Command.getParameters(cmdType)[Math.Min(k, Command.getParameters(cmdType).Count - 1)];
                                parameters.Add(new XmlDeviceInfoFile.P3001.Command.Parameter(parameter.Name, parameter.Order, parameter.Optional, parameter.RepeatCounter, data[k]) { Format = parameter.Format });
                            }
                            if (cmdType == XmlDeviceInfoFile.P3001.Command.CommandType.Send) Command.SendParameters = parameters;
                            else Command.ReplyParameters = parameters;

                            return Command;
                        }
                        i2++;
                    }
                   
                    break;
                }

            }

            return null;
        }

        /// <summary>
        /// Checks each received value against the definition parameter at position j, returning
        /// false on the first mismatch. At least as many values as defined parameters are required,
        /// so optional parameters still count toward the minimum.
        /// </summary>
        private bool isCommandMuch(XmlDeviceInfoFile.P3001.Command command, string[] data, XmlDeviceInfoFile.P3001.Command.CommandType cmdType)
        {
            //pode haver parametros opcionais
            int jump = 0;
            int j = 0;

            if (data.Length < command.getParameters(cmdType).Count) return false;

            for (int i = 0; i < data.Length; i++)
            {
                // j advances with i only while jump is 0. After a parameter with RepeatCounter 0
                // (jump -1), later values keep being checked against that same parameter. For
                // example, with definition [A, B(RepeatCounter 0)] and values "1","x","y", "y" is
                // checked against B, because 3 - 1 = 2 is not below 2.
                if (jump == 0) j = i;
                else if (jump > 0)
                {
                    // After a parameter with RepeatCounter above 1, later values also stay on the
                    // same j, and the match fails once data.Length - 1 - i - jump is not above
                    // zero.
                    if (data.Length - 1 - i - jump > 0) jump--;
                    else return false;
                }
                else if (jump == -1)
                {
                    if (data.Length - j < 2) return false;
                }
                if (j >= command.getParameters(cmdType).Count) return false;





                if (command.getParameters(cmdType)[j].RepeatCounter == 0) jump = -1;
                else if (command.getParameters(cmdType)[j].RepeatCounter > 1) jump = command.getParameters(cmdType)[j].RepeatCounter;


                // INT values must parse and lie in Min..Max inclusive, so the default 0..0 accepts
                // only 0.
                if (command.getParameters(cmdType)[j].Format.FormatType == "INT")
                {
                    int testInt;
                    if (!int.TryParse(data[i], out testInt) || testInt < command.getParameters(cmdType)[j].Format.Min
                            || testInt > command.getParameters(cmdType)[j].Format.Max)
                        return false;
                }
                else if (command.getParameters(cmdType)[j].Format.FormatType == "STRING")
                {
                    // For STRING, a MinChars or MaxChars of 0 means no limit and an empty Regex
                    // means no pattern check. An unanchored pattern may match anywhere in the
                    // value.
                    if (command.getParameters(cmdType)[j].Format.MinChars != 0 && data[i].Length < command.getParameters(cmdType)[j].Format.MinChars) return false;
                    if (command.getParameters(cmdType)[j].Format.MaxChars != 0 && data[i].Length > command.getParameters(cmdType)[j].Format.MaxChars) return false;
                    if (command.getParameters(cmdType)[j].Format.Regex != "" && !Regex.Match(data[i], command.getParameters(cmdType)[j].Format.Regex).Success) return false;
                }
                else if (command.getParameters(cmdType)[j].Format.FormatType == "LIST")
                {
                    // LIST needs an exact Value match; a null OptionsList throws
                    // NullReferenceException.
                    bool found = false;
                    foreach (XmlDeviceInfoFile.P3001.Command.Parameter._Format.OptionsListItem item in command.getParameters(cmdType)[j].Format.OptionsList)
                    {
                        if (item.Value == data[i])
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found) return false;
                }
                else if (command.getParameters(cmdType)[j].Format.FormatType == "CONST")
                {
                    // Any other FormatType, including the null default, throws. The exception
                    // leaves getCommand and is swallowed by parseData.
                    if (data[i] != command.getParameters(cmdType)[j].Format.ConstValue) return false;
                }
                else throw new Exception("Undefined FormatType.");

            }
            return true;
        }
    }
}
