/*
 * Checks DBManager's log query and the message status against the temporary database that
 * ModelSettings points the settings at. The filter test writes two records tagged with a fresh
 * GUID and narrows the query one field at a time, so records left by other tests cannot match. The
 * status test takes one IP from no records to unread, and then to read by setting ReadFlag
 * directly through SQLite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Data.Sqlite;
using Telvilor.SiteKeeper.DB;
using Xunit;

namespace Tests.SiteKeeperModel
{
    [Collection("SiteKeeper")]
    public class DBManagerTests
    {
        [Fact]
        public void LogQueryHonoursEachFilterField()
        {
            // The "N" format gives 32 hex digits with no dashes, unique for each run.
            string marker = Guid.NewGuid().ToString("N");
            DBManager db = ModelSettings.DB;
            // The two records differ in every field the filter can test: date and time, event
            // type, group, severity, name, IP and details.
            db.AddLog(new DateTime(2020, 1, 10, 8, 30, 0), DBManager.EVENT_CONNECTION_OK, "North", DBManager.SEVERITY_NORMAL, "Hall", "127.0.3.91", marker + " first");
            db.AddLog(new DateTime(2020, 1, 20, 17, 0, 5), DBManager.EVENT_CONNECTION_ERROR, "South", DBManager.SEVERITY_HIGH, "Lab", "127.0.3.92", marker + " second");

            // Names of the rooms the query returns; Details = marker keeps other tests' records out.
            Func<Action<LogFilter>, string> query = set =>
            {
                // Details set to the marker and every event type form the widest query; each
                // call's set then narrows one field.
                LogFilter filter = new LogFilter { Details = marker, EventType = DBManager.EventTypes };
                set(filter);
                return string.Join(",", db.GetLogRecords(filter).Select(r => r.Name));
            };

            // With no extra filter, both records come back, with Lab (20 Jan) listed before Hall
            // (10 Jan).
            Assert.Equal("Lab,Hall", query(f => { }));
            // A StartTime of 11 Jan drops Hall, and an EndTime of 19 Jan drops Lab. An EndTime of
            // 20 Jan still keeps Lab, logged at 17:00:05 that day, so the end date covers its
            // whole day.
            Assert.Equal("Lab", query(f => f.StartTime = new DateTime(2020, 1, 11)));
            Assert.Equal("Hall", query(f => f.EndTime = new DateTime(2020, 1, 19)));
            Assert.Equal("Lab,Hall", query(f => f.EndTime = new DateTime(2020, 1, 20)));
            // Severity 1 selects Hall's SEVERITY_NORMAL record, and 2 selects Lab's SEVERITY_HIGH
            // one.
            Assert.Equal("Hall", query(f => f.Severity = 1));
            Assert.Equal("Lab", query(f => f.Severity = 2));
            // A filter survives Copy into a new filter and on into an existing one, as LogFilterControl
            // applies filters by copying; each copy's type list is its own.
            Assert.Equal("Lab", query(f =>
            {
                LogFilter pending = new LogFilter { Details = marker, EventType = DBManager.EventTypes }, copy = null;
                pending.SetIP(new List<string> { "127", "0", "3", "92" });
                pending.Copy(ref copy);
                // Pending's list is cleared after the first Copy. The query still returns Lab only
                // if copy did not keep the same list instance, because an empty type list matches
                // nothing (see the last query).
                pending.EventType.Clear();
                copy.Copy(ref f);
            }));
            // Empty octets match anything; only the last octet, 91, is given, and only Hall has
            // it.
            Assert.Equal("Hall", query(f => f.SetIP(new List<string> { "", "", "", "91" })));
            // The lowercase "sou" is expected to select the South record.
            Assert.Equal("Lab", query(f => f.EventGroup = "sou"));
            // Details match from the start of the text, so the marker plus " sec" selects only
            // "second".
            Assert.Equal("Lab", query(f => f.Details = marker + " sec"));
            Assert.Equal("Hall", query(f => f.EventType = new List<string> { DBManager.EVENT_CONNECTION_OK }));
            Assert.Equal("", query(f => f.EventType.Clear()));

            // Date, Time and IP come back as formatted strings, and a new record starts with
            // ReadFlag 0.
            LogRecord hall = db.GetLogRecords(new LogFilter { Details = marker + " first", EventType = DBManager.EventTypes }).Single();
            Assert.Equal(new[] { "2020-01-10", "08:30:00", "127.0.3.91" }, new[] { hall.Date, hall.Time, hall.IP });
            Assert.Equal(0, hall.ReadFlag);
        }

        [Fact]
        public void MessageStatusFollowsReadFlags()
        {
            DBManager db = ModelSettings.DB;
            Assert.Equal(MessageStatus.NONE, db.GetMessageStatus("127.0.3.95"));
            db.AddLog(DateTime.Now, DBManager.EVENT_CONNECTION_ERROR, "", DBManager.SEVERITY_HIGH, "Room", "127.0.3.95", "");
            // One record with ReadFlag still 0 makes the IP HAS_UNREAD.
            Assert.Equal(MessageStatus.HAS_UNREAD, db.GetMessageStatus("127.0.3.95"));

            using (SqliteConnection sqlite = new SqliteConnection(ModelSettings.ConnectionString))
            {
                sqlite.Open();
                // The flag is changed in SQL, bypassing DBManager, which shows that the status
                // follows the stored ReadFlag.
                using (SqliteCommand command = new SqliteCommand("UPDATE Log SET ReadFlag = 1 WHERE IP = '127.0.3.95'", sqlite))
                {
                    command.ExecuteNonQuery();
                }
            }
            Assert.Equal(MessageStatus.HAS_READ, db.GetMessageStatus("127.0.3.95"));
        }
    }
}
