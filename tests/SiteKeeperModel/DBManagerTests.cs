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
            string marker = Guid.NewGuid().ToString("N");
            DBManager db = ModelSettings.DB;
            db.AddLog(new DateTime(2020, 1, 10, 8, 30, 0), DBManager.EVENT_CONNECTION_OK, "North", DBManager.SEVERITY_NORMAL, "Hall", "127.0.3.91", marker + " first");
            db.AddLog(new DateTime(2020, 1, 20, 17, 0, 5), DBManager.EVENT_CONNECTION_ERROR, "South", DBManager.SEVERITY_HIGH, "Lab", "127.0.3.92", marker + " second");

            // Names of the rooms the query returns; Details = marker keeps other tests' records out.
            Func<Action<LogFilter>, string> query = set =>
            {
                LogFilter filter = new LogFilter { Details = marker, EventType = DBManager.EventTypes };
                set(filter);
                return string.Join(",", db.GetLogRecords(filter).Select(r => r.Name));
            };

            Assert.Equal("Lab,Hall", query(f => { }));
            Assert.Equal("Lab", query(f => f.StartTime = new DateTime(2020, 1, 11)));
            Assert.Equal("Hall", query(f => f.EndTime = new DateTime(2020, 1, 19)));
            Assert.Equal("Lab,Hall", query(f => f.EndTime = new DateTime(2020, 1, 20)));
            Assert.Equal("Hall", query(f => f.Severity = 1));
            Assert.Equal("Lab", query(f => f.Severity = 2));
            // The IP set on a filter survives Copy, as LogFilterControl applies filters by copying.
            Assert.Equal("Lab", query(f =>
            {
                LogFilter pending = new LogFilter { Details = marker, EventType = DBManager.EventTypes };
                pending.SetIP(new List<string> { "127", "0", "3", "92" });
                pending.Copy(ref f);
            }));
            Assert.Equal("Hall", query(f => f.SetIP(new List<string> { "", "", "", "91" })));
            Assert.Equal("Lab", query(f => f.EventGroup = "sou"));
            Assert.Equal("Lab", query(f => f.Details = marker + " sec"));
            Assert.Equal("Hall", query(f => f.EventType = new List<string> { DBManager.EVENT_CONNECTION_OK }));
            Assert.Equal("", query(f => f.EventType.Clear()));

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
            Assert.Equal(MessageStatus.HAS_UNREAD, db.GetMessageStatus("127.0.3.95"));

            using (SqliteConnection sqlite = new SqliteConnection(ModelSettings.ConnectionString))
            {
                sqlite.Open();
                using (SqliteCommand command = new SqliteCommand("UPDATE Log SET ReadFlag = 1 WHERE IP = '127.0.3.95'", sqlite))
                {
                    command.ExecuteNonQuery();
                }
            }
            Assert.Equal(MessageStatus.HAS_READ, db.GetMessageStatus("127.0.3.95"));
        }

        [Fact]
        public void CopyCreatesTargetAndCopiesTheTypeList()
        {
            LogFilter source = new LogFilter { Severity = 2, EventGroup = "North", Details = "x", StartTime = new DateTime(2020, 1, 1), EndTime = new DateTime(2020, 2, 1) };
            source.EventType.Add(DBManager.EVENT_CONNECTION_OK);
            LogFilter target = null;
            source.Copy(ref target);

            Assert.NotNull(target);
            Assert.Equal(new object[] { 2, "North", "x", new DateTime(2020, 1, 1), new DateTime(2020, 2, 1) },
                new object[] { target.Severity, target.EventGroup, target.Details, target.StartTime, target.EndTime });
            Assert.NotSame(source.EventType, target.EventType);
            target.EventType.Clear();
            Assert.Equal(new[] { DBManager.EVENT_CONNECTION_OK }, source.EventType);

            LogFilter existing = target;
            source.Copy(ref target);
            Assert.Same(existing, target);
            Assert.Equal(new[] { DBManager.EVENT_CONNECTION_OK }, target.EventType);
        }
    }
}
