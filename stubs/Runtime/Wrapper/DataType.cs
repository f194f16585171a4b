// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime.Wrapper); not the real product.
namespace Microsoft.SqlServer.Dts.Runtime.Wrapper
{
    /// <summary>
    /// Data types of pipeline columns.
    /// </summary>
    public enum DataType
    {
        DT_BOOL,
        DT_CY,
        DT_DATE,
        DT_DBDATE,
        DT_DBTIME,
        DT_DBTIMESTAMP,
        DT_DECIMAL,
        DT_I1,
        DT_I2,
        DT_I4,
        DT_I8,
        DT_NTEXT,
        DT_NUMERIC,
        DT_R4,
        DT_R8,
        DT_STR,
        DT_TEXT,
        DT_UI1,
        DT_UI2,
        DT_UI4,
        DT_UI8,
        DT_WSTR
    }
}
