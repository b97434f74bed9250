/*
 * Loads a protocol's command table, either copied from a ProtocolXmlFile already built or
 * deserialized from an embedded XML resource chosen by protocol name. It then answers lookups over
 * that table: by id, by group, by response text, and for the request or response text of a get or
 * set. Each lookup is a linear scan in list order with exact, case-sensitive comparison, so the
 * first matching entry wins when ids or responses repeat. Protocol holds one instance, and
 * Protocol3000 builds outgoing commands and classifies incoming replies through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace SydaLia.Protocols
{
    public class ProtocolXmlParser
    {
        public string ProtocolName = string.Empty;
        public List<ProtocolXmlFile.Command> Commands = new List<ProtocolXmlFile.Command>();

        public ProtocolXmlParser(ProtocolXmlFile xml)
        {
            ProtocolName = xml.ProtocolName;
            // Adds the same Command objects to this parser's own list, so later edits to a command
            // are seen by both.
            Commands.AddRange(xml.Commands);
        }

        public ProtocolXmlParser(ProtocolName fileName)
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(ProtocolXmlFile));
                StringReader reader;
                switch (fileName)
                {
                    case SydaLia.Protocols.ProtocolName.P3000:
                        reader = new StringReader (SydaLia.Properties.Resources.P3000);
                        break;
                    case SydaLia.Protocols.ProtocolName.P3K:
                        reader = new StringReader (SydaLia.Properties.Resources.P3K);
                        break;
                    case SydaLia.Protocols.ProtocolName.PLumens:
                        reader = new StringReader (SydaLia.Properties.Resources.PLumen);
                        break;
                    case SydaLia.Protocols.ProtocolName.PLumensVP460:
                        reader = new StringReader (SydaLia.Properties.Resources.PLumens_VP460);
                        break;
                    case SydaLia.Protocols.ProtocolName.PLumens747:
                        reader = new StringReader (SydaLia.Properties.Resources.PLumens_747);
                        break;
                    case SydaLia.Protocols.ProtocolName.PLumens728:
                        reader = new StringReader (SydaLia.Properties.Resources.PLumens_728);
                        break;
                    case SydaLia.Protocols.ProtocolName.MV5:
                        reader = new StringReader (SydaLia.Properties.Resources.MV5);
                        break;
                    // Any protocol name not listed above falls back to the P3K resource.
                    default:
                        reader = new StringReader (SydaLia.Properties.Resources.P3K);
                        break;
                }

                ProtocolXmlFile xml = (ProtocolXmlFile)xs.Deserialize(reader);

                ProtocolName = xml.ProtocolName;
                Commands.AddRange(xml.Commands);
            }
            catch (Exception exc)
            {
                // On any failure the message goes to the console, and the parser keeps an empty
                // name and command list. Every later lookup then returns null, an empty list or an
                // empty string instead of throwing.
                System.Console.WriteLine(exc.Message);
            }
        }
        /// <summary>
        /// Returns the first command whose Id equals id exactly, or null when none does.
        /// </summary>
        public ProtocolXmlFile.Command GetCommandByID(string id)
        {
            foreach (ProtocolXmlFile.Command cmd in Commands)
            {
                if (cmd.Id.Equals(id))
                {
                    return cmd;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects distinct, non-empty group ids in first-seen order. For example, commands in
        /// groups A, B and A plus one with no group give [A, B].
        /// </summary>
        public List<string> GetGroupIds()
        {
            List<string> groups = new List<string>();
            foreach (ProtocolXmlFile.Command cmd in Commands)
            {
                if (cmd.GroupId.Length > 0 && !groups.Contains(cmd.GroupId))
                {
                    groups.Add(cmd.GroupId);
                }
            }
            return groups;
        }

        /// <summary>
        /// Picks one of four texts from the first command whose Id matches: the get or set block,
        /// then its request or response. An unknown name returns an empty string, which
        /// Protocol3000 wraps as '#\r' for a request.
        /// </summary>
        public string GetCommand(string commandName, bool isGet, bool isRequest)
        {
            foreach (ProtocolXmlFile.Command cmd in Commands)
            {
                if (cmd.Id.Equals(commandName))
                {
                    if (isGet)
                    {
                        if (isRequest)
                            return cmd.Get.Request;
                        else
                            return cmd.Get.Response;
                    }
                    else
                    {
                        if (isRequest)
                            return cmd.Set.Request;
                        else
                            return cmd.Set.Response;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the ids of every command whose GroupId equals groupId. Passing an empty string
        /// returns the commands that have no group.
        /// </summary>
        public List<string> FindCommandsByGroupId(string groupId)
        {
            List<string> cmds = new List<string>();

            foreach (ProtocolXmlFile.Command cmd in Commands)
            {
                if (cmd.GroupId.Equals(groupId))
                {
                    cmds.Add(cmd.Id);
                }
            }
            return cmds;
        }

        /// <summary>
        /// Maps a reply keyword back to a command id. For each command the get response is checked
        /// before the set response, so isGet is true when both match the same entry. When nothing
        /// matches, isGet keeps its incoming value and an empty string is returned. An empty
        /// response matches the first command with an empty get or set response.
        /// </summary>
        public string FindCommandByResponse(string response, ref bool isGet)
        {
            foreach (ProtocolXmlFile.Command cmd in Commands)
            {
                if (cmd.Get.Response.Equals(response))
                {
                    isGet = true;
                    return cmd.Id;
                }
                else if (cmd.Set.Response.Equals(response))
                {
                    isGet = false;
                    return cmd.Id;
                }
            }
            return string.Empty;
        }
    }
}
