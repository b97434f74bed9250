// Stand-in for the Windows Task Scheduler (not available): when a task runs, and a readable summary of it.
using System;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public abstract class Trigger : IDisposable
    {
        private readonly TaskTriggerType triggerType;

        protected Trigger(TaskTriggerType triggerType)
        {
            this.triggerType = triggerType;
            EndBoundary = DateTime.MaxValue;
        }

        /// <summary>
        /// Once makes an OnceTrigger here, while in the real library a one-time trigger is the Time
        /// kind and comes back as a TimeTrigger; the real method also makes kinds this stub lacks.
        /// </summary>
        public static Trigger CreateTrigger(TaskTriggerType triggerType)
        {
            switch (triggerType)
            {
                case TaskTriggerType.Once: return new OnceTrigger();
                case TaskTriggerType.Daily: return new DailyTrigger();
                case TaskTriggerType.Weekly: return new WeeklyTrigger();
                case TaskTriggerType.Monthly: return new MonthlyTrigger();
                case TaskTriggerType.MonthlyDOW: return new MonthlyDOWTrigger();
            }
            throw new ArgumentOutOfRangeException("triggerType");
        }

        public TaskTriggerType TriggerType { get { return triggerType; } }
        public DateTime StartBoundary { get; set; }
        public DateTime EndBoundary { get; set; }

        // A trigger here holds nothing that needs releasing.
        public void Dispose()
        {
        }

        // When it repeats, e.g. "every 2 days".
        protected abstract string Recurrence();

        /// <summary>
        /// This stub builds its own English summary from the fields; the real Trigger.ToString
        /// returns the library's localized description, so text compared against it may differ.
        /// </summary>
        public override string ToString()
        {
            string text = "At " + StartBoundary.ToString("HH:mm") + " " + Recurrence();
            if (triggerType != TaskTriggerType.Once)
                text += ", starting " + StartBoundary.ToString("yyyy-MM-dd");
            if (EndBoundary != DateTime.MaxValue)
                text += ", ending " + EndBoundary.ToString("yyyy-MM-dd");
            return text;
        }

        protected static string Months(MonthsOfTheYear months)
        {
            return months == MonthsOfTheYear.AllMonths ? "every month" : months.ToString();
        }
    }

    internal sealed class OnceTrigger : Trigger
    {
        public OnceTrigger() : base(TaskTriggerType.Once) { }

        protected override string Recurrence()
        {
            return "on " + StartBoundary.ToString("yyyy-MM-dd");
        }
    }

    public sealed class DailyTrigger : Trigger
    {
        public DailyTrigger() : base(TaskTriggerType.Daily)
        {
            DaysInterval = 1;
        }

        public short DaysInterval { get; set; }

        protected override string Recurrence()
        {
            return DaysInterval == 1 ? "every day" : "every " + DaysInterval + " days";
        }
    }

    public sealed class WeeklyTrigger : Trigger
    {
        public WeeklyTrigger() : base(TaskTriggerType.Weekly)
        {
            DaysOfWeek = DaysOfTheWeek.Sunday;
            WeeksInterval = 1;
        }

        public DaysOfTheWeek DaysOfWeek { get; set; }
        public short WeeksInterval { get; set; }

        protected override string Recurrence()
        {
            return "on " + DaysOfWeek + (WeeksInterval == 1 ? " every week" : " every " + WeeksInterval + " weeks");
        }
    }

    public sealed class MonthlyTrigger : Trigger
    {
        public MonthlyTrigger() : base(TaskTriggerType.Monthly)
        {
            MonthsOfYear = MonthsOfTheYear.AllMonths;
            DaysOfMonth = new int[] { 1 };
        }

        public MonthsOfTheYear MonthsOfYear { get; set; }
        public int[] DaysOfMonth { get; set; }

        protected override string Recurrence()
        {
            return "on day " + string.Join(", ", DaysOfMonth.Select(d => d.ToString()).ToArray()) + " of " + Months(MonthsOfYear);
        }
    }

    public sealed class MonthlyDOWTrigger : Trigger
    {
        public MonthlyDOWTrigger() : base(TaskTriggerType.MonthlyDOW)
        {
            MonthsOfYear = MonthsOfTheYear.AllMonths;
            WeeksOfMonth = WhichWeek.FirstWeek;
            DaysOfWeek = DaysOfTheWeek.Sunday;
        }

        public MonthsOfTheYear MonthsOfYear { get; set; }
        public WhichWeek WeeksOfMonth { get; set; }
        public DaysOfTheWeek DaysOfWeek { get; set; }

        protected override string Recurrence()
        {
            return "on " + DaysOfWeek + " in " + WeeksOfMonth + " of " + Months(MonthsOfYear);
        }
    }
}
