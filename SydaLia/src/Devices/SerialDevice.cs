/*
 * Lists Plug and Play entities through a WMI query on Windows and turns their display names into
 * serial port names. GetSerialDevices collects the properties of every entity, and the two string
 * methods take a port such as "COM3" from each name that contains "(COM". Any failure during the
 * query is swallowed, so callers get an empty or partial list instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Management;

namespace SydaLia.Devices
{
    public class SerialDevice
    {
        /// <summary>
        /// The properties start as empty strings and are only replaced by non-null WMI values, so
        /// the filters below can call ToUpper without null checks.
        /// </summary>
        private string Name = string.Empty;
        private string DeviceID = string.Empty;
        private string Manufacturer = string.Empty;
        private string Status = string.Empty;
        private string Service = string.Empty;

        public static List<SerialDevice> GetSerialDevices()
        {
            List<SerialDevice> serList = new List<SerialDevice>();
            // If the query or any item read fails, the catch returns the list gathered up to that
            // point.
            try
            {
                string query = "Select * From Win32_PnPEntity";
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                using (ManagementObjectCollection items = searcher.Get())
                foreach (ManagementObject item in items)
                using (item)
                {
                    SerialDevice ser = new SerialDevice();
                    //each property of the device is here
                    if (item.GetPropertyValue("Name") != null)
                        ser.Name = item.GetPropertyValue("Name").ToString();
                    if (item.GetPropertyValue("DeviceID") != null)
                        ser.DeviceID = item.GetPropertyValue("DeviceID").ToString();
                    if (item.GetPropertyValue("Manufacturer") != null)
                        ser.Manufacturer = item.GetPropertyValue("Manufacturer").ToString();
                    if (item.GetPropertyValue("Service") != null)
                        ser.Service = item.GetPropertyValue("Service").ToString();
                    if (item.GetPropertyValue("Status") != null)
                        ser.Status = item.GetPropertyValue("Status").ToString();

                    serList.Add(ser);
                }
            }
            catch { }

            return serList;
        }

        /// <summary>
        /// Keeps only devices whose manufacturer text contains the fixed string below, compared in
        /// upper case, and then extracts the port name.
        /// </summary>
        public static List<string> GetTelvilorSerialDevices()
        {
            List<string> strList = new List<string>();

            List<SerialDevice> serList = GetSerialDevices();
            foreach (SerialDevice device in serList)
            {
                if ((device.Manufacturer.ToUpper()).Contains("TELVILOR ELECTRONICS"))
                {
                    int indexOfParenthesis = device.Name.ToUpper().IndexOf("(COM");
                    if (indexOfParenthesis >= 0 && indexOfParenthesis < device.Name.Length)
                    {
                        // The port name starts after the parenthesis and drops the last character
                        // of the name, so it assumes the name ends with ")". Example: "USB Serial
                        // Port (COM3)" has "(COM" at 16 and length 22, so Substring(17, 4) gives
                        // "COM3", always in upper case.
                        strList.Add(device.Name.ToUpper().Substring(indexOfParenthesis + 1, device.Name.Length - indexOfParenthesis - 2));
                    }
                }
            }

            return strList;
        }

        /// <summary>
        /// Same extraction as above, but without the manufacturer filter.
        /// </summary>
        public static List<string> GetGeneralSerialDevices()
        {
            List<string> strList = new List<string>();

            List<SerialDevice> serList = GetSerialDevices();
            foreach (SerialDevice device in serList)
            {
                int indexOfParenthesis = device.Name.ToUpper().IndexOf("(COM");
                if (indexOfParenthesis >= 0 && indexOfParenthesis < device.Name.Length)
                {
                    strList.Add(device.Name.ToUpper().Substring(indexOfParenthesis + 1, device.Name.Length - indexOfParenthesis - 2));
                }
            }

            return strList;
        }
    }
}
