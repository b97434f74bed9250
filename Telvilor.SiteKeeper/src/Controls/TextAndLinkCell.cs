/*
 * Text cell that paints an edit link right-aligned over its normal text and raises LinkClickEvent
 * with the row index when a click lands on that link. Paint records the link rectangle and the
 * cell bounds in fields, and OnMouseClick converts the click back into grid coordinates to test it
 * against them.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D; 

namespace Telvilor.SiteKeeper.Controls
{
    public class TextAndLinkCell : DataGridViewTextBoxCell
    {
        public delegate void LinkClickDelegate(int rowIndex);
        public event LinkClickDelegate LinkClickEvent;
        const string EDIT_LINK = "Edit >>";
        private TextAndLinkColumn OwningTextAndLinkColumn
        {
            get
            {
                return this.OwningColumn as TextAndLinkColumn;
            }
        }
        
        public override object Clone()
        {
            TextAndLinkCell cell = base.Clone() as TextAndLinkCell;
            cell.LinkClickEvent = LinkClickEvent;
            return cell;
        }
  
        /// <summary>
        /// Link area in grid coordinates and the cell bounds from the last Paint; OnMouseClick
        /// relies on both.
        /// </summary>
        RectangleF rect;
        Rectangle rectCellBounds;
        protected override void Paint(Graphics graphics, Rectangle clipBounds,
        Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
        object value, object formattedValue, string errorText,
        DataGridViewCellStyle cellStyle,
        DataGridViewAdvancedBorderStyle advancedBorderStyle,
        DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,  value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);
            // The container and the clip keep the link inside this cell and restore the graphics
            // state afterwards.
            GraphicsContainer container = graphics.BeginContainer();
            graphics.SetClip(cellBounds);
            Font font = new Font("Microsoft Sans Serif", 9, FontStyle.Regular);
            SizeF size = graphics.MeasureString(EDIT_LINK, font);
            rect = new RectangleF();
            // For example, with cellBounds X=100, Y=40, width 200, height 22 and a measured size
            // of 45 by 15, the link starts at X=100+200-45-3=252 and Y=40+(22-15)/2=43.5.
            rect.Location = new PointF(cellBounds.Right - size.Width - 3,
                     cellBounds.Location.Y + (cellBounds.Height - size.Height) / 2);
            rect.Size = size;
            // Dark blue text on unselected cells, white on selected ones.
            if ((cellState & DataGridViewElementStates.Selected) != DataGridViewElementStates.Selected)
                using (Brush brush = new SolidBrush(Color.FromArgb(0, 51, 104)))
                    graphics.DrawString(EDIT_LINK, font, brush, rect);
            else
                graphics.DrawString(EDIT_LINK, font, Brushes.White, rect);
            font.Dispose();
            rectCellBounds = cellBounds;
            graphics.EndContainer(container);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // The event gives X and Y relative to the cell; for a click at (160, 8) in a cell at
            // (100, 40), p is (260, 48), which falls inside the link from the example above.
            Point p = new Point(e.X + rectCellBounds.Location.X,
                e.Y + rectCellBounds.Location.Y);
            if (rect.Contains(p))
            {
                if (LinkClickEvent != null)
                    LinkClickEvent(e.RowIndex);
            }
            else
            {
                // Clicks outside the link keep the default cell behaviour.
                base.OnMouseClick(e);
            }
        }
    }
}
