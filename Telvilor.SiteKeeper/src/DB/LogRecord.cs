/*
 * One row of the database's event log as the log grids show it.
 */
namespace Telvilor.SiteKeeper.DB
{
    public class LogRecord
    {
        public int LogID { get; set; }

        /// <summary>
        /// 0 while the record is unread.
        /// </summary>
        public int ReadFlag { get; set; }

        public string EventType { get; set; }

        /// <summary>
        /// DBManager.SEVERITY_NORMAL or DBManager.SEVERITY_HIGH.
        /// </summary>
        public string Severity { get; set; }

        /// <summary>
        /// The room's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// yyyy-MM-dd
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// HH:mm:ss
        /// </summary>
        public string Time { get; set; }

        public string IP { get; set; }

        public string Details { get; set; }
    }
}
