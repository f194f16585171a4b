/*
 * Links a data flow component to its editor dialog. Initialize must run before Edit, because Edit
 * hands the stored metadata and service provider to a new form. Edit returns true only when that
 * dialog closes with OK. The Delete, Help and New hooks do nothing.
 */
using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Elmelio.Dts.Design;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Pipeline.Design;
namespace Elmelio.Dts.Pipeline.ChecksumTransform
{
    public sealed class ChecksumTransformUI : IDtsComponentUI
    {
        /// <summary>
        /// Stays null until Initialize runs; Edit passes it on as is.
        /// </summary>
        private IDTSComponentMetaData100 _dtsComponentMetaData;
        private IServiceProvider _serviceProvider;

        public ChecksumTransformUI()
        {
        }

        public void Delete(IWin32Window parentWindow)
        {
        }

        public bool Edit(IWin32Window parentWindow, Variables variables, Connections connections)
        {
            try
            {
                ChecksumTransformUIForm form = new ChecksumTransformUIForm();
                form.Initialize(_dtsComponentMetaData, _serviceProvider);
                // Modal, so Edit blocks here until the user closes the form.
                DialogResult result = form.ShowDialog(parentWindow);
                form.Dispose();
                if (result == DialogResult.OK)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure in creating, initializing or showing the form is reported here, and
                // Edit returns false instead of throwing.
                ExceptionMessageBox.Show(parentWindow, ex);
            }
            return false;
        }

        public void Help(IWin32Window parentWindow)
        {
        }

        [CLSCompliant(false)]
        public void Initialize(IDTSComponentMetaData100 dtsComponentMetadata, IServiceProvider serviceProvider)
        {
            _dtsComponentMetaData = dtsComponentMetadata;
            _serviceProvider = serviceProvider;
        }

        public void New(IWin32Window parentWindow)
        {
        }
    }
}
