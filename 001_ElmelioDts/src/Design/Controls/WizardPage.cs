using System.Drawing;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// How a <see cref="WizardPage"/> draws its frame.
    /// </summary>
    public enum WizardPageStyle
    {
        /// <summary>
        /// A white header with title, description and the wizard's header image.
        /// </summary>
        Standard,
        /// <summary>
        /// The wizard's welcome image down the left, a large title and the description beside it.
        /// </summary>
        Welcome,
        /// <summary>
        /// Drawn as Welcome, for the closing page.
        /// </summary>
        Finish
    }

    /// <summary>
    /// One page of a <see cref="Wizard"/>; its controls sit below the header (Standard) or to the
    /// right of the image strip (Welcome, Finish).
    /// </summary>
    public class WizardPage : Panel
    {
        #region Private fields

        private const int HeaderHeight = 64;
        private const int StripWidth = 164;

        private string _title = "";
        private string _description = "";
        private WizardPageStyle _style = WizardPageStyle.Standard;

        #endregion

        public WizardPage()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        #region Properties

        public string Title
        {
            get { return _title; }
            set { _title = value; Invalidate(); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; Invalidate(); }
        }

        /// <summary>
        /// Welcome and Finish pages take the window colour, standard pages the control colour.
        /// </summary>
        public WizardPageStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                BackColor = value == WizardPageStyle.Standard ? SystemColors.Control : SystemColors.Window;
                Invalidate();
            }
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Wizard wizard = Parent as Wizard;

            if (_style == WizardPageStyle.Standard)
            {
                g.FillRectangle(SystemBrushes.Window, 0, 0, Width, HeaderHeight);
                g.DrawLine(SystemPens.ControlDark, 0, HeaderHeight, Width, HeaderHeight);
                g.DrawLine(SystemPens.ControlLightLight, 0, HeaderHeight + 1, Width, HeaderHeight + 1);
                using (Font titleFont = new Font(Font, FontStyle.Bold))
                {
                    g.DrawString(_title, titleFont, SystemBrushes.WindowText, 16, 12);
                }
                g.DrawString(_description, Font, SystemBrushes.WindowText, new RectangleF(32, 32, Width - 112, HeaderHeight - 32));
                if (wizard != null && wizard.HeaderImage != null)
                {
                    Image image = wizard.HeaderImage;
                    g.DrawImage(image, Width - 16 - image.Width, (HeaderHeight - image.Height) / 2, image.Width, image.Height);
                }
            }
            else
            {
                g.FillRectangle(SystemBrushes.ActiveCaption, 0, 0, StripWidth, Height);
                if (wizard != null && wizard.WelcomeImage != null)
                    g.DrawImage(wizard.WelcomeImage, 0, 0, StripWidth, Height);
                using (Font titleFont = new Font(Font.FontFamily, 14f, FontStyle.Bold))
                {
                    g.DrawString(_title, titleFont, SystemBrushes.WindowText, new RectangleF(StripWidth + 20, 16, Width - StripWidth - 32, 30));
                }
                g.DrawString(_description, Font, SystemBrushes.WindowText, new RectangleF(StripWidth + 20, 48, Width - StripWidth - 32, 30));
            }
        }
    }
}
