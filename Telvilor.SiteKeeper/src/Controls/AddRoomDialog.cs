/*
 * Asks for a room (IP, name, comment) or, with the range box checked, for a range of rooms from a
 * start IP to an end that differs in the last two octets; the rooms are then named by the name
 * plus a running number from RoomStartIndex. OK closes only for valid addresses that are not in
 * the configuration already (in edit mode the room's own IP is allowed); otherwise the reason is
 * shown in the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Telvilor.SiteKeeper.Controls
{
    public partial class AddRoomDialog : Form
    {
        private readonly List<string> existingIPs;
        private bool editMode;
        private string ownIP;

        public AddRoomDialog(List<string> existingIPs, bool editMode)
        {
            InitializeComponent();
            this.existingIPs = existingIPs ?? new List<string>();
            EditMode = editMode;
            RangeMode = false;
        }

        #region Properties
        public string IP
        {
            get { return ipControl.IP; }
            set
            {
                ipControl.IP = value;
                ownIP = value;
            }
        }

        public string RoomName
        {
            get { return tbxName.Text.Trim(); }
            set { tbxName.Text = value; }
        }

        public string Comment
        {
            get { return tbxComment.Text.Trim(); }
            set { tbxComment.Text = value; }
        }

        public bool RangeMode
        {
            get { return cbxRange.Checked; }
            set { cbxRange.Checked = value; ApplyRangeMode(); }
        }

        /// <summary>
        /// The range's addresses from start to end (the single IP outside RangeMode).
        /// </summary>
        public List<string> IPs
        {
            get
            {
                List<string> ips = new List<string>();
                if (!RangeMode)
                {
                    ips.Add(IP);
                    return ips;
                }
                List<string> octets = ipControl.IPOctets;
                string end = string.Join(".", octets[0], octets[1], octets[4], octets[5]);
                if (!Regex.IsMatch(IP, Constants.REGEX_IP) || !Regex.IsMatch(end, Constants.REGEX_IP))
                    return ips;
                for (long n = ToNumber(IP); n <= ToNumber(end); n++)
                {
                    ips.Add(string.Join(".", n >> 24, (n >> 16) & 255, (n >> 8) & 255, n & 255));
                }
                return ips;
            }
        }

        public int RoomStartIndex
        {
            get { return (int)nudStartIndex.Value; }
        }

        public bool IsRangeCheckBoxVisible
        {
            get { return cbxRange.Visible; }
            set { cbxRange.Visible = value; }
        }

        public bool EditMode
        {
            get { return editMode; }
            set
            {
                editMode = value;
                Text = editMode ? "Edit room info" : "Add new room";
            }
        }
        #endregion

        #region Functions
        private static long ToNumber(string ip)
        {
            return ip.Split('.').Aggregate(0L, (n, octet) => (n << 8) | long.Parse(octet));
        }

        private void ApplyRangeMode()
        {
            ipControl.RangeMode = cbxRange.Checked;
            lblStartIndex.Visible = nudStartIndex.Visible = cbxRange.Checked;
        }

        /// <summary>
        /// Gives the reason the entry cannot be taken, or null when it can.
        /// </summary>
        private string CheckEntry()
        {
            List<string> ips = IPs;
            if (!Regex.IsMatch(IP, Constants.REGEX_IP) || ips.Count == 0)
                return Constants.MESS_INVALID_IP;
            if (ips.Any(ip => existingIPs.Contains(ip) && !(editMode && ip == ownIP)))
                return Constants.MESS_ALREADY_EXIST_ROOM;
            return null;
        }
        #endregion

        #region Events
        private void cbxRange_CheckedChanged(object sender, EventArgs e)
        {
            ApplyRangeMode();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string error = CheckEntry();
            lblError.Text = error ?? string.Empty;
            if (error == null)
                DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
