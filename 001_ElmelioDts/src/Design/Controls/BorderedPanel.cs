#define TRACE

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// A panel but with a coloured border so you can easily tell where it is!
    /// </summary>
    public class BorderedPanel : Panel
    {
        private Color _borderColor = SystemColors.ControlDark;
        
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of <see cref="BorderedPanel"/>.
        /// </summary>
	    public BorderedPanel()
	    {
            InitializeComponent();
            // The native border is turned off so only the coloured border drawn in OnPaint is
            // visible.
            base.BorderStyle = BorderStyle.None;
            _borderColor = SystemColors.ControlDark;

            // These styles make OnPaint do all drawing in one double-buffered pass, so the border
            // does not flicker on resize.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Gets or sets the border color of the panel.
        /// </summary>
        /// <value>The color of the border.</value>
        [Category("Appearance"), Description("Border color for the panel")]
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
                // Repaints at once so a colour change shows without waiting for another paint.
                Invalidate();
            }
        }

        /// <summary>
        /// Paints the control
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the border is painted here; with UserPaint and AllPaintingInWmPaint set, no
            // background is drawn by this method. The base call raises Paint for subscribers.
            base.OnPaint(e);
            Pen p = new Pen(_borderColor);
            // The rectangle is inset by one pixel on every side and DrawRectangle spans width+1
            // pixels, so for a 100x50 panel it covers x 1 to 97 and y 1 to 47, leaving a one-pixel
            // gap inside the edge.
            e.Graphics.DrawRectangle(p, 1, 1, this.Width -1 - 2, this.Height -1 -2);
            p.Dispose();
        }

        /// <summary>
        /// trigger a redraw of the control
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnResize(EventArgs e)
        {
            // Invalidating on every resize redraws the whole border, otherwise stale border lines
            // would stay where the old edge was.
            Invalidate();
            base.OnResize(e);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
