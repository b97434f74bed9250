/*
 * Grid column whose ActionCell template raises seven kinds of button clicks. Each one is raised
 * again through the matching column event with the row index, so a grid owner subscribes to the
 * column rather than to individual cells. The template's handlers are attached once in the
 * constructor, and Clone passes the column's subscribers on to the copy.
 */
using System.Windows.Forms;

namespace Telvilor.SiteKeeper.Controls
{
    public class ActionColumn : DataGridViewTextBoxColumn
    {
        public event ActionCell.ActionClickDelegate MessageClick;
        public event ActionCell.ActionClickDelegate WebAccesClick;
        public event ActionCell.ActionClickDelegate OffButtonClick;
        public event ActionCell.ActionClickDelegate DeleteClick;
        public event ActionCell.ActionClickDelegate OnButtonClick;
        public event ActionCell.ActionClickDelegate PasswordClick;
        public event ActionCell.ActionClickDelegate RefreshClick;

        private ActionCell ActionCellTemplate
        {
            get { return this.CellTemplate as ActionCell; }
        }

        //---------------------------------------------
        public ActionColumn()
        {
            // Each cell event is routed to one forwarding handler below.
            ActionCell actionCell = new ActionCell();
            actionCell.MessageClick += actionCell_MessageClick;
            actionCell.WebAccessClick += actionCell_WebAccessClick;
            actionCell.OnButtonClick += actionCell_OnButtonClick;
            actionCell.OffButtonClick += actionCell_OffButtonClick;
            actionCell.DeleteClick += actionCell_DeleteClick;
            actionCell.PasswordClick += actionCell_PasswordClick;
            actionCell.RefreshClick += actionCell_RefreshClick;
            this.CellTemplate = actionCell;
        }

        //---------------------------------------------
        public override object Clone()
        {
            // The base clone copies the column settings, and the column events are then reassigned
            // so the copy notifies the same subscribers.
            ActionColumn col = base.Clone() as ActionColumn;
            col.MessageClick = MessageClick;
            col.WebAccesClick = WebAccesClick;
            col.OffButtonClick = OffButtonClick;
            col.OnButtonClick = OnButtonClick;
            col.DeleteClick = DeleteClick;
            col.PasswordClick = PasswordClick;
            col.RefreshClick = RefreshClick;
            return col;
        }

        /// <summary>
        /// Forwards only when the matching column event has a subscriber; otherwise the click is
        /// dropped.
        /// </summary>
        void actionCell_MessageClick(int rowIndex)
        {
            if (MessageClick != null)
                MessageClick(rowIndex);
        }

        /// <summary>
        /// The cell's WebAccessClick is forwarded to the column event spelled WebAccesClick.
        /// </summary>
        void actionCell_WebAccessClick(int rowIndex)
        {
            if (WebAccesClick != null)
                WebAccesClick(rowIndex);
        }
        void actionCell_PasswordClick(int rowIndex)
        {
            if (PasswordClick != null)
                PasswordClick(rowIndex);
        }

        void actionCell_DeleteClick(int rowIndex)
        {
            if (DeleteClick != null)
                DeleteClick(rowIndex);
        }

        void actionCell_OffButtonClick(int rowIndex)
        {
            if (OffButtonClick != null)
                OffButtonClick(rowIndex);
        }

        void actionCell_OnButtonClick(int rowIndex)
        {
            if (OnButtonClick != null)
                OnButtonClick(rowIndex);
        }

        void actionCell_RefreshClick(int rowIndex)
        {
            if (RefreshClick != null)
                RefreshClick(rowIndex);
        }

    

    }
}
