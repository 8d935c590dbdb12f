namespace InverterConfig.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using Core;
    using Galaxy.WPF;

    /// <summary>
    /// Base class for all the view models.
    /// </summary>
    public abstract class InverterConfigViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Static, so one stack is shared by all view models. Each view model that pushed a cursor
        /// pops one when its window closes.
        /// </summary>
        public static Stack<Cursor> cursors = new Stack<Cursor>();

        private bool cursorPushed;

        protected ErrorContainer errorContainer;

        /// <summary>
        /// Stays true only while field initializers and the base constructor run, so Busy does not
        /// touch the mouse cursor before construction finishes.
        /// </summary>
        private readonly bool initializing = true;

        protected InverterConfigViewModelBase()
            : base()
        {
            this.requestService = new MessageRequestService();

            Busy = false;
            initializing = false;

            this.errorContainer = new ErrorContainer();
            // If a parent window left a wait cursor active, this view model shows an arrow until
            // its window closes.
            this.InitCursor();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the error container and cursor handling are
        /// always set up before Connection is assigned.
        /// </summary>
        protected InverterConfigViewModelBase(Connection connection)
            : this()
        {
            this.Connection = connection;
        }

        private double nominalVoltage;
        public double NominalVoltage
        {
            get { return this.nominalVoltage; }
            set
            {
                if (this.nominalVoltage.Equals(value))
                {
                    return;
                }

                this.nominalVoltage = value;

                this.RaisePropertyChanged("NominalVoltage");
            }
        }

        private double conventionalGridVoltage;
        /// <summary>
        /// Unlike the neighbouring properties, this raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public double ConventionalGridVoltage
        {
            get { return this.conventionalGridVoltage; }
            set
            {
                this.conventionalGridVoltage = value;

                this.RaisePropertyChanged("ConventionalGridVoltage");
            }
        }

        private double nominalFrequency;
        public double NominalFrequency
        {
            get
            {
                return this.nominalFrequency;
            }
            set
            {
                if (this.nominalFrequency.Equals(value))
                {
                    return;
                }

                this.nominalFrequency = value;

                this.RaisePropertyChanged("NominalFrequency");
            }
        }

        private bool busy;
        public bool Busy
        {
            get { return this.busy; }
            set
            {
                if (this.busy == value)
                {
                    return;
                }

                this.busy = value;

                this.RaisePropertyChanged("Busy");

                // Dispatcher.Invoke is synchronous, so the cursor is already changed when the
                // setter returns, even when Busy is set from a worker thread.
                if (!initializing && Application.Current != null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Mouse.OverrideCursor = this.busy ? Cursors.Wait : null;
                    }));
                }
            }
        }

        private ICommand cancelCommand;
        /// <summary>
        /// Created on first access, and the same command instance is then returned every time.
        /// </summary>
        public virtual ICommand CancelCommand
        {
            get { return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(param => this.ExecuteCancel())); }
        }

        protected virtual void ExecuteCancel()
        {
            this.requestService.RequestCloseWindow(this);
        }

        public Connection Connection { get; set; }

        /// <summary>
        /// Only a cursor other than the arrow is saved. cursorPushed records it, so RestoreCursor
        /// pops only what this instance pushed.
        /// </summary>
        public void InitCursor()
        {
            ExecuteOnUI(() =>
            {
                if (Mouse.OverrideCursor != null && Mouse.OverrideCursor != Cursors.Arrow)
                {
                    cursors.Push(Mouse.OverrideCursor);
                    Mouse.OverrideCursor = Cursors.Arrow;
                    cursorPushed = true;
                }
            });
        }

        public void RestoreCursor()
        {
            // Without a matching push, a Pop could take another view model's cursor or throw on an
            // empty stack.
            if (cursorPushed == false)
                return;
            Mouse.OverrideCursor = cursors.Pop();
        }

        /// <summary>
        /// With no WPF application, for example in tests, the action does not run and is only
        /// logged.
        /// </summary>
        public void ExecuteOnUI(Action action)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(action);
            }
            else
            {
                var callingType = "Unknown";
                if (action.Method.DeclaringType != null)
                {
                    callingType = action.Method.DeclaringType.Name;
                }

                Log.WarnFormat("Tried to execute action when application is null: {0}.{1}", callingType, action.Method.Name);
            }
        }

        public virtual void UpdateLanguageSettings()
        {
            //No operation, override if needed
        }
    }
}
