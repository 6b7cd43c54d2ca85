using System;
using System.Windows;
using System.Windows.Media;

namespace TORRELIO.Common.Wpf
{
    /// <summary>
    /// This class is meant to hold dependency properties used for databinding.
    /// </summary>
    public static class DependencyProperties
    {
        /// <summary>
        /// This first sample profides an Image dependency property for a control.
        /// To provide this dependency property to a control declare that your control class is derived from <see cref="DependencyObject"/>,
        /// or in the constructor set your control's DataContext to its self.
        /// This example creates this dependency property as an attachable property,
        /// meaning that you don't even need to modify your control's source code to add the capability.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.RegisterAttached("Image", typeof(ImageSource), typeof(DependencyProperties), new FrameworkPropertyMetadata((ImageSource)null));
        /// <summary>Static get accessor for the dependency property declared above.</summary>
        /// <param name="obj">The DependencyObject whose <see cref="DependencyProperty"/> value is to be returned.</param>
        public static ImageSource GetImage(DependencyObject obj)
        {
            // Attached property accessors can be called from XAML or code with any target, so a
            // null owner is rejected here rather than failing inside GetValue.
            if (obj == null) { throw new ArgumentNullException("obj"); }
            // The cast is safe only because the property is registered with type ImageSource; a
            // value of another type can never be stored under it.
            return (ImageSource)obj.GetValue(ImageProperty);
        }
        /// <summary>Static set accessor for the dependency property declared above.</summary>
        /// <param name="obj">The DependencyObject whose <see cref="DependencyProperty"/> value is to be set.</param>
        /// <param name="value">The new value of the <see cref="DependencyProperty"/>.</param>
        public static void SetImage(DependencyObject obj, ImageSource value)
        {
            // Same precondition as the getter: the owner must exist, while a null image is allowed
            // and clears the value back to the default.
            if (obj == null) { throw new ArgumentNullException("obj"); }
            obj.SetValue(ImageProperty, value);
        }
    }
}
