/*
 * Validation rule for a denominator field. It rejects null with the generic number message, and
 * rejects any value whose magnitude is below 0.5 with the denominator message.
 */
namespace InverterConfig.Validations
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using Galaxy.Extensions;
    using InverterConfig.Validations;
    /// <summary>
    /// Does not allow empty strings for NumericUpDown fields and checks denominator against 0
    /// </summary>
    public class AnalogueInputDenominatorNUDValidation : ValidationRule
    {
        public override ValidationResult Validate(object valueToValidate, CultureInfo cultureInfo)
        {
            if (valueToValidate == null)
            {
                return new ValidationResult(false, Resources.Messages.NumberValidationErrorMessageText);
            }

            // Converts using CurrentCulture, not the cultureInfo argument.
            var inputValue = Convert.ToDouble(valueToValidate, CultureInfo.CurrentCulture);

            // The bounds are exclusive: 0.3 and -0.2 fail, while 0.5, -0.5 and 2 pass.
            if (inputValue == 0 || (inputValue > -0.5 && inputValue < 0.5))
            {
                return new ValidationResult(false, Resources.Messages.DenominatorNot0MessageText);
            }

            return new ValidationResult(true, null);
        }
    }
}
