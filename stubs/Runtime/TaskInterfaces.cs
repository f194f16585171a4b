// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
using System.Xml;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>Events a task raises while it validates or runs; the host records or shows them.</summary>
    public interface IDTSComponentEvents
    {
        void FireError(int errorCode, string subComponent, string description, string helpFile, int helpContext);

        void FireWarning(int warningCode, string subComponent, string description, string helpFile, int helpContext);

        /// <summary>Raises an event the task registered in EventInfos, with its arguments.</summary>
        void FireCustomEvent(string eventName, string eventText, ref object[] arguments, string subComponent, ref bool fireAgain);

        /// <summary>True when the host asks the task to stop.</summary>
        bool FireQueryCancel();
    }

    /// <summary>Events passed to a task while it is initialized, saved or loaded.</summary>
    public interface IDTSInfoEvents
    {
    }

    /// <summary>The host's log, passed to a task.</summary>
    public interface IDTSLogging
    {
    }

    /// <summary>A task that saves and loads its own XML inside the package.</summary>
    public interface IDTSComponentPersist
    {
        void SaveToXML(XmlDocument doc, IDTSInfoEvents infoEvents);

        void LoadFromXML(XmlElement node, IDTSInfoEvents infoEvents);
    }

    /// <summary>A task that offers breakpoints to the host's debugger.</summary>
    public interface IDTSBreakpointSite
    {
        void AcceptBreakpointManager(BreakpointManager breakpointManager);

        bool DebugMode { get; set; }
    }

    /// <summary>A task the host can suspend and resume while it runs.</summary>
    public interface IDTSSuspend
    {
        bool SuspendRequired { get; set; }

        void SuspendExecution();

        void ResumeExecution();
    }
}
