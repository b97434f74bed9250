/*
 * IP entry of four octet boxes. In RangeMode two more boxes follow a dash: the third and fourth
 * octets of the range's end, so IPOctets then holds six octets. Every edit raises IPChanged, and a
 * key pressed in a box also reaches this control's own KeyDown (Enter applies the log filter).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvilor.SiteKeeper.Controls
{
    public class IPAddressControl : UserControl
    {
        public delegate void IPChangedDelegate();
        public event IPChangedDelegate IPChanged;

        private readonly TextBox[] boxes = new TextBox[6];
        private readonly Label[] separators = new Label[5];
        private bool rangeMode = false;

        public IPAddressControl()
        {
            SuspendLayout();
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i] = new TextBox { BorderStyle = BorderStyle.None, MaxLength = 3, TextAlign = HorizontalAlignment.Center, TabIndex = i };
                boxes[i].TextChanged += (o, e) => { if (IPChanged != null) IPChanged(); };
                boxes[i].KeyPress += box_KeyPress;
                boxes[i].KeyDown += (o, e) => OnKeyDown(e);
                Controls.Add(boxes[i]);
            }
            for (int i = 0; i < separators.Length; i++)
            {
                separators[i] = new Label { Text = i == 3 ? "-" : ".", AutoSize = false, TextAlign = ContentAlignment.MiddleCenter, Width = 6 };
                Controls.Add(separators[i]);
            }
            RangeMode = false;
            ResumeLayout();
        }

        /// <summary>
        /// The address of the first four boxes; "..." when they are empty.
        /// </summary>
        public string IP
        {
            get { return string.Join(".", boxes.Take(4).Select(x => x.Text.Trim())); }
            set
            {
                string[] octets = (value ?? string.Empty).Split('.');
                for (int i = 0; i < 4; i++)
                {
                    boxes[i].Text = i < octets.Length ? octets[i].Trim() : string.Empty;
                }
            }
        }

        /// <summary>
        /// The octets as typed (empty when a box is empty); in RangeMode the range's end third and
        /// fourth octets follow the first four.
        /// </summary>
        public List<string> IPOctets
        {
            get { return boxes.Take(rangeMode ? 6 : 4).Select(x => x.Text.Trim()).ToList(); }
        }

        public bool RangeMode
        {
            get { return rangeMode; }
            set
            {
                rangeMode = value;
                boxes[4].Visible = boxes[5].Visible = separators[3].Visible = separators[4].Visible = value;
                PerformLayout();
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutBoxes();
        }

        private void LayoutBoxes()
        {
            int count = rangeMode ? 6 : 4;
            int width = Math.Max(1, (ClientSize.Width - (count - 1) * separators[0].Width) / count);
            int x = 0;
            for (int i = 0; i < count; i++)
            {
                boxes[i].SetBounds(x, (ClientSize.Height - boxes[i].Height) / 2, width, boxes[i].Height);
                x += width;
                if (i < count - 1)
                {
                    separators[i].SetBounds(x, 0, separators[i].Width, ClientSize.Height);
                    x += separators[i].Width;
                }
            }
        }

        private void box_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits only; a dot moves on to the next box.
            if (e.KeyChar == '.')
            {
                int index = Array.IndexOf(boxes, sender);
                if (index + 1 < (rangeMode ? 6 : 4)) boxes[index + 1].Focus();
                e.Handled = true;
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }
}
