using System.Drawing;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// Provides a real Panel so that we can have the backcolor property which sits on the 
    /// control base class
    /// </summary>
    public class ImageControl : Panel
    {
        #region Members
        private Color _imageTransparency;
        /// <summary>
        /// Keeps the unprocessed image, so a new transparency colour is applied to the original and
        /// not to an already keyed copy.
        /// </summary>
        private Image _backgroundImageOriginal;
        #endregion
        #region Rendering methods
        /// <summary>
        /// Overwrites any size set before the control is created.
        /// </summary>
        protected override void OnCreateControl()
        {
            // Default size
            Size = new Size(16, 16);
            base.OnCreateControl();
        }
        #endregion
        #region Properties
        public Color ImageTransparency
        {
            get { return _imageTransparency; }
            set { _imageTransparency = value; MakeTransparent(); Invalidate(); }
        }
        public override Image BackgroundImage
        {
            get
            {
                // Returns the processed copy, not the image that was assigned.
                return base.BackgroundImage;
            }
            set
            {
                _backgroundImageOriginal = value;
                MakeTransparent();
                Invalidate();
            }
        }
        #endregion
        #region Methods
        private void MakeTransparent()
        {
            // The keyed copy made last time is this control's own, so it is released here.
            Image previousCopy = base.BackgroundImage;
            if (previousCopy != null)
                previousCopy.Dispose();
            if (_backgroundImageOriginal == null)
            {
                base.BackgroundImage = null;
                return;
            }
            // Works on a copy, so the assigned image itself is never altered.
            Bitmap t = new Bitmap(_backgroundImageOriginal);
            t.MakeTransparent(_imageTransparency);
            base.BackgroundImage = t;
        }
        #endregion
    }
}
