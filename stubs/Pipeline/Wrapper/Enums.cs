// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline.Wrapper); not the real product.
namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// How an input uses an upstream column; UT_IGNORED means not selected.
    /// </summary>
    public enum DTSUsageType
    {
        UT_IGNORED,
        UT_READONLY,
        UT_READWRITE
    }

    public enum DTSValidationStatus
    {
        VS_ISVALID,
        VS_ISBROKEN,
        VS_NEEDSNEWMETADATA
    }

    public enum DTSInsertPlacement
    {
        IP_BEFORE,
        IP_AFTER
    }

    public enum DTSCustomPropertyExpressionType
    {
        CPET_NONE,
        CPET_NOTIFY
    }

    public enum DTSRowDisposition
    {
        RD_NotUsed,
        RD_IgnoreFailure,
        RD_RedirectRow,
        RD_FailComponent
    }
}
