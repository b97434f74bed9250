/*
 * DBManager.Instance: the SQLite database that Properties.Settings.Default.DBConnectionString names
 * (read at each call), through Mono.Data.Sqlite; its tables are created on first use. One call at
 * a time; every public member throws DBManagerException when the database fails.
 * Public members:
 *   EVENT_CONNECTION_OK, EVENT_CONNECTION_ERROR  the event types the program writes (Manager.PollRoom)
 *   EventTypes                                   both of them, for LogFilterControl.InitControls
 *   SEVERITY_NORMAL ("Normal"), SEVERITY_HIGH ("High")   the severities, as LogFilterControl names them
 *   AddLog(time, eventType, eventGroup, severity, name, ip, details)   writes one log record
 *   GetLogRecords(LogFilter)                     the records the filter lets through, newest first
 *   GetMessageStatus(ip)                         HAS_UNREAD, HAS_READ or NONE from that IP's records
 *   GetDevicePassword(ip)                        the stored device password, "" when none
 *   SetDevicePassword(ip, password)              stores it where GetDevicePassword reads it
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;
using Telvilor.SiteKeeper.DB.Exceptions;

namespace Telvilor.SiteKeeper.DB
{
    /// <summary>
    /// Every public member passes its work to Run as a delegate, and Run supplies the connection,
    /// the tables, the lock and the exception wrapping.
    /// </summary>
    public class DBManager
    {
        /// <summary>
        /// A poll found the room's device answering.
        /// </summary>
        public const string EVENT_CONNECTION_OK = "Connection OK";

        /// <summary>
        /// A poll found the room's device not answering.
        /// </summary>
        public const string EVENT_CONNECTION_ERROR = "Connection error";

        /// <summary>
        /// Stored as text in the Severity column, and GetLogRecords matches it exactly for filter
        /// severity 1, so changing the value leaves earlier rows unmatched by that filter.
        /// </summary>
        public const string SEVERITY_NORMAL = "Normal";

        /// <summary>
        /// Matched for filter severity 2, and the value Poll writes for connection errors.
        /// </summary>
        public const string SEVERITY_HIGH = "High";

        /// <summary>
        /// Both statements run as one command before every operation, and IF NOT EXISTS makes
        /// repeating them harmless. ReadFlag defaults to 0, so each new log row starts unread. IP
        /// is DevicePassword's key, so an address has at most one password, which
        /// SetDevicePassword's INSERT OR REPLACE relies on.
        /// </summary>
        private const string CREATE_TABLES =
            "CREATE TABLE IF NOT EXISTS Log (ID INTEGER PRIMARY KEY AUTOINCREMENT, EventType TEXT, EventGroup TEXT, Severity TEXT, " +
            "Name TEXT, Date TEXT, Time TEXT, IP TEXT, Details TEXT, ReadFlag INTEGER NOT NULL DEFAULT 0);" +
            "CREATE TABLE IF NOT EXISTS DevicePassword (IP TEXT PRIMARY KEY, Password TEXT);";

        /// <summary>
        /// Created when the class is initialised, and the private constructor makes this the only
        /// instance.
        /// </summary>
        private static readonly DBManager instance = new DBManager();
        /// <summary>
        /// Lock for Run, so work from the window thread and from poll worker threads runs one call
        /// at a time.
        /// </summary>
        private readonly object sync = new object();

        private DBManager()
        {
        }

        public static DBManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The event types the program writes to the log.
        /// </summary>
        public static List<string> EventTypes
        {
            // A new list on each read, so a caller that changes it affects no other caller.
            get { return new List<string> { EVENT_CONNECTION_OK, EVENT_CONNECTION_ERROR }; }
        }

        /// <summary>
        /// ReadFlag is left at its default, so the record starts unread and makes GetMessageStatus
        /// report HAS_UNREAD for that IP.
        /// </summary>
        public void AddLog(DateTime time, string eventType, string eventGroup, string severity, string name, string ip, string details)
        {
            Run(command =>
            {
                command.CommandText = "INSERT INTO Log (EventType, EventGroup, Severity, Name, Date, Time, IP, Details) " +
                    "VALUES (@type, @group, @severity, @name, @date, @time, @ip, @details)";
                command.Parameters.AddWithValue("@type", eventType);
                // Null group and details are stored as empty text, so GetLogRecords' LIKE '%...%'
                // clauses still match them when the filter text is empty.
                command.Parameters.AddWithValue("@group", eventGroup ?? string.Empty);
                command.Parameters.AddWithValue("@severity", severity);
                command.Parameters.AddWithValue("@name", name ?? string.Empty);
                // Date and Time come from the same value but go into separate columns. The
                // zero-padded yyyy-MM-dd text sorts like the date itself, which the range
                // comparison in GetLogRecords needs.
                command.Parameters.AddWithValue("@date", time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                command.Parameters.AddWithValue("@time", time.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
                command.Parameters.AddWithValue("@ip", ip);
                command.Parameters.AddWithValue("@details", details ?? string.Empty);
                // The affected-row count only satisfies Run's Func, and AddLog discards it.
                return command.ExecuteNonQuery();
            });
        }

        public List<LogRecord> GetLogRecords(LogFilter filter)
        {
            return Run(command =>
            {
                // Dates compare as text on whole days. The filter's times of day are dropped when
                // it is formatted, so both ends are inclusive days.
                string sql = "SELECT ID, ReadFlag, EventType, Severity, Name, Date, Time, IP, Details FROM Log " +
                    "WHERE Date >= @start AND Date <= @end AND EventGroup LIKE @group AND Details LIKE @details";
                command.Parameters.AddWithValue("@start", filter.StartTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                command.Parameters.AddWithValue("@end", filter.EndTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                // Wrapping the text in % makes these substring matches. An empty filter text
                // becomes '%%', which matches every non-null value.
                command.Parameters.AddWithValue("@group", "%" + filter.EventGroup + "%");
                command.Parameters.AddWithValue("@details", "%" + filter.Details + "%");
                // Severity 0, or any other value, adds no clause and lets every severity through.
                if (filter.Severity == 1 || filter.Severity == 2)
                {
                    sql += " AND Severity = @severity";
                    command.Parameters.AddWithValue("@severity", filter.Severity == 1 ? SEVERITY_NORMAL : SEVERITY_HIGH);
                }
                string ipPattern = filter.GetIPPattern();
                // Null means no octet was typed, so no IP clause is added.
                if (ipPattern != null)
                {
                    sql += " AND IP LIKE @ip";
                    command.Parameters.AddWithValue("@ip", ipPattern);
                }
                List<string> types = new List<string>();
                // One numbered parameter per type: two types give EventType IN (@type0, @type1).
                for (int i = 0; i < filter.EventType.Count; i++)
                {
                    types.Add("@type" + i);
                    command.Parameters.AddWithValue("@type" + i, filter.EventType[i]);
                }
                // An empty type list yields IN (), which SQLite accepts and which matches no row,
                // so the result is empty. IDs rise with each insert, so ID DESC lists the newest
                // records first.
                command.CommandText = sql + " AND EventType IN (" + string.Join(", ", types) + ") ORDER BY ID DESC";

                // The rows are copied into this list while the connection is still open, because
                // Run closes it as soon as this delegate returns.
                List<LogRecord> records = new List<LogRecord>();
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Reader indexes follow the SELECT column order, so reordering the SELECT
                        // means changing them too.
                        records.Add(new LogRecord
                        {
                            LogID = Convert.ToInt32(reader[0]),
                            ReadFlag = Convert.ToInt32(reader[1]),
                            EventType = Convert.ToString(reader[2]),
                            Severity = Convert.ToString(reader[3]),
                            Name = Convert.ToString(reader[4]),
                            Date = Convert.ToString(reader[5]),
                            Time = Convert.ToString(reader[6]),
                            IP = Convert.ToString(reader[7]),
                            Details = Convert.ToString(reader[8])
                        });
                    }
                }
                return records;
            });
        }

        public MessageStatus GetMessageStatus(string ip)
        {
            return Run(command =>
            {
                // MIN gives 0 if any of the IP's rows is unread. Flags 1, 0, 1 give 0 and
                // HAS_UNREAD; flags 1, 1 give 1 and HAS_READ.
                command.CommandText = "SELECT MIN(ReadFlag) FROM Log WHERE IP = @ip";
                command.Parameters.AddWithValue("@ip", ip);
                object lowest = command.ExecuteScalar();
                // With no rows for the IP, the aggregate still returns one row, holding NULL,
                // which arrives as DBNull.
                if (lowest == null || lowest is DBNull)
                {
                    return MessageStatus.NONE;
                }
                return Convert.ToInt32(lowest) == 0 ? MessageStatus.HAS_UNREAD : MessageStatus.HAS_READ;
            });
        }

        public string GetDevicePassword(string ip)
        {
            return Run(command =>
            {
                command.CommandText = "SELECT Password FROM DevicePassword WHERE IP = @ip";
                command.Parameters.AddWithValue("@ip", ip);
                object password = command.ExecuteScalar();
                // No row gives null and a NULL password gives DBNull. Both become an empty string,
                // the same result as a stored empty password.
                return password == null || password is DBNull ? string.Empty : Convert.ToString(password);
            });
        }

        public void SetDevicePassword(string ip, string password)
        {
            Run(command =>
            {
                // IP is the table's primary key, so a second call for the same IP replaces the row
                // rather than adding one.
                command.CommandText = "INSERT OR REPLACE INTO DevicePassword (IP, Password) VALUES (@ip, @password)";
                command.Parameters.AddWithValue("@ip", ip);
                // Null is stored as empty text, which GetDevicePassword returns just as it does
                // for a missing row.
                command.Parameters.AddWithValue("@password", password ?? string.Empty);
                return command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Opens the database, creates the tables it lacks and runs work with a fresh command.
        /// </summary>
        private T Run<T>(Func<SqliteCommand, T> work)
        {
            lock (sync)
            {
                try
                {
                    // The connection string is read on every call, so a changed setting takes
                    // effect on the next operation. Each call opens and closes its own connection.
                    using (SqliteConnection connection = new SqliteConnection(Properties.Settings.Default.DBConnectionString))
                    {
                        connection.Open();
                        using (SqliteCommand create = connection.CreateCommand())
                        {
                            create.CommandText = CREATE_TABLES;
                            // This runs on every call, so the first call against a new database
                            // creates both tables before work runs.
                            create.ExecuteNonQuery();
                        }
                        using (SqliteCommand command = connection.CreateCommand())
                        {
                            // The command is disposed and the connection closed once work returns.
                            // Anything work returns must not still need them, which is why
                            // GetLogRecords finishes reading before it returns.
                            return work(command);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, whether from opening, table creation or work, leaves as
                    // DBManagerException with the same message and the original as its inner
                    // exception. The lock is released as the exception leaves.
                    throw new DBManagerException(ex.Message, ex);
                }
            }
        }
    }
}
