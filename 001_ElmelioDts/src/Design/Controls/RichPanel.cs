/*
 * Paints a panel in two passes. OnPaintBackground fills the client area with a linear gradient.
 * OnPaint then draws an optional caption strip across the top, with its own gradient, an optional
 * 16-pixel icon and one line of text, and draws an optional border last so it sits over the
 * caption. Every property setter stores its value and calls Invalidate, so a change is repainted
 * straight away.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// The border a <see cref="RichPanel"/> draws.
    /// </summary>
    public enum PanelBorderStyle
    {
        /// <summary>
        /// One line of BorderWidth in BorderColor.
        /// </summary>
        Single
    }

    /// <summary>
    /// A panel with a gradient background, an optional border and an optional gradient caption
    /// carrying text and an icon.
    /// </summary>
    public class RichPanel : Panel
    {
        #region Private fields

        /// <summary>
        /// Defaults: a 1-pixel border in the system border colour, a flat background because both
        /// gradient ends are the same colour, and a 24-pixel caption shown without an icon.
        /// </summary>
        private Color _borderColor = SystemColors.ActiveBorder;
        private int _borderWidth = 1;
        private bool _showBorder = true;
        private PanelBorderStyle _style = PanelBorderStyle.Single;
        private Color _gradientStart = SystemColors.ControlLightLight;
        private Color _gradientEnd = SystemColors.ControlLightLight;
        private LinearGradientMode _gradientDirection = LinearGradientMode.Vertical;
        private bool _caption = true;
        private int _captionHeight = 24;
        private string _captionText = "";
        private Color _captionBeginColor = SystemColors.ActiveCaption;
        private Color _captionEndColor = SystemColors.GradientActiveCaption;
        private LinearGradientMode _captionGradientDirection = LinearGradientMode.Vertical;
        private StringAlignment _captionTextAlignment = StringAlignment.Near;
        private Color _captionTextColor = SystemColors.ActiveCaptionText;
        private Icon _panelIcon;
        private bool _showIcon;
        private bool _textAntialias = true;

        #endregion

        public RichPanel()
        {
            // ResizeRedraw repaints the whole panel on resize, since the gradients and the border
            // depend on its size. OptimizedDoubleBuffer draws off screen first to avoid flicker.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        #region Properties

        public Color BorderColor { get { return _borderColor; } set { _borderColor = value; Invalidate(); } }

        public int BorderWidth { get { return _borderWidth; } set { _borderWidth = value; Invalidate(); } }

        public bool ShowBorder { get { return _showBorder; } set { _showBorder = value; Invalidate(); } }

        public PanelBorderStyle Style { get { return _style; } set { _style = value; Invalidate(); } }

        public Color GradientStart { get { return _gradientStart; } set { _gradientStart = value; Invalidate(); } }

        public Color GradientEnd { get { return _gradientEnd; } set { _gradientEnd = value; Invalidate(); } }

        public LinearGradientMode GradientDirection { get { return _gradientDirection; } set { _gradientDirection = value; Invalidate(); } }

        public bool Caption { get { return _caption; } set { _caption = value; Invalidate(); } }

        public int CaptionHeight { get { return _captionHeight; } set { _captionHeight = value; Invalidate(); } }

        public string CaptionText { get { return _captionText; } set { _captionText = value; Invalidate(); } }

        public Color CaptionBeginColor { get { return _captionBeginColor; } set { _captionBeginColor = value; Invalidate(); } }

        public Color CaptionEndColor { get { return _captionEndColor; } set { _captionEndColor = value; Invalidate(); } }

        public LinearGradientMode CaptionGradientDirection { get { return _captionGradientDirection; } set { _captionGradientDirection = value; Invalidate(); } }

        public StringAlignment CaptionTextAlignment { get { return _captionTextAlignment; } set { _captionTextAlignment = value; Invalidate(); } }

        public Color CaptionTextColor { get { return _captionTextColor; } set { _captionTextColor = value; Invalidate(); } }

        /// <summary>
        /// Drawn at the left of the caption when ShowIcon is set.
        /// </summary>
        public Icon PanelIcon { get { return _panelIcon; } set { _panelIcon = value; Invalidate(); } }

        public bool ShowIcon { get { return _showIcon; } set { _showIcon = value; Invalidate(); } }

        public bool TextAntialias { get { return _textAntialias; } set { _textAntialias = value; Invalidate(); } }

        #endregion
        #region Painting

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // LinearGradientBrush throws on an empty rectangle, so a panel with no area paints
            // nothing.
            if (Width <= 0 || Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, _gradientStart, _gradientEnd, _gradientDirection))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            // The caption is drawn after base.OnPaint, over the background. A height of 0 or less
            // hides it, just as Caption set to false does.
            if (_caption && _captionHeight > 0 && Width > 0)
            {
                Rectangle captionRectangle = new Rectangle(0, 0, Width, _captionHeight);
                using (LinearGradientBrush brush = new LinearGradientBrush(captionRectangle, _captionBeginColor, _captionEndColor, _captionGradientDirection))
                {
                    g.FillRectangle(brush, captionRectangle);
                }
                int textLeft = 4;
                if (_showIcon && _panelIcon != null)
                {
                    // The 16-pixel icon is centred in the caption height: for a height of 24 its
                    // top is (24 - 16) / 2 = 4. The text then starts at 24, which is a 4-pixel
                    // margin, the 16-pixel icon and a 4-pixel gap.
                    g.DrawIcon(_panelIcon, new Rectangle(4, (_captionHeight - 16) / 2, 16, 16));
                    textLeft = 24;
                }
                g.TextRenderingHint = _textAntialias ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;
                using (StringFormat format = new StringFormat())
                using (Brush textBrush = new SolidBrush(_captionTextColor))
                {
                    format.Alignment = _captionTextAlignment;
                    format.LineAlignment = StringAlignment.Center;
                    // The text rectangle keeps 4 pixels clear on the right: on a 200-pixel panel
                    // with no icon it is 192 wide from x 4. The text is centred vertically and
                    // aligned across by CaptionTextAlignment, in the panel's Font.
                    g.DrawString(_captionText, Font, textBrush, new RectangleF(textLeft, 0, Width - textLeft - 4, _captionHeight), format);
                }
            }

            // The border is drawn last so it frames the caption too; a width of 0 or less draws
            // none.
            if (_showBorder && _borderWidth > 0)
            {
                using (Pen pen = new Pen(_borderColor, _borderWidth))
                {
                    // Inset keeps the whole pen width inside the rectangle. The -1 makes the right
                    // and bottom edges fall on the last visible pixel rather than one past it.
                    pen.Alignment = PenAlignment.Inset;
                    g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                }
            }
        }

        #endregion
    }
}
