/*
 * Base for connections that reach their device through an IP endpoint.
 */
using System.Net;

namespace SydaLia.Connections
{
    public abstract class ConnectionTCP : Connection
    {
        public IPEndPoint iep;
    }
}
