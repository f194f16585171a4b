namespace Elmelio.Dts.Design
{
    /// <summary>
    /// Where a value comes from: a connection manager, a variable or the text typed in. The
    /// numbers match InputTypeOption (Connection, Variable, Direct), which is cast to this.
    /// </summary>
    public enum ControlInputType
    {
        Connection = 0,
        Variable = 1,
        DirectInput = 2,
        None = 3
    }
}
