// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Runtime): only the members the Elmelio code calls.
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>The host application object; here only its data type descriptions.</summary>
    public class Application
    {
        /// <summary>Describes a pipeline data type: a readable name and the enum name, e.g. DT_I4.</summary>
        public DataTypeInfo DataTypeInfoFromDataType(DataType dataType)
        {
            return new DataTypeInfo(DescribeDataType(dataType), dataType.ToString());
        }

        private static string DescribeDataType(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.DT_BOOL: return "Boolean";
                case DataType.DT_CY: return "currency";
                case DataType.DT_DATE: return "date";
                case DataType.DT_DBDATE: return "database date";
                case DataType.DT_DBTIME: return "database time";
                case DataType.DT_DBTIMESTAMP: return "database timestamp";
                case DataType.DT_DECIMAL: return "decimal";
                case DataType.DT_NUMERIC: return "numeric";
                case DataType.DT_I1: return "single-byte signed integer";
                case DataType.DT_I2: return "two-byte signed integer";
                case DataType.DT_I4: return "four-byte signed integer";
                case DataType.DT_I8: return "eight-byte signed integer";
                case DataType.DT_UI1: return "single-byte unsigned integer";
                case DataType.DT_UI2: return "two-byte unsigned integer";
                case DataType.DT_UI4: return "four-byte unsigned integer";
                case DataType.DT_UI8: return "eight-byte unsigned integer";
                case DataType.DT_R4: return "float";
                case DataType.DT_R8: return "double-precision float";
                case DataType.DT_STR: return "string";
                case DataType.DT_WSTR: return "Unicode string";
                case DataType.DT_TEXT: return "text stream";
                case DataType.DT_NTEXT: return "Unicode text stream";
                // Any type not listed above gets its enum name as its TypeName, whereas SSIS
                // describes every data type in words.
                default: return dataType.ToString();
            }
        }
    }

    public class DataTypeInfo
    {
        internal DataTypeInfo(string typeName, string typeEnumName)
        {
            TypeName = typeName;
            TypeEnumName = typeEnumName;
        }

        public string TypeName { get; private set; }

        public string TypeEnumName { get; private set; }
    }
}
