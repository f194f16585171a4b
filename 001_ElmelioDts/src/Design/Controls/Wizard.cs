using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elmelio.Dts.Design.Controls
{
    /// <summary>
    /// A page-by-page wizard: shows one <see cref="WizardPage"/> at a time above a bar with Back,
    /// Next, Finish and Cancel buttons. BeforeSwitchPages may change the target page, so a handler
    /// can skip pages; AfterSwitchPages follows once the page is shown.
    /// </summary>
    public class Wizard : UserControl
    {
        #region Nested types

        public class AfterSwitchPagesEventArgs : EventArgs
        {
            private int _newIndex;

            public AfterSwitchPagesEventArgs(int newIndex)
            {
                _newIndex = newIndex;
            }

            public int NewIndex
            {
                get { return _newIndex; }
            }
        }

        public class BeforeSwitchPagesEventArgs : EventArgs
        {
            private int _oldIndex;
            private int _newIndex;

            public BeforeSwitchPagesEventArgs(int oldIndex, int newIndex)
            {
                _oldIndex = oldIndex;
                _newIndex = newIndex;
            }

            public int OldIndex
            {
                get { return _oldIndex; }
            }

            /// <summary>
            /// The page to switch to; a handler may change it.
            /// </summary>
            public int NewIndex
            {
                get { return _newIndex; }
                set { _newIndex = value; }
            }
        }

        public delegate void AfterSwitchPagesEventHandler(object sender, AfterSwitchPagesEventArgs e);

        public delegate void BeforeSwitchPagesEventHandler(object sender, BeforeSwitchPagesEventArgs e);

        #endregion
        #region Private fields

        private const int ButtonBarHeight = 48;

        private List<WizardPage> _pages = new List<WizardPage>();
        private int _selectedIndex = -1;
        private Image _headerImage;
        private Image _welcomeImage;
        private Button _buttonBack;
        private Button _buttonNext;
        private Button _buttonFinish;
        private Button _buttonCancel;

        #endregion
        #region Events

        public event AfterSwitchPagesEventHandler AfterSwitchPages;

        public event BeforeSwitchPagesEventHandler BeforeSwitchPages;

        /// <summary>
        /// Raised by the Cancel button; the wizard's form closes unless a handler cancels.
        /// </summary>
        public event CancelEventHandler Cancel;

        /// <summary>
        /// Raised by the Finish button before the wizard's form closes.
        /// </summary>
        public event EventHandler Finish;

        #endregion
        #region Constructor

        public Wizard()
        {
            _buttonBack = NewButton("< &Back");
            _buttonNext = NewButton("&Next >");
            _buttonFinish = NewButton("&Finish");
            _buttonCancel = NewButton("Cancel");
            Controls.AddRange(new Control[] { _buttonBack, _buttonNext, _buttonFinish, _buttonCancel });
            _buttonBack.Click += delegate { SwitchPages(_selectedIndex - 1); };
            _buttonNext.Click += delegate { Next(); };
            _buttonFinish.Click += new EventHandler(ButtonFinish_Click);
            _buttonCancel.Click += new EventHandler(ButtonCancel_Click);
            _buttonBack.Enabled = _buttonNext.Enabled = _buttonFinish.Enabled = false;
        }

        #endregion
        #region Properties

        /// <summary>
        /// The pages in the order the wizard walks them.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<WizardPage> Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// The page shown, or null before the wizard has loaded.
        /// </summary>
        [Browsable(false)]
        public WizardPage SelectedPage
        {
            get { return _selectedIndex < 0 ? null : _pages[_selectedIndex]; }
        }

        /// <summary>
        /// Drawn at the right of the header of standard pages.
        /// </summary>
        public Image HeaderImage
        {
            get { return _headerImage; }
            set { _headerImage = value; InvalidatePages(); }
        }

        /// <summary>
        /// Drawn down the left of Welcome and Finish pages.
        /// </summary>
        public Image WelcomeImage
        {
            get { return _welcomeImage; }
            set { _welcomeImage = value; InvalidatePages(); }
        }

        /// <summary>
        /// Reset on each page switch to whether a next page exists.
        /// </summary>
        [Browsable(false)]
        public bool NextEnabled
        {
            get { return _buttonNext.Enabled; }
            set { _buttonNext.Enabled = value; }
        }

        /// <summary>
        /// Reset on each page switch to whether a previous page exists.
        /// </summary>
        [Browsable(false)]
        public bool BackEnabled
        {
            get { return _buttonBack.Enabled; }
            set { _buttonBack.Enabled = value; }
        }

        #endregion
        #region Navigation

        /// <summary>
        /// Moves one page on, whatever NextEnabled says, through BeforeSwitchPages and
        /// AfterSwitchPages.
        /// </summary>
        public void Next()
        {
            if (_selectedIndex + 1 < _pages.Count)
                SwitchPages(_selectedIndex + 1);
        }

        private void SwitchPages(int newIndex)
        {
            BeforeSwitchPagesEventArgs before = new BeforeSwitchPagesEventArgs(_selectedIndex, newIndex);
            if (BeforeSwitchPages != null)
                BeforeSwitchPages(this, before);
            if (before.NewIndex < 0 || before.NewIndex >= _pages.Count)
                return;

            ShowPage(before.NewIndex);
            if (AfterSwitchPages != null)
                AfterSwitchPages(this, new AfterSwitchPagesEventArgs(before.NewIndex));
        }

        private void ShowPage(int index)
        {
            _selectedIndex = index;
            for (int i = 0; i < _pages.Count; i++)
            {
                if (_pages[i].Parent != this)
                    Controls.Add(_pages[i]);
                _pages[i].Visible = i == index;
            }
            PerformLayout();

            _buttonBack.Enabled = index > 0;
            _buttonNext.Enabled = index < _pages.Count - 1;
            _buttonFinish.Enabled = index == _pages.Count - 1;
        }

        private void ButtonFinish_Click(object sender, EventArgs e)
        {
            if (Finish != null)
                Finish(this, EventArgs.Empty);
            CloseForm(DialogResult.OK);
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();
            if (Cancel != null)
                Cancel(this, args);
            if (!args.Cancel)
                CloseForm(DialogResult.Cancel);
        }

        private void CloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }

        #endregion
        #region Layout and painting

        /// <summary>
        /// The first page is shown before Load is raised.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (_selectedIndex < 0 && _pages.Count > 0)
                ShowPage(0);
            base.OnLoad(e);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int barTop = Height - ButtonBarHeight;
            if (SelectedPage != null)
                SelectedPage.SetBounds(0, 0, Width, barTop);

            int top = barTop + (ButtonBarHeight - 23) / 2;
            _buttonCancel.Location = new Point(Width - 87, top);
            _buttonFinish.Location = new Point(Width - 168, top);
            _buttonNext.Location = new Point(Width - 255, top);
            _buttonBack.Location = new Point(Width - 330, top);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int barTop = Height - ButtonBarHeight;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, barTop, Width, barTop);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, barTop + 1, Width, barTop + 1);
        }

        private static Button NewButton(string text)
        {
            Button button = new Button();
            button.Text = text;
            button.Size = new Size(75, 23);
            return button;
        }

        private void InvalidatePages()
        {
            foreach (WizardPage page in _pages)
                page.Invalidate();
        }

        #endregion
    }
}
