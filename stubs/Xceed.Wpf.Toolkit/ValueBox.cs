// Stand-in for the up-down boxes of the Xceed WPF toolkit (Xceed.Wpf.Toolkit): a TextBox whose
// text is the value; the Up and Down keys step it by one.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Value follows the text (null while the text is no value) and is kept within Minimum and
    /// Maximum; each change raises ValueChanged.
    /// </summary>
    public abstract class ValueBox<T> : TextBox where T : struct, IComparable<T>
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(T?), typeof(ValueBox<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(T?), typeof(ValueBox<T>), new PropertyMetadata(null, (d, e) => d.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(T?), typeof(ValueBox<T>), new PropertyMetadata(null, (d, e) => d.CoerceValue(ValueProperty)));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(ValueBox<T>));

        private bool showingValue;

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        public T? Value
        {
            get { return (T?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public T? Minimum
        {
            get { return (T?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public T? Maximum
        {
            get { return (T?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        protected abstract T? Parse(string text);

        protected abstract T Step(T value, int direction);

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (!showingValue)
            {
                SetCurrentValue(ValueProperty, Parse(Text));
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                SetCurrentValue(ValueProperty, Step(Value ?? default(T), e.Key == Key.Up ? 1 : -1));
                e.Handled = true;
            }
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            var box = (ValueBox<T>)d;
            var value = (T?)baseValue;
            if (value.HasValue && box.Minimum.HasValue && value.Value.CompareTo(box.Minimum.Value) < 0)
            {
                return box.Minimum;
            }
            if (value.HasValue && box.Maximum.HasValue && value.Value.CompareTo(box.Maximum.Value) > 0)
            {
                return box.Maximum;
            }
            return value;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (ValueBox<T>)d;
            if (!Equals(box.Parse(box.Text), e.NewValue))
            {
                box.showingValue = true;
                box.Text = Convert.ToString(e.NewValue, CultureInfo.CurrentCulture);
                box.showingValue = false;
            }
            box.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }
    }

    public class IntegerUpDown : ValueBox<int>
    {
        protected override int? Parse(string text) =>
            int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out int value) ? value : (int?)null;

        protected override int Step(int value, int direction) => value + direction;
    }

    public class DoubleUpDown : ValueBox<double>
    {
        protected override double? Parse(string text) =>
            double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double value) ? value : (double?)null;

        protected override double Step(double value, int direction) => value + direction;
    }

    /// <summary>
    /// Date and time in the current culture's general format; Up and Down step by a day.
    /// </summary>
    public class DateTimePicker : ValueBox<DateTime>
    {
        protected override DateTime? Parse(string text) =>
            DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime value) ? value : (DateTime?)null;

        protected override DateTime Step(DateTime value, int direction) => value.AddDays(direction);
    }
}
