// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime.Wrapper); not the real product.
namespace Microsoft.SqlServer.Dts.Runtime.Wrapper
{
    /// <summary>
    /// The dispenser as a pipeline component sees it; Runtime.VariableDispenser implements it over
    /// the same variables (see Runtime.DtsConvert.GetExtendedInterface).
    /// </summary>
    public interface IDTSVariableDispenser100
    {
        bool Contains(string variable);

        void LockOneForRead(string variable, ref IDTSVariables100 variables);

        void LockOneForWrite(string variable, ref IDTSVariables100 variables);
    }

    /// <summary>
    /// Variables locked by a dispenser; Unlock releases the locks.
    /// </summary>
    public interface IDTSVariables100
    {
        IDTSVariable100 this[int index] { get; }

        int Count { get; }

        void Unlock();
    }

    public interface IDTSVariable100
    {
        object Value { get; set; }
    }
}
