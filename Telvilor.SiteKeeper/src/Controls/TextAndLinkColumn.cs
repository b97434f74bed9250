/*
 * Grid column whose cell template is a TextAndLinkCell; the column subscribes to the template's
 * link-click event and raises it again as its own LinkClickEvent with the clicked row index.
 */
using System.Windows.Forms;

namespace Telvilor.SiteKeeper.Controls
{
    public class TextAndLinkColumn : DataGridViewTextBoxColumn
    {
       
        public event TextAndLinkCell.LinkClickDelegate LinkClickEvent;
        private TextAndLinkCell TextAndLinkCellTemplate
        {
            get
            {
                return this.CellTemplate as TextAndLinkCell;
            }
        }
        //---------------------------------------------
        public TextAndLinkColumn()
        {
            TextAndLinkCell cell = new TextAndLinkCell();
            // The grid creates row cells by cloning this template, and TextAndLinkCell.Clone
            // copies this subscription, so clicks in every row reach this column's handler.
            cell.LinkClickEvent += cell_LinkClickEvent;
            this.CellTemplate = cell;
        }

        private void cell_LinkClickEvent(int rowIndex)
        {
            if (LinkClickEvent != null)
                LinkClickEvent(rowIndex);   
        }

        //---------------------------------------------
        public override object Clone()
        {
            // The copy is given the same subscribers as this column.
            TextAndLinkColumn col = base.Clone() as TextAndLinkColumn;
            col.LinkClickEvent = LinkClickEvent;
           return col;
        }

     
    }
}
