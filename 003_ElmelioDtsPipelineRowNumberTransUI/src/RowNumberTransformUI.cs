/*
 * Connects the designer to the row number editor. Initialize stores the component metadata and
 * service provider. Edit later passes them, with the package's variables, to a new
 * RowNumberTransformUIForm shown modally. New, Delete and Help do nothing.
 */
using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Elmelio.Dts.Design;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Pipeline.Design;
namespace Elmelio.Dts.Pipeline.RowNumberTransform
{
    /// <summary>
    /// Design-time editor for the row number step, named by RowNumberTransform's UITypeName.
    /// </summary>
    public sealed class RowNumberTransformUI : IDtsComponentUI
    {
        /// <summary>
        /// Set by Initialize, which must run before Edit, because Edit passes both fields on as
        /// they are.
        /// </summary>
        private IDTSComponentMetaData100 _dtsComponentMetaData;
        private IServiceProvider _serviceProvider;

        public RowNumberTransformUI()
        {
        }

        public void Delete(IWin32Window parentWindow)
        {
        }

        public bool Edit(IWin32Window parentWindow, Variables variables, Connections connections)
        {
            try
            {
                RowNumberTransformUIForm form = new RowNumberTransformUIForm();
                form.Initialize(_dtsComponentMetaData, _serviceProvider, variables);
                // Shown modally with the designer window as owner. The form writes the properties
                // itself on OK, so Edit only reports the result.
                DialogResult result = form.ShowDialog(parentWindow);
                form.Dispose();
                // True tells the designer the component changed; Cancel or an exception gives
                // false.
                if (result == DialogResult.OK)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building or showing the form go to a message box instead of the
                // designer.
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
