using System.Windows.Forms;
using System.Drawing;

namespace Elmelio.Dts.Design.Controls
{
	/// <summary>
	/// Control provides simple renders that allow transparent TextBox use on forms.
	/// <example>
	/// <code>
	/// // Create an instance of the ClearTextBox class
	/// ClearTextBox ctb = new ClearTextBox() ;
	/// 
	/// // Set required properties
	/// ctb.Anchor = AnchorStyles.Left | AnchorStyles.Right ;
	/// ctb.Location = new Point(95, 72) ;
	/// ctb.TabIndex = 0 ;
	/// ctb.Text = "this is my ClearTextBox" ;
	/// ctb.Size = new Size(200, 20) ;
	/// </code>
	/// </example>
	/// </summary>
	public class ClearTextBox : TextBox
	{
        #region constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ClearTextBox"></see> class. 
		/// </summary>
        public ClearTextBox()
		{
		}
        #endregion

        #region protected methods
		/// <summary>
		/// Overridden method. Suppresses painting of the background.
		/// </summary>
		/// <param name="pevent">An event that contains the event data.</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}
        #endregion

        #region private properties
		/// <summary>
		/// Private property that hides the base property. Gets or sets background color.
		/// </summary>
		private Color BackColor
        {
			// Private, so code using ClearTextBox cannot set BackColor through this type. The
			// value still reaches the base property, but the background paint is suppressed, so it
			// has no visible fill.
			get
            {
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}
        #endregion
	}
}
