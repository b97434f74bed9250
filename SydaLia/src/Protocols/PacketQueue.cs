/*
 * Fixed-capacity ring buffer of equal-size byte packets: AddPacket copies a packet into the next
 * slot, GetNextPacket copies the oldest pending slot out, and the gap between the received and
 * sent counters shows whether anything is pending.
 */
using System;

namespace SydaLia.Protocols
{
    public class PacketQueue
    {
        private byte[][] packetsQueue;
        private const int arraysize = 100000;

        public int getPacketSize()
        {
            return packetisze;
        }
        private int indexToInsert = 0;
        private int indexToRemove = 0;
        private int packetisze = 1000;

        private int numPacketsReceived = 0;
        private int numPacketsSent = 0;

        public PacketQueue(int width)
        {
            // All 100000 slots are allocated up front at 2·width+30 bytes each; width 640 gives
            // 1310-byte slots, about 131 MB in all.
            packetisze = width * 2 + 30;
            packetsQueue = new byte[arraysize][];
            for (int i = 0; i < packetsQueue.Length; i++)
                packetsQueue[i] = new byte[packetisze];
        }

        /// <summary>
        /// add packet to queue
        /// </summary>
        /// <param name="data"></param>
        public void AddPacket(byte[] data)
        {
            try
            {
                Array.Copy(data, packetsQueue[indexToInsert], data.Length);
                // Shorter packets are zero-padded to slot size; a longer one makes Array.Copy
                // throw, and the catch drops it with no index change.
                Array.Clear(packetsQueue[indexToInsert], data.Length, packetisze - data.Length);
                indexToInsert++;
                numPacketsReceived++;
                // Rebasing keeps the pending count: received 2147482647 and sent 2147482640 become
                // 7 and 0.
                if (numPacketsReceived >= 2147482647)
                {
                    numPacketsReceived -= numPacketsSent;
                    numPacketsSent = 0;
                }
                if (indexToInsert >= arraysize)
                    indexToInsert = 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// remove packet from queue
        /// </summary>
        /// <param name="newPacket"></param>
        public void GetNextPacket(ref byte[] newPacket)
        {
            if (numPacketsSent >= numPacketsReceived) //noting to send
                return;
            try
            {
                // A whole slot is copied, so newPacket needs at least getPacketSize() bytes;
                // otherwise the copy throws and the packet stays queued.
                Array.Copy(packetsQueue[indexToRemove], newPacket, packetisze);
                indexToRemove++;
                numPacketsSent++;
                if (indexToRemove >= arraysize)
                    indexToRemove = 0;
            }
            catch
            {
            }
        }
    }
}
