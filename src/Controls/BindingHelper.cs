/*
 * Evaluates a WPF Binding once against any source object, without needing a real target element.
 * GetValue copies the binding's path, converter, formatting and fallback settings into a new
 * OneTime binding aimed at the given source. It then attaches that binding to a throwaway
 * DependencyObject and reads the resolved value back from that object's Value property.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace RegexStudio.Controls
{
    public static class BindingHelper
    {
        class Dummy : DependencyObject
        {
            public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(Dummy), new UIPropertyMetadata(null));
        }

        public static object GetValue(object source, Binding binding)
        {
            // OneTime mode reads the source once and does not listen for later changes, which is
            // all a single read needs.
            var newBinding = new Binding(binding.Path.Path)
            {
                Converter = binding.Converter,
                ConverterParameter = binding.ConverterParameter,
                ConverterCulture = binding.ConverterCulture,
                StringFormat = binding.StringFormat,
                XPath = binding.XPath,
                TargetNullValue = binding.TargetNullValue,
                FallbackValue = binding.FallbackValue,
                Mode = BindingMode.OneTime,
                Source = source
            };
            var dummy = new Dummy();
            BindingOperations.SetBinding(dummy, Dummy.ValueProperty, newBinding);
            return dummy.GetValue(Dummy.ValueProperty);
        }
    }
}
