using System.Drawing;
using System.Windows.Forms;

namespace MainPage
{
    /// <summary>
    /// The look of the tray menu.
    /// </summary>
    internal static class GridStrip
    {
        /// <summary>
        /// Paints the menu, its drop-downs and every item dark, so the WhiteSmoke item text stays
        /// readable, and sets the item under the pointer apart with a lighter background.
        /// </summary>
        internal class GridStripRenderer : ToolStripRenderer
        {
            private static readonly Color MenuBack = Color.FromArgb(32, 32, 32);
            private static readonly Color ItemHover = Color.FromArgb(80, 80, 80);

            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                using (SolidBrush brush = new SolidBrush(MenuBack))
                {
                    e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.ToolStrip.Size));
                }
            }

            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                using (SolidBrush brush = new SolidBrush(e.Item.Selected ? ItemHover : MenuBack))
                {
                    e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
                }
            }

            // The arrow of the device drop-down takes the colour of the item text.
            protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
            {
                e.ArrowColor = Color.WhiteSmoke;
                base.OnRenderArrow(e);
            }
        }
    }
}
