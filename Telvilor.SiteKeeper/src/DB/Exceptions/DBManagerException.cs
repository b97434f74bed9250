/*
 * Raised by DBManager when the database cannot be read or written.
 */
using System;

namespace Telvilor.SiteKeeper.DB.Exceptions
{
    public class DBManagerException : Exception
    {
        public DBManagerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
