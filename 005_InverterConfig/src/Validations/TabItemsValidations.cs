namespace InverterConfig.Validations
{
    using System.Globalization;
    using System.Windows.Controls;
    using Galaxy.Extensions;

    /// <summary>
    /// Does not allow empty numbers for TabItem's NumericUpDown fields.
    /// </summary>
    public class TabItemsValidations : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var strTestString = value.ToString();

            float tempValue;

            // Parses with the current thread culture, so under de-DE "1,5" is read as 1.5. Zero
            // fails along with negative numbers.
            if (!float.TryParse(strTestString, out tempValue))
            {
                return new ValidationResult(false, Resources.Messages.NumberValidationErrorMessageText);
            }

            // If the TestValue is zero or below
            if (tempValue <= 0)
            {
                return new ValidationResult(false, Resources.Messages.NegativeNumberValidationMessageText);
            }

            return new ValidationResult(true, null);
        }
    }
}
