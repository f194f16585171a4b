using System;
using System.Drawing;
using System.Windows.Forms;
namespace Elmelio.Dts.Design.Controls
{
    public class MruComboBox : System.Windows.Forms.ComboBox
    {
        #region Methods
        /// <summary>
        /// Widens the drop-down to fit the longest item text, rounded to a whole pixel. It never
        /// narrows it, because the search starts at the control width. Example: an item measuring
        /// 212.6 px in a 150 px box gives DropDownWidth 213.
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            Graphics g = Graphics.FromHwnd(this.Handle);
            int longestWord = this.Width;
            // This is to calculate the Width of the long string
            for (int loop = 0; loop < Items.Count; loop++)
            {
                SizeF textSize = g.MeasureString(Items[loop].ToString(), this.Font);
                // Check if the ws width is longer then textbox's width
                if (Convert.ToInt32(textSize.Width) > longestWord)
                {
                    // if so then record track it
                    longestWord = Convert.ToInt32(textSize.Width);
                }
            }
            g.Dispose();
            // check if the width of text is wider than control width.
            if (this.Width < longestWord)
            {
                DropDownWidth = longestWord;
            }
            base.OnDropDown(e);
        }
        /// <summary>
        /// Gets the text of the currently selected item in the System.Windows.Forms.ComboBox.Items
        /// collection in the onUpdateText event. 
        /// </summary>
        public string SelectedText { get { return Text; } }
        /// <summary>
        /// Gets the value of the currently selected item, in the onUpdateText event,  in the System.Windows.Forms.ComboBox.Items collection
        /// </summary>
        public string SelectedValue { get { return Text; } }

        /// <summary>
        /// Reading the text also records it as the most recent entry, so each call can reorder or
        /// trim Items.
        /// </summary>
        public string GetText()
        {
            AddListItem(base.Text);
            return base.Text;
        }
        /// <summary>
        /// Adds a new item to the dropdown if it isn't already in the list
        /// </summary>
        /// <param name="newItem">The new string to add</param>
        private void AddListItem(string newItem)
        {
            if (string.IsNullOrEmpty(newItem))
                return;

            // Removes an empty entry so that it takes no slot under the MaxDropDownItems limit.
            Items.Remove(String.Empty);

            int index = Items.IndexOf(newItem);
            if (index == 0)
            {
                //do nothing if it is at the top of the list
            }
            else if (index > 0)
            {
                //if it is in the list, move it to the top
                Items.RemoveAt(index);
                Items.Insert(0, newItem);
            }
            else
            {
                //keep the list at MaxDropDownItems or less
                while (Items.Count >= MaxDropDownItems)
                {
                    Items.RemoveAt(Items.Count - 1);
                }
                //New item always goes at the top of the list
                Items.Insert(0, newItem);
            }

        }
        #endregion
    }
}
