namespace Microsoft.DataTransformationServices.Design { internal static class NamespacePlaceholder { } }
