/*
 * Maps a boolean to one of two configurable numbers and back, with 1.0 for true and 0.0 for false
 * by default.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TORRELIO.Common.Wpf.Converters
{
    [ValueConversion(typeof(bool), typeof(double))]
    public class BooleanDoubleConverter : IValueConverter
    {
        public double NumberForTrue { get; set; }
        public double NumberForFalse { get; set; }

        public BooleanDoubleConverter()
        {
            NumberForTrue = 1.0;
            NumberForFalse = 0.0;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToBoolean(value) ? NumberForTrue : NumberForFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var valueAsDouble = System.Convert.ToDouble(value); 

            // Returns true when the value lies on the same side of NumberForFalse as NumberForTrue
            // does. With the defaults, 0.5 gives true and 0 gives false.
            return NumberForTrue > NumberForFalse
                ? valueAsDouble > NumberForFalse
                : valueAsDouble < NumberForFalse;
        }
    }
}
