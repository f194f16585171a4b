namespace Elmelio.Dts.Design
{
	using System;

	using System.Windows.Forms;

	/// <summary>
	/// This class is used to dispay a modal form which shows details of the exception.
	/// </summary>
	public class ExceptionMessageBox
	{
		/// <summary>
		/// This class is used to display a Winforms Message box which allows the display of an exception object providing 
		/// a better indication of validation errors.
		/// </summary>
		/// <param name="owner">The form which is the owner of the window.</param>
		/// <param name="text">The main text to display in the Message box.</param>
		/// <param name="exception">The retult of an exception.</param>
		/// <returns>The result of the message box.</returns>
		public static DialogResult Show(IWin32Window owner, string text, Exception exception)
		{
			// Uses "Unexpected Error" as the caption and shows an OK-only box with the Hand icon.
			return Show(owner, text, exception, "Unexpected Error");
		}

		/// <summary>
		/// This class is used to display a Winforms Message box which allows the display of an exception object providing 
		/// a better indication of validation errors.
		/// </summary>
		/// <param name="owner">The form which is the owner of the window.</param>
		/// <param name="text">The main text to display in the Message box.</param>
		/// <param name="exception">The retult of an exception.</param>
		/// <param name="caption">The message title bar caption.</param>
		/// <returns>The result of the message box.</returns>
		public static DialogResult Show(IWin32Window owner, string text, Exception exception, string caption)
		{
			// The exception is formatted with ToString, so the box shows its type, message, stack
			// trace and any inner exceptions below the caller's text, after one blank line.
			string message = string.Format("{0}\r\n\r\n{1}", text, exception);
			return MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// This class is used to display a Winforms Message box which allows the display of an exception object.
		/// </summary>
		/// <param name="owner">The form which is the owner of the window.</param>
		/// <param name="exception">The retult of an exception.</param>
		/// <returns>The result of the message box.</returns>
		public static DialogResult Show(IWin32Window owner, Exception exception)
		{
			// Shows only the exception text, with no leading message.
			return Show(owner, exception, "Unexpected Error");
		}

		/// <summary>
		/// This class is used to display a Winforms Message box which allows the display of an exception object.
		/// </summary>
		/// <param name="owner">The form which is the owner of the window.</param>
		/// <param name="exception">The retult of an exception.</param>
		/// <param name="caption">The message title bar caption.</param>
		/// <returns>The result of the message box.</returns>
		public static DialogResult Show(IWin32Window owner, Exception exception, string caption)
		{	
			// The exception must not be null here, because ToString is called on it directly. The
			// overloads that take text instead format a null exception as an empty string.
			return MessageBox.Show(owner, exception.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// This class is used to display a Winforms Message box which allows the display of an exception object providing 
		/// a better indication of validation errors.
		/// </summary>
		/// <param name="owner">The form which is the owner of the window.</param>
		/// <param name="text">The main text to display in the Message box.</param>
		/// <param name="exception">The retult of an exception.</param>
		/// <param name="buttons">One of the MessageBoxButtons values that specifies which buttons to display in the message box. </param>
		/// <param name="symbol">One of the MessageBoxIcon values that specifies which icon to display in the message box. </param>
		/// <param name="defaultButton">One of the MessageBoxDefaultButton values that specifies the default button for the message box. </param>
		/// <returns>One of the DialogResult values.</returns>
		public static DialogResult Show(IWin32Window owner, string text, Exception exception, MessageBoxButtons buttons, MessageBoxIcon symbol, MessageBoxDefaultButton defaultButton)
		{
			string message = string.Format("{0}\r\n\r\n{1}", text, exception);
			// This overload always uses the fixed "Unexpected Error" caption; the caller chooses
			// only the buttons, icon and default button.
			return MessageBox.Show(owner, message, "Unexpected Error", buttons, symbol, defaultButton);
		}
	}
}
