/*
 * Defines the shape of the XML-serialized protocol definition: a protocol name and a list of
 * commands. Each command has a get block and a set block, whose Request, WaitForRes and Response
 * are read as XML attributes rather than child elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SydaLia.Protocols
{
    public class ProtocolXmlFile
    {
        public string ProtocolName = string.Empty;
        public List<Command> Commands = new List<Command>();

        public ProtocolXmlFile()
        {
        }
        public class Command
        {
            public string Id = string.Empty;

            public string GroupId = string.Empty;

            public string AnswerType = string.Empty;

            public string Name = string.Empty;

            public CommandParameters Get = new CommandParameters();

            public CommandParameters Set = new CommandParameters();

            public Command()
            {}
        
            /// <summary>
            /// Fields default to empty strings and false. A missing attribute therefore leaves an
            /// empty Request or Response, which lookups compare without null checks.
            /// </summary>
            public class CommandParameters
            {
                [XmlAttribute]
                public string Request = string.Empty;

                [XmlAttribute]
                public bool WaitForRes = false;

                [XmlAttribute]
                public string Response = string.Empty;

                public CommandParameters()
                {
                }
            }
        }
    }
}
