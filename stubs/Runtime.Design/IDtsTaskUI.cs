// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime.Design): only the members the Elmelio code calls.
using System;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Dts.Runtime.Design
{
    /// <summary>
    /// A task's editor as the designer uses it: the class named by the task's UITypeName. The
    /// designer calls Initialize with the task's host and its own services, then shows GetView();
    /// New and Delete tell the editor that the task was added to or removed from the package.
    /// </summary>
    public interface IDtsTaskUI
    {
        void Initialize(TaskHost taskHost, IServiceProvider serviceProvider);

        ContainerControl GetView();

        void New(IWin32Window parentWindow);

        void Delete(IWin32Window parentWindow);
    }
}
