/*
 * The log query's filter: a date range (whole days), a severity (0 any, 1 normal, 2 high), IP
 * octets (an empty octet matches any), texts the event group and details must contain (empty
 * matches all), and the event types to show (an empty list shows none).
 */
using System;
using System.Collections.Generic;

namespace Telvilor.SiteKeeper.DB
{
    public class LogFilter
    {
        private List<string> ipOctets = new List<string>();

        public DateTime StartTime { get; set; } = DateTime.MinValue;

        public DateTime EndTime { get; set; } = DateTime.MaxValue;

        public int Severity { get; set; }

        public string EventGroup { get; set; } = string.Empty;

        public string Details { get; set; } = string.Empty;

        public List<string> EventType { get; set; } = new List<string>();

        /// <summary>
        /// The octets of the IP control; only the first four count.
        /// </summary>
        public void SetIP(List<string> octets)
        {
            ipOctets = new List<string>();
            for (int i = 0; i < 4; i++)
            {
                ipOctets.Add(octets != null && i < octets.Count && octets[i] != null ? octets[i].Trim() : string.Empty);
            }
        }

        /// <summary>
        /// The LIKE pattern of the IP octets ("127.0.%.%"), or null when every octet is empty.
        /// </summary>
        internal string GetIPPattern()
        {
            if (ipOctets.TrueForAll(string.IsNullOrEmpty))
            {
                return null;
            }
            return string.Join(".", ipOctets.ConvertAll(x => string.IsNullOrEmpty(x) ? "%" : x));
        }

        /// <summary>
        /// Copies this filter into target, creating it when null; the lists are copied, not shared.
        /// </summary>
        public void Copy(ref LogFilter target)
        {
            if (target == null)
            {
                target = new LogFilter();
            }
            target.StartTime = StartTime;
            target.EndTime = EndTime;
            target.Severity = Severity;
            target.EventGroup = EventGroup;
            target.Details = Details;
            target.EventType = new List<string>(EventType);
            target.ipOctets = new List<string>(ipOctets);
        }
    }
}
