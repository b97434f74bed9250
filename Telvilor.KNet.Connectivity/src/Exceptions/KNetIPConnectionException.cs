/*
 * Exception for IP-connection failures; it derives from the connection base exception, so catching
 * the base type also catches it.
 */
using System;

namespace Telvilor.KNet.Connectivity.Exceptions
{
    [Serializable()]
    public class KNetIPConnectionException : KNetConnectionExceptionBase 
	{
        public KNetIPConnectionException(string errorMessage) : base(errorMessage)
        {
        }
        
        public KNetIPConnectionException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx)
        {
        }
    }
}
