/*
 * Validation rule that fails with the baud-rate-required message when the value's text is empty or
 * only whitespace, and passes otherwise.
 */
namespace InverterConfig.Validations
{
    using System.Globalization;
    using System.Windows.Controls;

    using Galaxy.Extensions;

    /// <summary>
    /// Does not allow empty strings for ComboBoxes.
    /// </summary>
    public class ComboBoxValidation : ValidationRule
    {
        public override ValidationResult Validate(object valueToValidate, CultureInfo cultureInfo)
        {
            // The value is judged by its ToString form, so an item whose text is " " fails.
            if (string.IsNullOrWhiteSpace(valueToValidate.ToString()))
            {
                return new ValidationResult(
                    false,
                    Resources.Messages.ComBaudRateRequiredMessageText);
            }

            return new ValidationResult(true, null);
        }
    }
}
