/*
 * Draws a small image at the left edge of each grid cell, with the cell's text after it. The
 * column holds one image for all its cells and sets a left padding so the text starts after that
 * image. Each cell may carry its own image, which wins over the column's. The cell's Paint lets
 * the base class draw the text first, then draws the image centred vertically over it. Both Clone
 * overrides copy the private image fields by hand, because the designer and new grid rows build
 * their instances by cloning.
 */
#region Modules

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System;

#endregion

namespace Telvilor.SiteKeeper
{
    /// <summary>
    /// This class follows the "TextAndImageCell" sample. It represents a 
    /// DataGridViewColumn that has "non-static" Image. That is, the user 
    /// can provide Image property for the entire column
    /// </summary>
    public class TextAndImageColumn : System.Windows.Forms.DataGridViewTextBoxColumn
    {
        #region Private members

        /// <summary>
        /// Column-wide image; null until Image is set. Cells with no image of their own read it
        /// through OwningTextAndImageColumn.
        /// </summary>
        private System.Drawing.Image imageValue;
        /// <summary>
        /// Size taken from imageValue when it is set. It is exposed to cells through ImageSize.
        /// </summary>
        private System.Drawing.Size imageSize;

        #endregion


        #region Construction

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TextAndImageColumn()
        {
            // Every cell the grid makes for this column is cloned from this template, so each one
            // is a TextAndImageCell whose Paint and image fallback apply.
            this.CellTemplate = new TextAndImageCell();
        }

        #endregion


        #region Overriden methods

        /// <summary>
        /// We must override "Clone" method because when we add columns at design time,
        /// the Forms designer uses "Clone" method to create instances of column objects
        /// which are then being added to the DataGridView's Columns collection. We want
        /// to clone the "non-static" Image property when the Image is set, so it will be present
        /// at runtime.
        /// </summary>
        public override object Clone()
        {
            // base.Clone copies the standard column settings but not these private fields, so they
            // are copied below. The clone holds a reference to the same Image object, not a new
            // one.
            TextAndImageColumn col = base.Clone() as TextAndImageColumn;
            col.imageValue = this.imageValue;
            col.imageSize = this.imageSize;
            return col;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Return or set the image that is displayed at Form Designer level (in addition to any cell-level images).
        /// </summary>
        public System.Drawing.Image Image
        {
            get    { return this.imageValue; }
            set
            {
                // This is a reference comparison. Assigning the same Image object again skips the
                // size and padding update.
                if (this.Image != value)
                {
                    this.imageValue = value;
                    // Worked example: a 16x16 image gives imageSize 16x16, so the padding set
                    // below is 16 + 6 = 22 pixels. The cell draws the image at x + 3, which leaves
                    // a 3-pixel gap before the text. Clearing the image clears the padding.
                    this.imageSize = value == null ? Size.Empty : value.Size;

                    // Access style padding with the DefaultCellStyle to position image in cells.
                    this.DefaultCellStyle.Padding = new Padding(value == null ? 0 : this.imageSize.Width + 6, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Returns the cell template as a TextAndImageCell.
        /// </summary>
        private TextAndImageCell TextAndImageCellTemplate
        {
            // Returns null if CellTemplate has been replaced by a cell of another type.
            get { return this.CellTemplate as TextAndImageCell; }
        }

        /// <summary>
        /// Returns the size of the column-level image.
        /// </summary>
        internal System.Drawing.Size ImageSize
        {
            get { return this.imageSize; }
        }

        #endregion
    }

    /// <summary>
    /// This is the cell/row counterpart of the column's "non-static" 
    /// image. Normally, you do not really need the cell-based images 
    /// since you can always use the Formatting event.
    /// </summary>
    public class TextAndImageCell : System.Windows.Forms.DataGridViewTextBoxCell
    {
        #region Private members

        /// <summary>
        /// Cell-level image. While it is null the cell shows the column's image, if the column has
        /// one.
        /// </summary>
        private System.Drawing.Image imageValue;
        /// <summary>
        /// Updated only when a non-null image is assigned, so clearing the image leaves the old
        /// size here.
        /// </summary>
        private System.Drawing.Size imageSize;

        #endregion


        #region Public methods

        /// <summary>
        /// We must override "Clone" method because when we add rows at run-time, the 
        /// new row calls Clone on TextAndImageCell to create a new TextAndImageCell.
        /// We want to clone the cell-based image, so when the new TextAndImageCell is 'grown' 
        /// to a row which is added to the grid, it will be present.
        /// </summary>
        public override object Clone()
        {
            // When a row is added, its cells are cloned from the template, so the cell-level image
            // and size are carried across here.
            TextAndImageCell cell = base.Clone() as TextAndImageCell;
            cell.imageValue = this.imageValue;
            cell.imageSize = this.imageSize;
            return cell;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Return or set the cell-level image.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                // A cell that is not yet in a column, or is in a column that is not a
                // TextAndImageColumn, has no column image to fall back on.
                if (this.OwningColumn == null || this.OwningTextAndImageColumn == null)
                {
                    return this.imageValue;
                }
                else
                {
                    // The cell's own image wins. For example, a column with image A and a cell
                    // with image B paints B, and a cell with no image paints A.
                    if (this.imageValue != null)
                    {
                        return this.imageValue;
                    }
                    else
                    {
                        return this.OwningTextAndImageColumn.Image;
                    }
                }
            }
            set
            {
                // Assigning null clears the cell's own image, so the column image shows again on
                // the next paint.
                if (this.imageValue != value)
                {
                    try
                    {
                        this.imageValue = value;
                        if (value != null)
                            this.imageSize = value.Size;
                    }
                    catch (Exception)
                    {
                        // we don't care - at least it will paint an empty sheet
                    }
                }
            }
        }

        #endregion


        #region Overriden methodes

        protected override void Paint(Graphics graphics, Rectangle clipBounds,
            Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            object value, object formattedValue, string errorText, 
            DataGridViewCellStyle cellStyle, 
            DataGridViewAdvancedBorderStyle advancedBorderStyle, 
            DataGridViewPaintParts paintParts)
        {
            // Let the DataGridViewTextBoxCell base class handle the base painting
            // since DataGridViewTextBoxCell knows how to paint a textbox.
            base.Paint(graphics, clipBounds, cellBounds,
                rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);

            // This reads the Image property rather than imageValue, so a cell without its own
            // image still draws the column's image.
            if (this.Image != null)
            {
                // Save graphics container in order for clip region to fit.
                System.Drawing.Drawing2D.GraphicsContainer container = 
                    graphics.BeginContainer();
                // The container saves the current graphics state, so this clip to the cell and the
                // drawing below stay inside this cell. EndContainer then restores the earlier clip
                // for the rest of the grid's painting.
                graphics.SetClip(cellBounds);
                Rectangle imageBounds;
                // Worked example: for a cell 22 pixels high and a 16-pixel image, the image top is
                // cellBounds.Y + (22 - 16) / 2 = Y + 3, and its left is X + 3. An image taller
                // than the cell gets a negative offset, and the clip above trims it.
                imageBounds = new Rectangle(cellBounds.Location.X + 3,
                    cellBounds.Location.Y + (cellBounds.Height - this.Image.Height) / 2,
                    this.Image.Width, this.Image.Height);
                // The image is drawn at its own width and height and is never scaled to the cell.
                graphics.DrawImage(Image, imageBounds);
                graphics.EndContainer(container);
            }
        }

        #endregion

        #region Privates

        /// <summary>
        /// Null when the owning column is missing or is not a TextAndImageColumn. The Image getter
        /// checks for that before using it.
        /// </summary>
        private TextAndImageColumn OwningTextAndImageColumn
        {
            get { return this.OwningColumn as TextAndImageColumn; }
        }

        #endregion
    }
}
