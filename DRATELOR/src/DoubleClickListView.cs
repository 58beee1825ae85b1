/*
 * A ListView that swaps its mouse-down handling for a custom event and exposes the user32
 * ShowScrollBar import.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DRATELOR
{
    public class DoubleClickListView : ListView
    {
        public event EventHandler<MouseEventArgs> OnMouseLeftDown;

        public DoubleClickListView()
        {

        }

        [DllImport("user32.dll")]
        public static extern int ShowScrollBar(IntPtr hWnd, int iBar, int bShow);

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Raised for any button, and base.OnMouseDown is skipped, so the standard MouseDown
            // event never fires.
            if (this.OnMouseLeftDown != null)
            {
                this.OnMouseLeftDown(this, e);
            }
        }
    }
}
