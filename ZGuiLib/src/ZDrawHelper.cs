using System.Drawing;
using System.Windows.Forms;

namespace ZGuiLib
{
    /// <summary>
    /// 绘图辅助函数
    /// </summary>
    public static class ZDrawHelper
    {
        /// <summary>
        /// Draws a sunken 3D border around the rectangle.
        /// </summary>
        public static void DrawRectSunk2(Graphics g, Rectangle r)
        {
            ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
        }

        /// <summary>
        /// Draws a raised 3D border around the rectangle.
        /// </summary>
        public static void DrawRectRaised2(Graphics g, Rectangle r)
        {
            ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised);
        }
    }
}
