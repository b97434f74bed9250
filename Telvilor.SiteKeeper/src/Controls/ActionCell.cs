/*
 * Draws a row of seven icon-and-label links (Msg, Web, On, Off, Password, Refresh, Delete) inside
 * one grid cell and turns clicks on them into per-row callbacks. Paint lays the links out left to
 * right, each one starting just past the previous link's label, and stores their hit rectangles
 * and the cell bounds in fields. The mouse handlers later convert cell-relative pointer positions
 * into the same coordinates and test them against those rectangles. Hover and press state lives in
 * boolean flags that the mouse handlers set and Paint reads, and each change is signalled through
 * RaiseCellValueChanged. Enable flags, which Clone copies, decide which links react and which are
 * drawn greyed out.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Telvilor.SiteKeeper.Properties;

namespace Telvilor.SiteKeeper.Controls
{
    /// <summary>
    /// Hit testing depends on an earlier Paint: until Paint has stored rectCellBounds and the link
    /// rectangles, every rectangle is empty and all pointer events fall through to the base cell.
    /// </summary>
    public class ActionCell : DataGridViewTextBoxCell 
    {
        /// <summary>
        /// Forwards to the backing _OnButtonClick event, which OnMouseClick raises with the clicked
        /// row index only when the pointer is over the On link and both EnableAccessLinks and
        /// EnableTurnOnLink are set.
        /// </summary>
        public event ActionClickDelegate OnButtonClick
        {
            add
            {
                _OnButtonClick += value;
            }
            remove
            {
                _OnButtonClick -= value;
            }
        }
        private event ActionClickDelegate _OnButtonClick;

        /// <summary>
        /// Raised with the row index when the Off link is clicked while both EnableAccessLinks and
        /// EnableShutDownLink are set.
        /// </summary>
        public event ActionClickDelegate OffButtonClick
        {
            add
            {
                _OffButtonClick += value;
            }
            remove
            {
                _OffButtonClick -= value;
            }
        }
        private event ActionClickDelegate _OffButtonClick;

        /// <summary>
        /// Raised with the row index for a click on the Delete link while EnableDeleteLink is set.
        /// </summary>
        public event ActionClickDelegate DeleteClick
        {
            add
            {
                _DeleteClick += value;
            }
            remove
            {
                _DeleteClick -= value;
            }
        }
        private event ActionClickDelegate _DeleteClick;

        /// <summary>
        /// Raised with the row index for a click on the Web link while EnableAccessLinks is set.
        /// </summary>
        public event ActionClickDelegate WebAccessClick
        {
            add
            {
                _WebAccessClick += value;
            }
            remove
            {
                _WebAccessClick -= value;
            }
        }
        private event ActionClickDelegate _WebAccessClick;
        
        /// <summary>
        /// Raised with the row index for a click on the Password link; it needs both
        /// EnableAccessLinks and EnableDeleteLink, so clearing either one disables it.
        /// </summary>
        public event ActionClickDelegate PasswordClick
        {
            add
            {
                _PasswordClick += value;
            }
            remove
            {
                _PasswordClick -= value;
            }
        }
        public event ActionClickDelegate _PasswordClick;

        /// <summary>
        /// Raised with the row index for a click on the Refresh link while EnableRefreshLink is
        /// set.
        /// </summary>
        public event ActionClickDelegate RefreshClick
        {
            add
            {
                _RefreshClick += value;
            }
            remove
            {
                _RefreshClick -= value;
            }
        }
        public event ActionClickDelegate _RefreshClick;
        
        /// <summary>
        /// Raised with the row index for a click on the Msg link while EnableMessageLink is set.
        /// </summary>
        public event ActionClickDelegate MessageClick
        {
            add
            {
                _MessageClick += value;
            }
            remove
            {
                _MessageClick -= value;
            }
        }
        public event ActionClickDelegate _MessageClick;

        private ActionColumn OwningActionColumn
        {
            get
            {
                return this.OwningColumn as ActionColumn;
            }
        }

        /// <summary>
        /// Label texts drawn next to each icon. Their measured widths in the cell font decide where
        /// the next link starts, so changing one label shifts every link to its right.
        /// </summary>
        private const string MESSAGE = "Msg";                                                                   
        private const string WEB_ACCESS = "Web";                                                              
        private const string ON = "On";                                                                    
        private const string OFF = "Off";                                  
        private const string DELETE = "Delete";                                                             
        private const string PASSWORD = "Password";
        private const string REFRESH = "Refresh";

        /// <summary>
        /// Each link has three rectangles: an integer one for the icon, a float one for the label,
        /// and a "Full" one covering icon plus label that the mouse handlers hit-test. The Draw
        /// methods recompute all of them, which is why hit testing only works after a paint.
        /// </summary>
        private System.Drawing.Rectangle rectMessage;
        private System.Drawing.RectangleF rectMessageText;
        private System.Drawing.RectangleF rectMessageFull;
        private System.Drawing.Rectangle rectWebAccess;
        private System.Drawing.RectangleF rectWebAccessText;
        private System.Drawing.RectangleF rectWebAccessFull;
        private System.Drawing.Rectangle rectOnButton;
        private System.Drawing.RectangleF rectOnButtonText;
        private System.Drawing.RectangleF rectOnButtonFull;
        private System.Drawing.Rectangle rectOffButton;
        private System.Drawing.RectangleF rectOffButtonText;
        private System.Drawing.RectangleF rectOffButtonFull;
        private System.Drawing.Rectangle rectDeleteButton;
        private System.Drawing.RectangleF rectDeleteButtonText;
        private System.Drawing.RectangleF rectDeleteButtonFull;
        private System.Drawing.Rectangle rectPasswordButton;
        private System.Drawing.RectangleF rectPasswordButtonText;
        private System.Drawing.RectangleF rectPasswordFull;
        private System.Drawing.Rectangle rectRefreshButton;
        private System.Drawing.RectangleF rectRefreshButtonText;
        private System.Drawing.RectangleF rectRefreshFull;
        /// <summary>
        /// Icons are loaded once by InitializeFields on the first paint; a null imgWebAccess is the
        /// sign that loading has not happened yet.
        /// </summary>
        private Image imgMessage = null;
        private Image imgMessageDisabled = null;
        private Image imgMessageNew = null;
        private Image imgWebAccess = null;
        private Image imgWebAccessDisabled = null;
        private Image imgOnButton = null;
        private Image imgOffButton = null;
        private Image imgDelete = null;
        private Image imgOnButtonDisabled = null;
        private Image imgOffButtonDisabled = null;
        private Image imgDeleteDisabled = null;
        private Image imgPassword = null;
        private Image imgPasswordDisabled = null;
        private Image imgRefresh = null;
        private Image imgRefreshDisabled = null;
        /// <summary>
        /// Cell bounds from the last Paint, in grid coordinates. The mouse handlers add its
        /// location to the cell-relative event coordinates so they can compare against the link
        /// rectangles.
        /// </summary>
        private Rectangle rectCellBounds;
        /// <summary>
        /// Shared top edge for every icon and label, set in Paint so the icons sit vertically
        /// centred in the cell.
        /// </summary>
        private int YLocation;
        private Font font;

        /// <summary>
        /// Hover flags, one per link. While any of them is set, Paint skips the base cell
        /// background, and the Draw methods use them to decide which links to frame, erase or leave
        /// out.
        /// </summary>
        private bool messageSelected = false;
        private bool webAccessSelected = false;
        private bool onSelected = false;
        private bool offSelected = false;
        private bool refreshSelected = false;
        private bool deleteSelected = false;
        private bool passwordSelected = false;
        /// <summary>
        /// Press flags are set by OnMouseDown and cleared by OnMouseUp or OnMouseLeave. A press
        /// only shows while the same link is also hovered, as an offset grey copy of its label.
        /// </summary>
        private bool onPressed = false;
        private bool offPressed = false;
        private bool passwordPressed = false;
        private bool refreshPressed = false;
        private bool deletePressed = false;
        private bool webAccessPressed = false;
        private bool messagePressed = false;
        /// <summary>
        /// Enable flags default to false, so a new cell draws every link greyed out and reacts to
        /// nothing until the owner sets the Enable properties.
        /// </summary>
        private bool enableDelete = false;
        private bool enableRefresh = false;
        private bool enableAccess = false;
        private bool enableTurnOn = false;
        private bool enableShutDown = false;
        private bool enableMessage = false;
        private bool hasNewMessages = false;


        /// <summary>
        /// Gates the Delete link on its own and, together with EnableAccessLinks, the Password
        /// link.
        /// </summary>
        public bool EnableDeleteLink
        {
            get { return enableDelete; }
            set { enableDelete = value; }
        }

        public bool EnableRefreshLink
        {
            get { return enableRefresh; }
            set { enableRefresh = value; }
        }

        /// <summary>
        /// Gates the Web link and is also required by the On, Off and Password links.
        /// </summary>
        public bool EnableAccessLinks
        {
            get { return enableAccess; }
            set { enableAccess = value; }
        }

        public bool EnableTurnOnLink
        {
            get { return enableTurnOn; }
            set { enableTurnOn = value; }
        }

        public bool EnableShutDownLink
        {
            get { return enableShutDown; }
            set { enableShutDown = value; }
        }

        public bool EnableMessageLink
        {
            get { return enableMessage; }
            set { enableMessage = value; }
        }

        /// <summary>
        /// Only affects drawing: when the Msg link is enabled, true picks the new-message icon
        /// instead of the normal one.
        /// </summary>
        public bool HasNewMessages
        {
            get { return hasNewMessages; }
            set { hasNewMessages = value; }
        }

        /// <summary>
        /// The grid builds each new row's cells by cloning a template cell, so copying the callback
        /// delegates and enable flags here gives every row's cell the same handlers and enabled
        /// links. Hover, press, layout and icon fields are not copied: a clone starts unhovered and
        /// loads its icons on its first Paint.
        /// </summary>
        public override object Clone()
        {
            ActionCell cell = base.Clone() as ActionCell;

            cell._WebAccessClick = this._WebAccessClick;
            cell._MessageClick = this._MessageClick;
            cell._OffButtonClick = this._OffButtonClick;
            cell._OnButtonClick = this._OnButtonClick;
            cell._DeleteClick = this._DeleteClick;
            cell._PasswordClick = this._PasswordClick;
            cell._RefreshClick = this._RefreshClick;
            cell.enableDelete = this.enableDelete;
            cell.enableAccess = this.enableAccess;
            cell.enableRefresh = this.enableRefresh;
            cell.enableTurnOn = this.enableTurnOn;
            cell.enableShutDown = this.enableShutDown;
            cell.enableMessage = this.enableMessage;
            cell.hasNewMessages = this.hasNewMessages;
            return cell;
        }

        /// <summary>
        /// Converts the pointer to grid coordinates and marks the link under it as hovered, raising
        /// a change only when a flag actually flips. Each branch clears just the flags it names, so
        /// other hover flags stay set until the pointer leaves all links, where the final branch
        /// clears them all.
        /// </summary>
        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            // Example: for a cell painted at X=200, Y=100 with the pointer at cell offset (10, 5),
            // pos is (210, 105), the same space the Full rectangles were built in.
            Point pos = new Point(e.X + rectCellBounds.Location.X, e.Y + rectCellBounds.Location.Y);

            if (rectMessageFull.Contains(pos))
            {
                // A disabled link ignores hover. A link that is already hovered returns early, so
                // moving within it does not raise repeated change events.
                if ((!enableMessage) || messageSelected)
                    return;
                 messageSelected = true;
                onSelected = false;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectWebAccessFull.Contains(pos))
            {
                if ((!enableAccess) || webAccessSelected)
                    return;
                messageSelected = false;
                webAccessSelected = true;
                onSelected = false;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectOnButtonFull.Contains(pos))
            {
                // On hover needs both access and turn-on enabled, the same condition OnMouseClick
                // checks before raising the On callback.
                if ((!enableAccess || !enableTurnOn) || onSelected)
                    return;
                webAccessSelected = false;
                onSelected = true;
                offSelected = false;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectOffButtonFull.Contains(pos))
            {
                if (!enableAccess || !enableShutDown || offSelected)
                    return;
                onSelected = false;
                offSelected = true;
                passwordSelected = false;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectPasswordFull.Contains(pos))
            {
                // Password hover depends on enableDelete as well as enableAccess, matching the
                // click condition.
                if (!enableAccess || !enableDelete || passwordSelected)
                    return;
                offSelected = false;
                passwordSelected = true;
                refreshSelected = false;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectRefreshFull.Contains(pos))
            {
                if (!enableRefresh || refreshSelected)
                    return;
                passwordSelected = false;
                refreshSelected = true;
                deleteSelected = false;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectDeleteButtonFull.Contains(pos))
            {
                if (!enableDelete || deleteSelected)
                    return;
                refreshSelected = false;
                deleteSelected = true;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else
            {
                // The pointer is outside every link. If nothing was hovered, the event just passes
                // on; otherwise every hover flag is cleared at once and a single change is raised,
                // so the next Paint drops the highlight and paints the base background again.
                if (!messageSelected && !webAccessSelected && !onSelected && !passwordSelected && !offSelected && !refreshSelected && !deleteSelected)
                    base.OnMouseMove(e);
                else
                {
                    messageSelected = false;
                    webAccessSelected = false;
                    onSelected = false;
                    offSelected = false;
                    passwordSelected = false;
                    refreshSelected = false;
                    deleteSelected = false;
                    RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
                    base.OnMouseMove(e);
                }
            }
        }

        /// <summary>
        /// Leaving the cell drops any press and hover. A change is raised only when a hover flag
        /// was set, so leaving an idle cell signals nothing.
        /// </summary>
        protected override void OnMouseLeave(int rowIndex)
        {
            messagePressed = false;
            webAccessPressed = false;
            onPressed = false;
            offPressed = false;
            passwordPressed = false;
            refreshPressed = false;
            deletePressed = false;
            if ((!messageSelected) && (!webAccessSelected) && (!onSelected) && (!passwordSelected) && (!offSelected) && (!refreshSelected) && (!deleteSelected))
                base.OnMouseLeave(rowIndex);
            else
            {
                messageSelected = false;
                onSelected = false;
                webAccessSelected = false;
                offSelected = false;
                passwordSelected = false;
                deleteSelected = false;
                refreshSelected = false;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
                base.OnMouseLeave(rowIndex);
            }
        }

        /// <summary>
        /// Records a press on whichever link lies under the pointer, without checking the enable
        /// flags. The press only becomes visible when that link is also hovered, and hover does
        /// require the link to be enabled. Presses outside the links go to the base cell.
        /// </summary>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            Point pos = new Point(e.X + rectCellBounds.Location.X, e.Y + rectCellBounds.Location.Y);
            // The tests run in the same order as in OnMouseMove, so if rectangles ever overlap,
            // the first match wins in both handlers.
            if (rectMessageFull.Contains(pos))
            {
                messagePressed = true;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectWebAccessFull.Contains(pos))
            {
                webAccessPressed = true;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectOnButtonFull.Contains(pos))
            {
                onPressed = true;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectOffButtonFull.Contains(pos))
            {
                offPressed = true;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectPasswordFull.Contains(pos))
            {
                passwordPressed = true;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectRefreshFull.Contains(pos))
            {
                refreshPressed = true;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            }
            else if (rectDeleteButtonFull.Contains(pos))
            {
                deletePressed = true;
                RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            } 
            else
            {
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// Releases every press and always raises a change, even if no link was pressed, so a
        /// pressed label reverts on the next paint. The action itself is left to OnMouseClick.
        /// </summary>
        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            messagePressed = false;
            webAccessPressed = false;
            onPressed = false;
            offPressed = false;
            passwordPressed = false;
            refreshPressed = false;
            deletePressed = false;
            RaiseCellValueChanged(new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex));
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Runs the callback for the link under the pointer and passes it the row index from the
        /// event. Each callback needs a subscriber and the same enable flags that govern hover, so
        /// a click on a greyed link does nothing and is not passed on to the base cell either.
        /// </summary>
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            Point pos = new Point(e.X + rectCellBounds.Location.X, e.Y + rectCellBounds.Location.Y);

            if (rectMessageFull.Contains(pos))
            {
                if (_MessageClick != null && enableMessage)
                    _MessageClick(e.RowIndex);
            }
            else if (rectWebAccessFull.Contains(pos))
            {
                if (_WebAccessClick != null && enableAccess)
                    _WebAccessClick(e.RowIndex);
            }
            else if (rectOnButtonFull.Contains(pos))
            {
                if (_OnButtonClick != null && enableAccess && enableTurnOn)
                    _OnButtonClick(e.RowIndex);
            }
            else if (rectOffButtonFull.Contains(pos))
            {
                if (_OffButtonClick != null && enableAccess && enableShutDown)
                    _OffButtonClick(e.RowIndex);
            }
            else if (rectDeleteButtonFull.Contains(pos))
            {
                if (_DeleteClick != null && enableDelete)
                    _DeleteClick(e.RowIndex);
            }
            else if (rectPasswordFull.Contains(pos))
            {
                if (_PasswordClick != null && enableDelete && enableAccess)
                    _PasswordClick(e.RowIndex);
            }
            else if (rectRefreshFull.Contains(pos))
            {
                if (_RefreshClick != null && enableRefresh)
                    _RefreshClick(e.RowIndex);
            }
            else
            {
                base.OnMouseClick(e);
            }
        }

        // Override the Paint method.
        protected override void Paint(Graphics graphics, Rectangle clipBounds, 
            Rectangle cellBounds, int rowIndex, 
            DataGridViewElementStates cellState, 
            object value, object formattedValue, string errorText, 
            DataGridViewCellStyle cellStyle, 
            DataGridViewAdvancedBorderStyle advancedBorderStyle, 
            DataGridViewPaintParts paintParts) 
        {
            // Hover state replaces the default appearance. The base cell is painted only when no
            // link is hovered; otherwise the existing pixels stay and the Draw methods paint over
            // them.
            if ((!messageSelected) && (!webAccessSelected) && (!onSelected) && (!passwordSelected) && (!offSelected) && (!refreshSelected) && (!deleteSelected))
                // Call the base class method to paint the default cell appearance.
                base.Paint(graphics, clipBounds, cellBounds, rowIndex,
                    cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
            // The container keeps the SetClip below from leaking into the caller's Graphics, and
            // the clip keeps link drawing inside this cell. EndContainer restores the previous
            // state.
            System.Drawing.Drawing2D.GraphicsContainer container = graphics.BeginContainer();
            graphics.SetClip(cellBounds);
            // Icons are loaded lazily here, before YLocation is computed, because that calculation
            // needs imgWebAccess's height.
            if (imgWebAccess == null)
                InitializeFields();
            // Centres the icons vertically. Example: a cell at Y=100 that is 22 px high, with a 16
            // px icon, gives 100 + (22 - 16) / 2 = 103. Integer division drops the half pixel when
            // the difference is odd.
            YLocation = cellBounds.Location.Y + (cellBounds.Size.Height - imgWebAccess.Height) / 2;
            // Stored for the mouse handlers, which use it to convert cell-relative coordinates.
            rectCellBounds = cellBounds;
            // The order matters: each Draw method places its link from the previous link's label
            // rectangle, so Msg must come first and Delete last.
            DrawMessageLink(ref graphics);
            DrawWebAccessLink(ref graphics);
            DrawOnRoomLink(ref graphics);
            DrawOffRoomLink(ref graphics);
            DrawPasswordLink(ref graphics);
            DrawRefreshLink(ref graphics);
            DrawDeleteRoomLink(ref graphics);
            graphics.EndContainer(container);
        }

        /// <summary>
        /// Runs once per cell instance, from its first Paint. The On and Off disabled states share
        /// one icon resource. The Refresh rectangles are not reset here and keep their default
        /// empty values until DrawRefreshLink fills them.
        /// </summary>
        private void InitializeFields()
        {
            imgMessage = Resources.email_old;
            imgMessageDisabled = Resources.email_nothing;
            imgMessageNew = Resources.email_new;
            imgWebAccess = Resources.ico_webaccess;
            imgWebAccessDisabled = Resources.ico_webaccess_disabled;
            imgOnButton = Resources.ico_switchoff;
            imgOffButton = Resources.ico_switchon;
            imgDelete = Resources.ico_delete;
            imgOnButtonDisabled = Resources.ico_switchon_disabled;
            imgOffButtonDisabled = Resources.ico_switchon_disabled;
            imgDeleteDisabled = Resources.ico_delete_disabled;
            imgPassword = Resources.ico_key;
            imgPasswordDisabled = Resources.ico_key_disabled;
            imgRefresh = Resources.update;
            imgRefreshDisabled = Resources.update_disabled;
            font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            rectMessage = new Rectangle();
            rectMessageText = new RectangleF();
            rectMessageFull = new RectangleF();
            rectWebAccess = new Rectangle();
            rectWebAccessText = new RectangleF();
            rectWebAccessFull = new RectangleF();
            rectOnButton = new Rectangle();
            rectOnButtonText = new RectangleF();
            rectOnButtonFull = new RectangleF();
            rectOffButton = new Rectangle();
            rectOffButtonText = new RectangleF();
            rectOffButtonFull = new RectangleF();
            rectDeleteButton = new Rectangle();
            rectDeleteButtonText = new RectangleF();
            rectDeleteButtonFull = new RectangleF();
            rectPasswordButton = new Rectangle();
            rectPasswordButtonText = new RectangleF();
            rectPasswordFull = new RectangleF();
        }

        /// <summary>
        /// Places the Web link after the Msg label and draws it as enabled, hovered, pressed or
        /// greyed. It draws nothing while Off, Password, Refresh or Delete is hovered, and then its
        /// rectangles keep their values from the previous paint, which the following links still
        /// build on.
        /// </summary>
        private void DrawWebAccessLink(ref Graphics graphics)
        {
            if ((offSelected == true) || (passwordSelected == true) || (refreshSelected == true) || (deleteSelected == true))
                return;

            // Example: a Msg label at X=220 that measures 24.3 px wide gives an icon X of 220 + 1
            // + 24 = 245, because both float values are truncated to int.
            rectWebAccess.Location = new Point((int)rectMessageText.Location.X + 1 + (int)rectMessageText.Size.Width, YLocation);
            rectWebAccess.Size = imgWebAccess.Size;

            // The label starts one pixel right of the icon, and its size is measured again on
            // every paint.
            rectWebAccessText.Location = new Point(rectWebAccess.Width + 1 + rectWebAccess.Location.X, YLocation);

            rectWebAccessText.Size = graphics.MeasureString(WEB_ACCESS, font);
            rectWebAccessFull.Location = rectWebAccess.Location;
            // The hit area starts at the icon and spans icon width plus label width. Because of
            // the one-pixel gap between them, it ends about one pixel short of the label's right
            // edge.
            rectWebAccessFull.Width = rectWebAccess.Width + rectWebAccessText.Width;
            rectWebAccessFull.Height = rectWebAccess.Height;

            // When On is the hovered neighbour, this white fill clears the link's area, with a
            // one-pixel margin, before the link is redrawn, since no base background was painted.
            if (onSelected)
                graphics.FillRectangle(Brushes.White, rectWebAccessFull.X - 1, rectWebAccessFull.Y - 1, rectWebAccessFull.Width + 2, rectWebAccessFull.Height + 2);

            if (enableAccess)
            {
                // A hovered link gets a black frame and a Gainsboro fill. If it is also pressed, a
                // grey copy of the label offset by one pixel is drawn first, so the black label
                // drawn over it looks pushed.
                if (webAccessSelected)
                {
                    graphics.DrawRectangle(Pens.Black, rectWebAccessFull.X - 1, rectWebAccessFull.Y - 1, rectWebAccessFull.Width + 1, rectWebAccessFull.Height + 1); 
                    graphics.FillRectangle(Brushes.Gainsboro, rectWebAccessFull.X, rectWebAccessFull.Y,
                        rectWebAccessFull.Width, rectWebAccessFull.Height);
                    if (webAccessPressed)
                        graphics.DrawString(WEB_ACCESS, font, Brushes.Gray, rectWebAccessText.X + 1, rectWebAccessText.Y + 1);
                }
                graphics.DrawImage(imgWebAccess, rectWebAccess);
                graphics.DrawString(WEB_ACCESS, font, Brushes.Black, rectWebAccessText);
            }
            else
            {
                // A disabled link is drawn greyed only while it is not marked hovered. OnMouseMove
                // never hovers a disabled link, so this branch draws nothing only when the enable
                // flag was cleared during a hover.
                if (!webAccessSelected)
                {
                    graphics.DrawImage(imgWebAccessDisabled, rectWebAccess);
                    graphics.DrawString(WEB_ACCESS, font, Brushes.Gray, rectWebAccessText);
                }
            }
        }

        /// <summary>
        /// Anchors the whole row: Msg starts three pixels right of the cell's left edge, and every
        /// other link is placed from it. Like the Web link, it is skipped while Off, Password,
        /// Refresh or Delete is hovered.
        /// </summary>
        private void DrawMessageLink(ref Graphics graphics)
        {
            if ((offSelected == true) || (passwordSelected == true) || (refreshSelected == true) || (deleteSelected == true))
                return;

            // Example: a cell at X=200 puts the icon at 203, and a 16 px icon puts the label at
            // 203 + 16 + 1 = 220.
            rectMessage.Location = new Point(rectCellBounds.Location.X + 3, YLocation);
            rectMessage.Size = imgMessage.Size;

            rectMessageText.Location = new Point(rectMessage.Width + 1 + rectMessage.Location.X, YLocation);

            // MeasureString returns a float size that includes some padding, so the label box is
            // slightly wider than the glyphs and the next link starts a little further right.
            rectMessageText.Size = graphics.MeasureString(MESSAGE, font);
            rectMessageFull.Location = rectMessage.Location;
            rectMessageFull.Width = rectMessage.Width + rectMessageText.Width;
            rectMessageFull.Height = rectMessage.Height;

            if (onSelected)
                graphics.FillRectangle(Brushes.White, rectMessageFull.X - 1, rectMessageFull.Y - 1, rectMessageFull.Width + 2, rectMessageFull.Height + 2);

            if (enableMessage)
            {
                if (messageSelected)
                {
                    graphics.DrawRectangle(Pens.Black, rectMessageFull.X - 1, rectMessageFull.Y - 1, rectMessageFull.Width + 1, rectMessageFull.Height + 1);
                    graphics.FillRectangle(Brushes.Gainsboro, rectMessageFull.X, rectMessageFull.Y,
                        rectMessageFull.Width, rectMessageFull.Height);
                    if (messagePressed)
                        graphics.DrawString(MESSAGE, font, Brushes.Gray, rectMessageText.X + 1, rectMessageText.Y + 1);
                }
                // hasNewMessages only swaps the icon; the label and the enable behaviour stay the
                // same.
                if (hasNewMessages)
                    graphics.DrawImage(imgMessageNew, rectMessage);
                else
                    graphics.DrawImage(imgMessage, rectMessage);
                graphics.DrawString(MESSAGE, font, Brushes.Black, rectMessageText);
            }
            else
            {
                if (!messageSelected)
                {
                    graphics.DrawImage(imgMessageDisabled, rectMessage);
                    graphics.DrawString(MESSAGE, font, Brushes.Gray, rectMessageText);
                }
            }
        }

        /// <summary>
        /// Places On after the Web label. It is skipped while Password, Refresh or Delete is
        /// hovered, and its area is cleared to white first when Off or Web is hovered. Its frame
        /// and fill start one pixel further right than those of Msg and Web.
        /// </summary>
        private void DrawOnRoomLink(ref Graphics graphics)
        {
            if ((passwordSelected == true) || (refreshSelected == true) || (deleteSelected == true))
                return;

            rectOnButton.Location = new Point((int)rectWebAccessText.Location.X + 1 + (int)rectWebAccessText.Size.Width, YLocation);
            rectOnButton.Size = imgOnButton.Size;

            rectOnButtonText.Location = new PointF(rectOnButton.Location.X + 1 + rectOnButton.Width, YLocation);

            rectOnButtonText.Size = graphics.MeasureString(ON, font);
            rectOnButtonFull.Location = rectOnButton.Location;
            rectOnButtonFull.Width = rectOnButton.Width + rectOnButtonText.Width;
            rectOnButtonFull.Height = rectOnButton.Height;

            if ((offSelected == true) || (webAccessSelected == true))
                graphics.FillRectangle(Brushes.White, rectOnButtonFull.X, rectOnButtonFull.Y - 1, rectOnButtonFull.Width + 1, rectOnButtonFull.Height + 2);

            // The enabled look needs both access and turn-on, the same pair that OnMouseMove and
            // OnMouseClick test.
            if (enableAccess && enableTurnOn)
            {
                if (onSelected)
                {
                    graphics.DrawRectangle(Pens.Black, rectOnButtonFull.X, rectOnButtonFull.Y - 1, rectOnButtonFull.Width, rectOnButtonFull.Height + 1);
                    graphics.FillRectangle(Brushes.Gainsboro, rectOnButtonFull.X + 1, rectOnButtonFull.Y,
                        rectOnButtonFull.Width - 1, rectOnButtonFull.Height);
                    if (onPressed)
                        graphics.DrawString(ON, font, Brushes.Gray, rectOnButtonText.X + 1, rectOnButtonText.Y + 1);
                }
                graphics.DrawImage(imgOnButton, rectOnButton);
                graphics.DrawString(ON, font, Brushes.Black, rectOnButtonText);
            }
            else
            {
                if(!onSelected)
                {
                    graphics.DrawImage(imgOnButtonDisabled, rectOnButton);
                    graphics.DrawString(ON, font, Brushes.Gray, rectOnButtonText);
                }
            }
        }

        /// <summary>
        /// Places Off after the On label. It is skipped while Web, Refresh or Delete is hovered,
        /// and cleared to white when On or Password is hovered. The enabled look needs both access
        /// and shut-down.
        /// </summary>
        private void DrawOffRoomLink(ref Graphics graphics)
        {
            if ((webAccessSelected == true) || (refreshSelected == true) || (deleteSelected == true))
                return;

            rectOffButton.Location = new Point((int)rectOnButtonText.Location.X + 1 + (int)rectOnButtonText.Width, YLocation);
            rectOffButton.Size = imgOffButton.Size;

            rectOffButtonText.Location = new PointF(rectOffButton.Width + 1 + rectOffButton.Location.X, YLocation);

            rectOffButtonText.Size = graphics.MeasureString(OFF, font);
            rectOffButtonFull.Location = rectOffButton.Location;
            rectOffButtonFull.Width = rectOffButton.Width + rectOffButtonText.Width;
            rectOffButtonFull.Height = rectOffButton.Height;

            if ((onSelected == true) || (passwordSelected))
                graphics.FillRectangle(Brushes.White, rectOffButtonFull.X, rectOffButtonFull.Y - 1, rectOffButtonFull.Width + 1, rectOffButtonFull.Height + 2);

            if (enableAccess && enableShutDown)
            {
                if (offSelected)
                {
                    graphics.DrawRectangle(Pens.Black, rectOffButtonFull.X, rectOffButtonFull.Y - 1, rectOffButtonFull.Width, rectOffButtonFull.Height + 1);
                    graphics.FillRectangle(Brushes.Gainsboro, rectOffButtonFull.X + 1, rectOffButtonFull.Y, rectOffButtonFull.Width - 1, rectOffButtonFull.Height);
                    if (offPressed)
                        graphics.DrawString(OFF, font, Brushes.Gray, rectOffButtonText.X + 1, rectOffButtonText.Y + 1);
                }
                graphics.DrawImage(imgOffButton, rectOffButton);
                graphics.DrawString(OFF, font, Brushes.Black, rectOffButtonText);
            }
            else
            {
                if(!offSelected)
                {
                    graphics.DrawImage(imgOffButtonDisabled, rectOffButton);
                    graphics.DrawString(OFF, font, Brushes.Gray, rectOffButtonText);
                }
            }

        }

        /// <summary>
        /// Places Password after the Off label. It is skipped while Web, On or Delete is hovered,
        /// and cleared to white when Off or Refresh is hovered. The enabled look needs access and
        /// delete permission together, matching its hover and click checks.
        /// </summary>
        private void DrawPasswordLink(ref Graphics graphics)
        {
            if ((webAccessSelected == true) || (onSelected == true) || (deleteSelected == true))
                return;

            rectPasswordButton.Location = new Point((int)rectOffButtonText.Location.X + 1 + (int)rectOffButtonText.Width, YLocation);
            rectPasswordButton.Size = imgPassword.Size;

           rectPasswordButtonText.Location = new PointF(rectPasswordButton.Width + 1 + rectPasswordButton.Location.X, YLocation);

            rectPasswordButtonText.Size = graphics.MeasureString(PASSWORD, font);
            rectPasswordFull.Location = rectPasswordButton.Location;
            rectPasswordFull.Width = rectPasswordButton.Width + rectPasswordButtonText.Width;
            rectPasswordFull.Height = rectPasswordButton.Height;

            if ((offSelected == true) || (refreshSelected == true))
                graphics.FillRectangle(Brushes.White, rectPasswordFull.X, rectPasswordFull.Y - 1, rectPasswordFull.Width + 1, rectPasswordFull.Height + 2);

            if (enableAccess && enableDelete)
            {
                if (passwordSelected)
                {
                    graphics.DrawRectangle(Pens.Black, rectPasswordFull.X, rectPasswordFull.Y - 1, rectPasswordFull.Width, rectPasswordFull.Height + 1);
                    // The fill starts one pixel in from the frame's left edge and ends one pixel
                    // before its right edge, so the black frame stays visible on both sides.
                    graphics.FillRectangle(Brushes.Gainsboro, rectPasswordFull.X + 1, rectPasswordFull.Y, rectPasswordFull.Width - 2, rectPasswordFull.Height);
                    if (passwordPressed)
                        graphics.DrawString(PASSWORD, font, Brushes.Gray, rectPasswordButtonText.X + 1, rectPasswordButtonText.Y + 1);
                }
                graphics.DrawImage(imgPassword, rectPasswordButton);
                graphics.DrawString(PASSWORD, font, Brushes.Black, rectPasswordButtonText);
            }
            else
            {
                if(!passwordSelected)
                {
                    graphics.DrawImage(imgPasswordDisabled, rectPasswordButton);
                    graphics.DrawString(PASSWORD, font, Brushes.Gray, rectPasswordButtonText);
                }
            }
        }

        /// <summary>
        /// Places Refresh after the Password label. It is skipped while Web, On or Off is hovered,
        /// and cleared to white with a one-pixel margin on every side when Password or Delete is
        /// hovered.
        /// </summary>
        private void DrawRefreshLink(ref Graphics graphics)
        {
            if ( (webAccessSelected == true) || (onSelected == true) || (offSelected == true) )
                return;

            rectRefreshButton.Location = new Point((int)rectPasswordButtonText.Location.X + 1 + (int)rectPasswordButtonText.Width, YLocation);
            rectRefreshButton.Size = imgRefresh.Size;

            rectRefreshButtonText.Location = new Point(rectRefreshButton.Width + 1 + rectRefreshButton.Location.X, YLocation);

            rectRefreshButtonText.Size = graphics.MeasureString(REFRESH, font);
            rectRefreshFull.Location = rectRefreshButton.Location;
            rectRefreshFull.Width = rectRefreshButton.Width + rectRefreshButtonText.Width;
            rectRefreshFull.Height = rectRefreshButton.Height;

            if ((passwordSelected == true) || (deleteSelected == true))
                graphics.FillRectangle(Brushes.White, rectRefreshFull.X - 1, rectRefreshFull.Y - 1, rectRefreshFull.Width + 2, rectRefreshFull.Height + 2);

            if (enableRefresh)
            {
                if (refreshSelected)
                {
                    graphics.DrawRectangle(Pens.Black, rectRefreshFull.X - 1, rectRefreshFull.Y - 1, rectRefreshFull.Width + 1, rectRefreshFull.Height + 1);
                    graphics.FillRectangle(Brushes.Gainsboro, rectRefreshFull.X, rectRefreshFull.Y, rectRefreshFull.Width - 1, rectRefreshFull.Height);
                    if (refreshPressed)
                        graphics.DrawString(REFRESH, font, Brushes.Gray, rectRefreshButtonText.X + 1, rectRefreshButtonText.Y + 1);
                }
                graphics.DrawImage(imgRefresh, rectRefreshButton);
                graphics.DrawString(REFRESH, font, Brushes.Black, rectRefreshButtonText);
            }
            else
            {
                if(!refreshSelected)
                {
                    graphics.DrawImage(imgRefreshDisabled, rectRefreshButton);
                    graphics.DrawString(REFRESH, font, Brushes.Gray, rectRefreshButtonText);
                }
            }
        }

        /// <summary>
        /// Places Delete last, after the Refresh label, so its position depends on all six earlier
        /// links. It is skipped while Web, On, Off or Password is hovered, and cleared to white
        /// when Refresh is hovered.
        /// </summary>
        private void DrawDeleteRoomLink(ref Graphics graphics)
        {
            if ((webAccessSelected == true) || (onSelected == true) || (offSelected == true) || (passwordSelected == true))
                return;

            rectDeleteButton.Location = new Point((int)rectRefreshButtonText.Location.X + 1 + (int)rectRefreshButtonText.Width, YLocation);
            rectDeleteButton.Size = imgDelete.Size;

            rectDeleteButtonText.Location = new PointF(rectDeleteButton.Width + 1 + rectDeleteButton.Location.X, YLocation);

            rectDeleteButtonText.Size = graphics.MeasureString(DELETE, font);
            rectDeleteButtonFull.Location = rectDeleteButton.Location;
            rectDeleteButtonFull.Width = rectDeleteButton.Width + rectDeleteButtonText.Width;
            rectDeleteButtonFull.Height = rectDeleteButton.Height;

            if (refreshSelected)
                graphics.FillRectangle(Brushes.White, rectDeleteButtonFull.X - 1, rectDeleteButtonFull.Y - 1, rectDeleteButtonFull.Width + 2, rectDeleteButtonFull.Height + 2);

            // The enabled look for Delete needs only EnableDeleteLink, unlike Password, which also
            // needs access.
            if (enableDelete)
            {
                if (deleteSelected)
                {
                    graphics.DrawRectangle(Pens.Black, rectDeleteButtonFull.X - 1, rectDeleteButtonFull.Y - 1, rectDeleteButtonFull.Width + 1, rectDeleteButtonFull.Height + 1);
                    graphics.FillRectangle(Brushes.Gainsboro, rectDeleteButtonFull.X, rectDeleteButtonFull.Y, rectDeleteButtonFull.Width - 1, rectDeleteButtonFull.Height);
                    if (deletePressed)
                        graphics.DrawString(DELETE, font, Brushes.Gray, rectDeleteButtonText.X + 1, rectDeleteButtonText.Y + 1);
                }
                graphics.DrawImage(imgDelete, rectDeleteButton);
                graphics.DrawString(DELETE, font, Brushes.Black, rectDeleteButtonText);
            }
            else
            {
                if(!deleteSelected)
                {
                    graphics.DrawImage(imgDeleteDisabled, rectDeleteButton);
                    graphics.DrawString(DELETE, font, Brushes.Gray, rectDeleteButtonText);
                }
            }
        }

        /// <summary>
        /// Callback signature shared by every link event; its only argument is the grid row index
        /// taken from the mouse event.
        /// </summary>
        public delegate void ActionClickDelegate(int rowIndex);

    }
}
