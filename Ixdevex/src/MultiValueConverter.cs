/*
 * Converts values of multi-value property types by reflecting on the property type found through
 * the descriptor context. Strings go through that type's static Parse, ints through its one-int
 * constructor, and values going out are read through their public ordinal field. Standard values
 * are the ordinals listed in the type's static sourcePairs field. Without a context that names a
 * property type, conversions from string or int fall through to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace Ixdevex {

  public class MultiValueConverter : TypeConverter {

    public MultiValueConverter() {
    }

    // Convert from a string to the type
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
      PropertyDescriptor descr = (context == null)
        ? null : context.PropertyDescriptor;
      Type propertyType = (descr == null) ? null : descr.PropertyType;
      // A source type equal to the property type is accepted, and ConvertFrom hands such a value
      // back unchanged.
      if(sourceType == typeof(string) || sourceType == typeof(int)
        || sourceType == propertyType) return(true);
      return(base.CanConvertFrom(context, sourceType));
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
      object value) {
      PropertyDescriptor descr = (context == null)
        ? null : context.PropertyDescriptor;
      Type propertyType = (descr == null) ? null : descr.PropertyType; 
      if(value is string && propertyType != null) {
        return(propertyType.GetMethod("Parse").Invoke(null, new object[] { value }));
      }
      else if(value is int && propertyType != null) {
        // The int goes to the property type's one-int constructor, the same constructor ConvertTo
        // names in its InstanceDescriptor, so a value can round-trip through its ordinal.
        return(Activator.CreateInstance(propertyType, new object[] { (int)value }));
      }
      else if(value.GetType() == propertyType) return(value);
      return(base.ConvertFrom(context, culture, value));
    }

    // Return true to specify that the type supports standard values,
    // which are the values named in the type's source pairs.
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return(true);
    }

    // Return the collection of values
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      PropertyDescriptor descr = (context == null)
        ? null : context.PropertyDescriptor;
      Type propertyType = (descr == null) ? null : descr.PropertyType; 
      if(propertyType != null) {
        // sourcePairs must be a public static field holding ISourcePair[]; the list returned holds
        // each pair's ordinal, not instances of the property type.
        ISourcePair[] pairs = (ISourcePair[])propertyType.GetField("sourcePairs").GetValue(null);
        object[] vals = new object[pairs.Length];
        for(int i = 0; i < pairs.Length; i++)
          vals[i] = pairs[i].multiValueOrdinal;
        return(new TypeConverter.StandardValuesCollection(vals));
      } else return(base.GetStandardValues(context));
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      PropertyDescriptor descr = (context == null)
        ? null : context.PropertyDescriptor;
      Type propertyType = (descr == null) ? null : descr.PropertyType; 
      if(destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string)
        || destinationType == typeof(int) || destinationType == propertyType) return(true);
      return(base.CanConvertTo(context, destinationType));
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
      object value, Type destinationType) {
      Type valType = value.GetType();
      // Every conversion out reads the value's public ordinal field first, so a value whose type
      // lacks that field fails here whatever destinationType is.
      int ordinal = (int)valType.GetField("ordinal").GetValue(value);
      // Return an instance descriptor for the class that is running
      // now
      if(destinationType == typeof(InstanceDescriptor)) {
        // The InstanceDescriptor lets designer serialization emit a constructor call with the
        // ordinal; if the type has no one-int constructor, control falls through to the int and
        // same-type checks and then to the base conversion.
        System.Reflection.ConstructorInfo constructorInfo = valType.GetConstructor(new Type[] {typeof(int)});
        if(constructorInfo != null) {
          return(new InstanceDescriptor(constructorInfo, new object[] { ordinal })); 
        }
      }

      // Return the ordinal as an integer
      if(destinationType == typeof(int)) return(ordinal);

      // Or return the original value if its own type is requested
      else if(destinationType == valType) return(value);

      return(base.ConvertTo(context, culture, value, destinationType));
    }
  }  // End of MultiValueConverter
}
