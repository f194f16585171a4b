// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Design): only the members the Elmelio code calls.
using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;

namespace Microsoft.SqlServer.Dts.Pipeline.Design
{
    /// <summary>The editor of a data-flow component, named by its DtsPipelineComponent UITypeName.</summary>
    public interface IDtsComponentUI
    {
        void Initialize(IDTSComponentMetaData100 dtsComponentMetadata, IServiceProvider serviceProvider);

        /// <summary>Shows the editor; true when the user accepted the changes.</summary>
        bool Edit(IWin32Window parentWindow, Variables variables, Connections connections);

        void New(IWin32Window parentWindow);

        void Delete(IWin32Window parentWindow);

        void Help(IWin32Window parentWindow);
    }
}
