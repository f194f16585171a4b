namespace Microsoft.DataTransformationServices.Design { internal static class NamespacePlaceholder { } }
namespace Microsoft.SqlServer.Dts.Design { internal static class NamespacePlaceholder { } }
