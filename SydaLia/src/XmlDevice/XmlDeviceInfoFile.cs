/*
 * Describes a device for XmlSerializer: named variables in devInfoVarList, and the Protocol3001
 * command set, whose parameters carry the format rules used by CommandParser. Fields marked
 * XmlAttribute are stored as attributes, and XmlIgnore fields (KNetID, SpecialCommandType,
 * Content, ComplexTypeListItem.Value) hold runtime values only. The lookup methods return the
 * stored instances, not copies. SaveXml and LoadXml report "OK" or the exception message instead
 * of throwing.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SydaLia.XmlDevice
{
    [Serializable]
    public class XmlDeviceInfoFile
    {
        /// <summary>
        /// This is the default RepeatCounter. In CommandParser, 0 means a parameter repeats without
        /// limit and a value above 1 means it repeats.
        /// </summary>
        public const int NO_REPEAT = 1;
        [XmlAttribute("FormatVersion")]
        public string FormatVersion = "1.0";
        public List<DevInfoVar> devInfoVarList = new List<DevInfoVar>();
        public P3001 Protocol3001 = new P3001();

        /// <summary>
        /// A linear search that returns the first variable with that name, or null.
        /// </summary>
        public DevInfoVar getDevInfoVar(string devInfoVarName)
        {
            foreach (DevInfoVar devInfoVar in devInfoVarList)
            {
                if (devInfoVar.Name == devInfoVarName)
                {
                    return devInfoVar;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns the stored instance, so changes made to it, as CommandComposer does, also change
        /// the definition list.
        /// </summary>
        public P3001.Command getCommand(string commandName, int commandId)
        {
            foreach (P3001.Command command in Protocol3001.Commands)
            {
                if (command.Name == commandName && command.ID == commandId)
                {
                    return command;
                }
            }

            return null;
        }
        /// <summary>
        /// Same as above, but the Type string must also match exactly.
        /// </summary>
        public P3001.Command getCommand(string commandName, string commandType, int commandId)
        {
            foreach (P3001.Command command in Protocol3001.Commands)
            {
                if (command.Name == commandName && command.Type == commandType && command.ID == commandId)
                {
                    return command;
                }
            }

            return null;
        }
        /// <summary>
        /// Only commands whose Type is exactly "GET" count. A name defined more than once appears
        /// more than once, and an empty result is returned as null.
        /// </summary>
        public List<string> getQueryCommandsNamesByGroup(string groupName)
        {
            List<string> queryCommandsNamesList = new List<string>();

            foreach (P3001.Command command in Protocol3001.Commands)
            {
                if (command.Group == groupName && command.Type == "GET")
                {
                    queryCommandsNamesList.Add(command.Name);
                }
            }

            return queryCommandsNamesList.Count>0?queryCommandsNamesList:null;
        }

        /// <summary>
        /// The XML is built in memory, then written to the file in one call, replacing any existing
        /// file. Any failure returns its message instead of "OK".
        /// </summary>
        public static string SaveXml(string filename, XmlDeviceInfoFile xml)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(XmlDeviceInfoFile));
                MemoryStream memStream = new MemoryStream();
                StreamWriter sw = new StreamWriter(memStream);
                xmlSerializer.Serialize(sw, xml);
                File.WriteAllBytes(filename, memStream.ToArray());

                sw.Close();
            }
            catch (Exception e) { return e.Message; }
            return "OK";
        }

        /// <summary>
        /// DTDs are rejected and no resolver is set, so external entities are not fetched. The
        /// device reference is replaced only after a successful read; on failure it is left as it
        /// was and the message is returned.
        /// </summary>
        public static string LoadXml(string filename, ref XmlDeviceInfoFile device)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(XmlDeviceInfoFile));
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                using (FileStream fileStream = new FileStream(filename, FileMode.Open))
                using (XmlReader reader = XmlReader.Create(fileStream, readerSettings))
                {
                    device = (XmlDeviceInfoFile)xmlSerializer.Deserialize(reader);
                }
            }
            catch (Exception e) { return e.Message; }
            return "OK";
        }


        [Serializable]
        public class P3001
        {
            /// <summary>
            /// Order matters: CommandParser.getCommand tries only a consecutive run of same-name
            /// entries as alternatives.
            /// </summary>
            public List<Command> Commands = new List<Command>();

            public class Command
            {
                /// <summary>
                /// Selects whether getParameters returns SendParameters or ReplyParameters.
                /// </summary>
                public enum CommandType
                {
                    Send, Reply
                }
                /// <summary>
                /// Set by CommandParser for "ERR n" lines and for "OK" lines; NONE for ordinary
                /// commands.
                /// </summary>
                public enum SpecialCommands
                {
                    NONE, HANDSHAKE, ERROR
                }
                [XmlAttribute("Name")]
                public string Name = "";
                [XmlAttribute("FriendlyName")]
                public string FriendlyName = "";
                [XmlAttribute("Group")]
                public string Group = "";
                /// <summary>
                /// Compared as text. "GET" marks query commands for getQueryCommandsNamesByGroup.
                /// </summary>
                [XmlAttribute("Type")]
                public string Type = "";
                /// <summary>
                /// Tells apart definitions that share a name in getCommand lookups.
                /// </summary>
                [XmlAttribute("ID")]
                public int ID = 0;
                /// <summary>
                /// A null value leaves out the "id@" prefix when CommandComposer renders the
                /// command.
                /// </summary>
                [XmlIgnore]
                public int? KNetID;
                [XmlIgnore]
                public SpecialCommands SpecialCommandType = SpecialCommands.NONE;
                public List<Parameter> SendParameters = new List<Parameter>();
                public List<Parameter> ReplyParameters = new List<Parameter>();



                public Command() { }
                /// <summary>
                /// Copies every instance field by reflection. Reference fields such as the two
                /// parameter lists end up shared with the source command, so editing a list in
                /// place on the copy also edits the source.
                /// </summary>
                public Command(Command command)
                {
                    System.Reflection.FieldInfo[] fields = this.GetType().GetFields(System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    foreach (System.Reflection.FieldInfo fieldInfo in fields)
                    {
                        fieldInfo.SetValue(this, fieldInfo.GetValue(command));
                    }
                }
                public Command(string name, string friendly_name, string group, string type, int id)
                {
                    Name = name;
                    FriendlyName = friendly_name;
                    Group = group;
                    Type = type;
                    ID = id;
                    
                }

                /// <summary>
                /// The null branch is reached only for a CommandType value outside Send and Reply.
                /// </summary>
                public List<Parameter> getParameters(CommandType cmdType)
                {
                    if (cmdType == CommandType.Reply) return ReplyParameters;
                    else if (cmdType == CommandType.Send) return SendParameters;
                    else return null;
                }

                public class Parameter
                {
                    public class _Format
                    {
                        public class OptionsListItem
                        {
                            public OptionsListItem() { }
                            public OptionsListItem(string name, string value) { Name = name;  Value = value; }
                            [XmlAttribute("Name")]
                            public string Name { get; set; }
                            [XmlAttribute("Value")]
                            public string Value { get; set; }
                        }
                        public class ComplexTypeListItem
                        {
                            public ComplexTypeListItem() { }
                            public ComplexTypeListItem(int index, string name, string type) 
                            { Index = index; Name = name;  Type = type; }
                            [XmlAttribute("Index")]
                            public int Index { get; set; }
                            [XmlAttribute("Name")]
                            public string Name { get; set; }
                            [XmlAttribute("Type")]
                            public string Type { get; set; }
                            [XmlIgnore]
                            public string Value { get; set; }
                        }
                        

                        /// <summary>
                        /// Read for LIST formats. It stays null unless the XML provides it or it is
                        /// set.
                        /// </summary>
                        public List<OptionsListItem> OptionsList;
                        public List<ComplexTypeListItem> ComplexTypeList;
                        


                        /// <summary>
                        /// CommandParser accepts "INT", "STRING", "LIST" and "CONST"; any other
                        /// value, including this null default, makes it throw.
                        /// </summary>
                        [XmlAttribute("FormatType")]
                        public string FormatType = null;
                        /// <summary>
                        /// An empty value skips the pattern check.
                        /// </summary>
                        [XmlAttribute("Regex")]
                        public string Regex = "";
                        /// <summary>
                        /// A value of 0 means no minimum length.
                        /// </summary>
                        [XmlAttribute("MinChars")]
                        public int MinChars = 0;
                        /// <summary>
                        /// A value of 0 means no maximum length.
                        /// </summary>
                        [XmlAttribute("MaxChars")]
                        public int MaxChars = 0;
                        /// <summary>
                        /// Inclusive upper bound for INT values; together with Min 0, the default
                        /// accepts only 0.
                        /// </summary>
                        [XmlAttribute("Max")]
                        public int Max = 0;
                        [XmlAttribute("Min")]
                        public int Min = 0;
                        [XmlAttribute("NotAllowedChars")]
                        public string NotAllowedChars = "";
                        [XmlAttribute("ConstValue")]
                        public string ConstValue = "";
                    }
                    [XmlAttribute("Name")]
                    public string Name = "";
                    [XmlAttribute("Order")]
                    public int Order = 0;
                    [XmlAttribute("Optional")]
                    public bool Optional = false;
                    [XmlAttribute("RepeatCounter")]
                    public int RepeatCounter  = NO_REPEAT;
                    public _Format Format = new _Format();
                    /// <summary>
                    /// Holds a parsed value or a value set by CommandComposer. Null means the
                    /// parameter is left out of the rendered command.
                    /// </summary>
                    [XmlIgnore]
                    public string Content = null;

                    public Parameter() { }

                    public Parameter(string name, int order, bool optional, int repeatCounter)
                    {
                        Name = name;
                        Order = order;
                        Optional = optional;
                        RepeatCounter = repeatCounter;
                    }

                    public Parameter(string name, int order, bool optional, int repeatCounter, string content)
                    {
                        Name = name;
                        Order = order;
                        Optional = optional;
                        RepeatCounter = repeatCounter;
                        Content = content;
                    }
                }
            }

        }

        /// <summary>
        /// A named text value with a type label, looked up by exact name through getDevInfoVar.
        /// </summary>
        public class DevInfoVar
        {
            [XmlAttribute("Name")]
            public string Name = string.Empty;
            [XmlAttribute("Type")]
            public string Type = string.Empty;
            [XmlAttribute("Content")]
            public string Content = string.Empty;

            public DevInfoVar() { }
            public DevInfoVar(string name, string type, string content)
            {
                Name = name;
                Type = type;
                Content = content;
            }
        }
    }
}
