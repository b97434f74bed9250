/*
 * Holds the protocol and display details of one device command, found by its id. Every text field
 * starts empty rather than null, so callers can test Length or compare it directly.
 */
using System;
using System.Xml.Serialization;

namespace SydaLia.Protocols
{
    public class DeviceDetail
    {
        public string GroupId = string.Empty;
        public string AnswerType = string.Empty;

        public string Id = string.Empty;
        public string Name = string.Empty;

        public string GetRequest = string.Empty;
        public string GetResponse = string.Empty;

        public string SetRequest = string.Empty;
        public string SetResponse = string.Empty;
        public string Value = string.Empty;

        public bool Editable = false;


        public DeviceDetail(string id)
        {
            Id = id;
        }

        /// <summary>
        /// Copies group, answer type, name and the get and set request and response texts, but only
        /// when the command's Id matches exactly and case-sensitively. A null or mismatched command
        /// leaves the object unchanged.
        /// </summary>
        public void DeviceDetailFromXmlCommand(SydaLia.Protocols.ProtocolXmlFile.Command command)
        {
            if (command == null) return;
            if (command.Id.Equals(this.Id))
            {
                this.GroupId = command.GroupId;
                this.AnswerType = command.AnswerType;
                this.Name = command.Name;

                this.GetRequest = command.Get.Request;
                this.GetResponse = command.Get.Response;

                this.SetRequest = command.Set.Request;
                this.SetResponse = command.Set.Response;

                // A non-empty set request marks the detail editable; nothing in this class sets it
                // back to false.
                if (SetRequest.Length > 0)
                    this.Editable = true;
            }
        }
    }
}
