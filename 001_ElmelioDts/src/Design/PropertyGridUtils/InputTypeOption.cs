namespace Elmelio.Dts.Design.PropertyGridUtils
{
    /// <summary>
    /// Where a property's value comes from. Connection, Variable and Direct share their numbers
    /// with ControlInputType, because DtsInputTypeEditor passes the number on to the editor control.
    /// Mixed means another property chooses among them.
    /// </summary>
    public enum InputTypeOption
    {
        Connection = 0,
        Variable = 1,
        Direct = 2,
        Mixed = 3
    }
}
