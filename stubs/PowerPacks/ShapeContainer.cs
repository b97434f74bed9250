// Stand-in for Microsoft.VisualBasic.PowerPacks (not available): a control that draws its shapes in its own foreground colour.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public class ShapeContainer : Control
    {
        private readonly List<Shape> shapes = new List<Shape>();

        public ShapeContainer()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public List<Shape> Shapes { get { return shapes; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Shape shape in shapes)
                shape.Draw(e.Graphics, ForeColor);
        }
    }
}
