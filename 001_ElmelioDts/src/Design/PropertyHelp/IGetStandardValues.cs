using System.ComponentModel;

namespace Elmelio.Dts.Design.PropertyHelp
{
    /// <summary>
    /// Supplies the drop-down list of a property shown in a grid; a null list means none.
    /// </summary>
    public interface IGetStandardValues
    {
        TypeConverter.StandardValuesCollection GetStandardValues(PropertyDescriptor property);

        bool GetStandardValuesExclusive(ITypeDescriptorContext context);
    }
}
