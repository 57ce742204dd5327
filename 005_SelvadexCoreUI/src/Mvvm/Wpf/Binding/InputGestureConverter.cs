/*
 * Converts between text and input gestures by combining the WPF key and mouse gesture converters,
 * so a single property can accept either kind of gesture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;

namespace Selvadex.Core.UI.Mvvm.Wpf.Binding
{
  public class InputGestureConverter : TypeConverter
  {
    private readonly MouseGestureConverter mouseGestureConverter = new MouseGestureConverter();
    private readonly KeyGestureConverter keyGestureConverter = new KeyGestureConverter();

    public override bool CanConvertFrom(
      ITypeDescriptorContext context,
      Type sourceType)
    {
      return mouseGestureConverter.CanConvertFrom(context, sourceType) || keyGestureConverter.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(
      ITypeDescriptorContext context,
      Type destinationType)
    {
      return mouseGestureConverter.CanConvertTo(context, destinationType) || keyGestureConverter.CanConvertTo(context, destinationType);
    }

    public override object ConvertFrom(
      ITypeDescriptorContext context,
      CultureInfo culture,
      object value)
    {
      // Key parsing is tried first, and any exception falls back to mouse parsing. So "Ctrl+S"
      // yields a KeyGesture and "LeftDoubleClick" a MouseGesture. If both fail, the mouse
      // converter's exception propagates.
      try
      {
        return keyGestureConverter.ConvertFrom(context, culture, value);
      }
      catch
      {
        return mouseGestureConverter.ConvertFrom(context, culture, value);
      }
    }

    public override object ConvertTo(
      ITypeDescriptorContext context,
      CultureInfo culture,
      object value,
      Type destinationType)
    {
      // A value the key converter rejects by throwing, such as a MouseGesture, is passed to the
      // mouse converter instead.
      try
      {
        return keyGestureConverter.ConvertTo(context, culture, value, destinationType);
      }
      catch
      {
        return mouseGestureConverter.ConvertTo(context, culture, value, destinationType);
      }
    }
  }
}
