using System.Drawing;
using System.Windows.Forms;

namespace videoGenerator.forms
{
    /// <summary>
    /// Shows one frame's bitmap scaled to the window; dragging with the left mouse button draws on
    /// that same bitmap with a red pen 2 px wide, so the frame keeps what was drawn.
    /// </summary>
    public class DrawImage : Form
    {
        private Bitmap bitmap;
        private Pen pen;
        private Point lastPoint;

        public DrawImage(Bitmap bitmap)
        {
            this.bitmap = bitmap;
            pen = new Pen(Color.Red, 2f);
            DoubleBuffered = true;
            ClientSize = new Size(bitmap.Width / 2, bitmap.Height / 2);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(bitmap, ClientRectangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            lastPoint = ToBitmapPoint(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Point point = ToBitmapPoint(e.Location);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.DrawLine(pen, lastPoint, point);
            }
            lastPoint = point;
            Invalidate();
        }

        /// <summary>
        /// A point in the window, where the bitmap is scaled to the client area, to a point in the
        /// bitmap.
        /// </summary>
        private Point ToBitmapPoint(Point point)
        {
            return new Point(point.X * bitmap.Width / ClientSize.Width, point.Y * bitmap.Height / ClientSize.Height);
        }
    }
}
