/*
 * Validation rule that fails only for a null value, returning the generic number message; any
 * non-null value, including zero or a negative number, passes.
 */
namespace InverterConfig.Validations
{
    using System.Globalization;
    using System.Windows.Controls;

    using Galaxy.Extensions;
    
    /// <summary>
    /// Does not allow empty strings for NumericUpDown fields.
    /// </summary>
    public class NumericUpDownValidations : ValidationRule
    {
        public override ValidationResult Validate(object valueToValidate, CultureInfo cultureInfo)
        {
            if (valueToValidate == null)
            {
                return new ValidationResult(false, Resources.Messages.NumberValidationErrorMessageText);
            }

            return new ValidationResult(true, null);
        }
    }
}
