using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

namespace Elmelio.Dts.Design.PropertyGridUtils
{
    /// <summary>
    /// A specialized UI expression editor.
    /// </summary>
    internal sealed class DtsPropertyExpressionTypeEditor : DtsExpressionTypeEditor
    {
        /// <summary>
        /// Supports painting a representation of a value using the specified
        /// System.Drawing.Design.PaintValueEventArgs.
        /// </summary>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Paints a representation of the value of a given object to
        /// a specified canvas.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            // The gradient runs from the top-left to the bottom-right of the cell, white to sky
            // blue.
            LinearGradientBrush back = new LinearGradientBrush(new Point(0, 0), new Point(e.Bounds.Width, e.Bounds.Height),
            Color.White, Color.SkyBlue);
            e.Graphics.FillRectangle(back, e.Bounds);
            back.Dispose();
            back = null;

            SolidBrush brush = new SolidBrush(Color.Black);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            // Font height is 80% of the cell height in pixels, e.g. a 20 px high cell gives a 16
            // px font.
            Font drawFont = new Font(FontFamily.GenericSerif, (float)(e.Bounds.Height * 0.80), FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Pixel);
            // Centre alignment around Width/2 + 1 centres the marker horizontally; a 20 px wide
            // cell puts its middle at x = 11.
            e.Graphics.DrawString("fx", drawFont, brush, new PointF(e.Bounds.Width / 2 + 1, e.Bounds.Height / 2 - drawFont.Height / 2 - 1), format);
            brush.Dispose();
            brush = null;
            drawFont.Dispose();
            drawFont = null;
            format.Dispose();
            format = null;
        }
    }
}
