namespace InverterConfig.UI
{
    using System.Collections.Generic;
    using EventArguments;

    /// <summary>
    /// Class name: <c>ErrorContainer</c>
    /// <para/>
    /// Inherits from: <c> -</c>
    /// <para/>
    /// Summary: Contains all the errors for the validation of the fields.
    /// </summary>
    public class ErrorContainer
    {
        /// <summary>
        /// Contains all the errors. 
        /// Key = propertyName, object is connected to
        /// Value = a list of error messages concearning that property
        /// </summary>
        IDictionary<string, IList<string>> errors = new Dictionary<string, IList<string>>();

        /// <summary>
        /// True exactly when at least one property has a message. Only changes of this flag raise
        /// ErrorsChanged, not every added or removed message.
        /// </summary>
        private bool hasValidationErrors;
        public bool HasValidationErrors
        {
            get
            {
                return this.hasValidationErrors;
            }
        }

        public delegate void HasErrorsEventhandler(object sender, HasErrorsChangedEventArgs e);
        public event HasErrorsEventhandler ErrorsChanged;

        /// <summary>
        /// Returns null, not an empty list, for an unknown or empty property name. The returned
        /// list is the live one held here.
        /// </summary>
        public IList<string> GetErrors(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName) || !errors.ContainsKey(propertyName))
            {
                return null;
            }
            return errors[propertyName];
        }

        public void ClearAllErrors()
        {
            var hasErr = HasValidationErrors;
            errors.Clear();
            hasValidationErrors = false;
            if (hasErr != HasValidationErrors)
                RaiseHasErrorsChanged(HasValidationErrors);
        }

        /// <summary>
        /// A null propertyName makes the dictionary throw. A message already listed for the
        /// property is ignored.
        /// </summary>
        public void AddError(string propertyName, string error)
        {
            if (!errors.ContainsKey(propertyName))
            {
                errors[propertyName] = new List<string>();
            }

            if (!errors[propertyName].Contains(error))
            {
                errors[propertyName].Add(error);
                var hasErr = hasValidationErrors;
                hasValidationErrors = errors.Count > 0;
                if (hasErr != hasValidationErrors)
                    RaiseHasErrorsChanged(HasValidationErrors);
            }
        }

        /// <summary>
        /// Drops every message for the property at once, unlike the overload that removes a single
        /// message.
        /// </summary>
        public void RemoveError(string propertyName)
        {
            if (errors.ContainsKey(propertyName))
            {
                errors.Remove(propertyName);
                var hasErr = hasValidationErrors;
                hasValidationErrors = errors.Count > 0;
                if (hasErr != hasValidationErrors)
                    RaiseHasErrorsChanged(HasValidationErrors);
            }
        }

        public void RemoveError(string propertyName, string error)
        {
            if (errors.ContainsKey(propertyName) && errors[propertyName].Contains(error))
            {
                errors[propertyName].Remove(error);
                if (errors[propertyName].Count == 0)
                {
                    // The key is removed when its list empties, so errors.Count counts only
                    // properties that still have messages.
                    errors.Remove(propertyName);
                }
                var hasErr = hasValidationErrors;
                hasValidationErrors = errors.Count > 0;
                if (hasErr != hasValidationErrors)
                    RaiseHasErrorsChanged(HasValidationErrors);
            }
        }

        protected void RaiseHasErrorsChanged(bool hasErrors)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new HasErrorsChangedEventArgs(hasErrors));
            }
        }
    }
}
