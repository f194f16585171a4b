// Stands in for the SSIS host API (not the real product): the designer namespace that RegisterWizard.cs and
// DtsUIPropertyGridObjectBase.cs import; nothing of it is used, so it only has to exist.
namespace Microsoft.DataTransformationServices.Design { internal static class NamespacePlaceholder { } }
