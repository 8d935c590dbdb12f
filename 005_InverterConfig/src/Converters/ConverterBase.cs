/*
 * Lets any derived converter be written inline in XAML as a markup extension, because ProvideValue
 * returns the converter instance itself.
 */
using System;
using System.Windows.Markup;

namespace InverterConfig.Converters
{
    public abstract class ConverterBase : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
