/*
 * A status with its description, as one grid cell shows it (icon from Status, text from ToString).
 */
namespace Telvilor.SiteKeeper.RoomManagement
{
    public class StatusInfo
    {
        public StatusInfo(Status status, string description)
        {
            Status = status;
            Description = description;
        }

        public Status Status { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// The description, or the status name when there is none (for example "Unknown").
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Description) ? Status.ToString() : Description;
        }
    }
}
