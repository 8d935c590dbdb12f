/*
 * Base user control that answers a SavingViewModel's pre-save validation request. When its data
 * context is such a view model, it subscribes to CheckHasErrors and reports whether any element in
 * its tree has WPF validation errors. The check runs on the control's dispatcher, and the thread
 * raising the event waits until that check has finished, so HasErrors is set before the save goes
 * on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Reflection;
using InverterConfig.EventArguments;
using log4net;
using InverterConfig.Helpers;
using System.ComponentModel;

namespace InverterConfig.UI
{
    public class ViewControlBase : UserControl
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructor

        public ViewControlBase()
        {
            DataContextChanged += ViewControlBase_DataContextChanged;
        }

        #endregion

        #region Overrides

        bool? _isInDesignMode;
        bool IsInDesignMode
        {
            get
            {
                if(!_isInDesignMode.HasValue)
                {
                    var prop = DesignerProperties.IsInDesignModeProperty;
                    _isInDesignMode = (bool)DependencyPropertyDescriptor.FromProperty(prop, typeof(FrameworkElement)).Metadata.DefaultValue;
                }
                    
                return _isInDesignMode.Value;
            }
        }

        #endregion

        #region Private

        void OnCheckHasErrors(CheckHasErrorsEventArgs e)
        {
            // BeginInvoke queues the check on the control's dispatcher. The loop then waits in 50
            // ms slices until the operation completes, so the caller reads HasErrors only after it
            // has been set.
            var op = Dispatcher.BeginInvoke(new Action<CheckHasErrorsEventArgs>(OnCheckHasErrorsUI), System.Windows.Threading.DispatcherPriority.Normal, e);
            while(op.Status != System.Windows.Threading.DispatcherOperationStatus.Completed)
            {
                op.Wait(TimeSpan.FromMilliseconds(50));
            }
        }

        void OnCheckHasErrorsUI(CheckHasErrorsEventArgs arguments)
        {
            arguments.HasErrors = !IsValid();
        }

        void ViewControlBase_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SavingViewModel savingViewModel = DataContext as SavingViewModel;
            if(savingViewModel != null)
            {
                // Subscribes the new view model. The old one is unsubscribed only when the new
                // data context is not a SavingViewModel.
                savingViewModel.CheckHasErrors += new SavingViewModel.CheckHasErrorsEvent(OnCheckHasErrors);
            }
            else
            {
                savingViewModel = e.OldValue as SavingViewModel;
                if(savingViewModel != null)
                {
                    // A new delegate for the same method and target compares equal, so this
                    // removes the earlier subscription.
                    savingViewModel.CheckHasErrors -= new SavingViewModel.CheckHasErrorsEvent(OnCheckHasErrors);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Find the parent window
        /// </summary>
        private Window ParentWindow
        {
            get
            {
                return TreeHelper.GetParentWindow(this);
            }
        }

        private bool IsValid(DependencyObject obj)
        {
            // The dependency object is valid if it has no errors and all
            // of its children (that are dependency objects) are error-free.
            if(obj == null)
            {
                return true;
            }
            // Recurses through the children TreeHelper returns; All stops at the first element
            // that has an error.
            return !Validation.GetHasError(obj) &&
            TreeHelper.GetChildObjects(obj).All(child => IsValid(child));
        }

        private bool IsValid()
        {
            return IsValid(this);
        }
        #endregion
    }
}
