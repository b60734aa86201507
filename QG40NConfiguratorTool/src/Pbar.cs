/*
 * Paints a vertical gradient bar from TopColor to BottomColor across Value percent of its client
 * width. Setting Value repaints at once, and double buffering with ResizeRedraw keeps the bar
 * redrawn without flicker when the panel changes size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CustomPbar
{
    /// <summary>
    /// Progress bar filled from TopColor to BottomColor over Value percent of its width.
    /// </summary>
    public class Pbar : Panel
    {
        private int value;

        public Color TopColor { get; set; } = Color.LightBlue;
        public Color BottomColor { get; set; } = Color.Blue;

        public Pbar()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public int Value
        {
            get => value;
            set
            {
                this.value = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Integer arithmetic truncates: on a 250-pixel panel, Value 33 gives 8250 / 100 = 82
            // pixels.
            int width = ClientSize.Width * value / 100;
            // LinearGradientBrush throws for a rectangle with zero width or height, so at Value 0
            // or on a collapsed panel only the background is painted.
            if (width > 0 && ClientSize.Height > 0)
            {
                using (Brush brush = new LinearGradientBrush(new Rectangle(0, 0, width, ClientSize.Height), TopColor, BottomColor, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, 0, 0, width, ClientSize.Height);
                }
            }
        }
    }
}
