using System.ComponentModel;
using log4net;

namespace Galaxy.WPF
{
    /// <summary>
    /// Base class of the view models: property change notification and Cleanup come from MVVM
    /// Light; this adds the creation arguments, validation, a logger and the request service.
    /// </summary>
    public abstract class ViewModelBase : GalaSoft.MvvmLight.ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// The view model's gateway to the windows.
        /// </summary>
        protected MessageRequestService requestService;

        protected ViewModelBase()
        {
            this.Log = LogManager.GetLogger(this.GetType());
        }

        /// <summary>
        /// Logger named after the concrete view-model class.
        /// </summary>
        protected ILog Log { get; }

        /// <summary>
        /// Receives the arguments the window was opened with, by position. May be null.
        /// </summary>
        public virtual void SetUp(object[] args)
        {
        }

        /// <summary>
        /// Object-level validation error; none by default.
        /// </summary>
        public virtual string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Validation error of the named property; none by default.
        /// </summary>
        public virtual string this[string columnName]
        {
            get { return null; }
        }
    }
}
