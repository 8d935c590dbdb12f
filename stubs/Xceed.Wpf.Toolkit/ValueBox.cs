// Stand-in for the up-down boxes of the Xceed WPF toolkit (Xceed.Wpf.Toolkit): a TextBox whose
// text becomes the value when the input ends (Enter or leaving the box); the Up and Down keys step
// it at once.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Value takes the typed text on Enter or when the box loses focus (null when the box is empty;
    /// text that is no value gives way to the value's text) and is kept within Minimum and Maximum;
    /// the text then shows the value. Each change raises ValueChanged; a change from the box itself
    /// raises it once the binding has passed the value on. The text is in FormatString and the
    /// format of the box's Language, as WPF shows bound values, and follows a language switch.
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

        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register(
            "FormatString", typeof(string), typeof(ValueBox<T>), new PropertyMetadata(null, (d, e) => ((ValueBox<T>)d).ShowValue()));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(ValueBox<T>));

        private bool committing;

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

        public string FormatString
        {
            get { return (string)GetValue(FormatStringProperty); }
            set { SetValue(FormatStringProperty, value); }
        }

        protected CultureInfo Culture => Language.GetSpecificCulture();

        protected abstract T? Parse(string text);

        protected abstract T Step(T value, int direction);

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                Commit(Step(Parse(Text) ?? Value ?? default(T), e.Key == Key.Up ? 1 : -1));
                e.Handled = true;
            }
            else if (e.Key == Key.Enter)
            {
                // Not handled, so a default button still runs, with the value taken.
                TakeText();
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == LanguageProperty)
            {
                ShowValue();
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            TakeText();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Takes the text into Value when it was edited, so leaving the box unchanged keeps the
        /// value as it is (a date's fractions of a second, a double's last digits).
        /// </summary>
        private void TakeText()
        {
            if (Text != Format(Value))
            {
                var value = Parse(Text);
                if (value == null && Text.Trim().Length > 0)
                {
                    ShowValue();
                    return;
                }
                Commit(value);
            }
        }

        private void Commit(T? value)
        {
            var oldValue = Value;
            committing = true;
            SetCurrentValue(ValueProperty, value);
            committing = false;
            ShowValue();
            if (!Equals(oldValue, Value))
            {
                RaiseEvent(new RoutedPropertyChangedEventArgs<object>(oldValue, Value, ValueChangedEvent));
            }
        }

        private void ShowValue()
        {
            Text = Format(Value);
        }

        private string Format(T? value)
        {
            return value.HasValue ? ((IFormattable)value.Value).ToString(FormatString, Culture) : "";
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
            box.ShowValue();
            if (!box.committing)
            {
                box.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
            }
        }
    }

    public class IntegerUpDown : ValueBox<int>
    {
        protected override int? Parse(string text) =>
            int.TryParse(text, NumberStyles.Integer, Culture, out int value) ? value : (int?)null;

        protected override int Step(int value, int direction) => value + direction;
    }

    public class DoubleUpDown : ValueBox<double>
    {
        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(
            "Increment", typeof(double), typeof(DoubleUpDown), new PropertyMetadata(1d));

        public double Increment
        {
            get { return (double)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        protected override double? Parse(string text) =>
            double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, Culture, out double value) ? value : (double?)null;

        protected override double Step(double value, int direction) => value + direction * Increment;
    }

    /// <summary>
    /// Date and time in the general format of the box's Language; Up and Down step by a day (from
    /// today when the box is empty).
    /// </summary>
    public class DateTimePicker : ValueBox<DateTime>
    {
        protected override DateTime? Parse(string text) =>
            DateTime.TryParse(text, Culture, DateTimeStyles.None, out DateTime value) ? value : (DateTime?)null;

        protected override DateTime Step(DateTime value, int direction) =>
            (value == default(DateTime) ? DateTime.Today : value).AddDays(direction);
    }
}
