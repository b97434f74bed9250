/*
 * Supplies a grid column whose cells draw a room's status icon through the base text-and-image
 * rendering. The column installs RoomStatusCell as its template, and each cell picks its image
 * from its StatusInfo value at every paint.
 */
using System.Windows.Forms;
using System.Drawing;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.Properties;


namespace Telvilor.SiteKeeper.Controls
{
    /* Defines a column of RoomStatusCell cells. */
    public class RoomStatusColumn : TextAndImageColumn
    {
        public RoomStatusColumn()
            : base()
        {
            // New cells in this column are created from this template, so they are RoomStatusCell
            // instances.
            CellTemplate = new RoomStatusCell();
        }

        public override object Clone()
        {
            return base.Clone() as RoomStatusColumn;
        }
    }

    public class RoomStatusCell : TextAndImageCell
    {
        public override object Clone()
        {
            return base.Clone() as RoomStatusCell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            try
            {
                // The image is recomputed on every paint, just before the base draw, so it always
                // follows the current value.
                Image = GetRoomStatusImage((StatusInfo)value);
            }
            catch
            {
                // Any failure, such as a value that is not a StatusInfo, leaves the cell drawn
                // without an icon.
                Image = null;
            }
            
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
        }

        private Image GetRoomStatusImage(StatusInfo value)
        {
            Image img = null;
            switch (value.Status)
            {
                case Status.ERROR:
                    img = Resources.ico_error;
                    break;
                case Status.OK:
                    img = Resources.okay;
                    break;
                case Status.IDLE:
                    img = Resources.ico_idle;
                    break;
                case Status.WARNING:
                    img = Resources.warning;
                    break;
                default:
                    // Any status not listed above falls back to the error resource, which is
                    // separate from the ico_error used for ERROR.
                    img = Resources.error;
                    break;
            }
            return img;
        }
    }
}
