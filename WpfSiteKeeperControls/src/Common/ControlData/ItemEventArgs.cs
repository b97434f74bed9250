/*
 * Event data that carries a single item identifier as a string.
 */
using System;

namespace WpfSiteKeeperControls.Common.ControlData
{
    public class ItemEventArgs : EventArgs
    {
        public string Id { get; set; }

        public ItemEventArgs()
        {
        }
    }
}
