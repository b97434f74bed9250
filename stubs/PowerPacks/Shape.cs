// Stand-in for Microsoft.VisualBasic.PowerPacks (not available): the base of the shapes a ShapeContainer draws.
using System.Drawing;

namespace Microsoft.VisualBasic.PowerPacks
{
    public abstract class Shape
    {
        public string Name { get; set; }

        internal abstract void Draw(Graphics g, Color color);
    }
}
