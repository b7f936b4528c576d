/*
 * A Panel with a switch that drops paint messages, so callers can rebuild child controls between
 * BeginUpdate and EndUpdate without visible redrawing.
 */
using System;
using System.Windows.Forms;

namespace HaloMap
{
    public class HaloPanel : Panel
    {
        private const int WM_PAINT = 0x000F;

        private Boolean paint = true;

        public HaloPanel()
            : base()
        { 
            BackColor = System.Drawing.Color.Transparent;
            Padding = new Padding(3);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;
        }
        public void BeginUpdate() { paint = false; }

        public void EndUpdate() { paint = true; }

        protected override void WndProc(ref System.Windows.Forms.Message m) 
        {
            // While painting is suspended, WM_PAINT is answered with a zero result and is not
            // passed on to the base handler.
            if (m.Msg == WM_PAINT) 
            {
                if (paint) 
                {
                    base.WndProc(ref m);
                } 
                else 
                {
                    m.Result = IntPtr.Zero;
                }
            } 
            else 
            {
                base.WndProc(ref m);
            }
        }
    }
}
