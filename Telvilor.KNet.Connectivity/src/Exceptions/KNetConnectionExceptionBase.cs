/*
 * Base exception for K-Net connection failures, holding a message and optionally the exception
 * that caused it; marked serializable.
 */
using System;

namespace Telvilor.KNet.Connectivity.Exceptions
{
	[Serializable()]
	public class KNetConnectionExceptionBase : ApplicationException  
	{
        public KNetConnectionExceptionBase(string errorMessage) : base(errorMessage)
		{
		}

        public KNetConnectionExceptionBase(string errorMessage, Exception innerEx) : base(errorMessage, innerEx)
        {
        }
	}
}
