using InverterConfig.Helpers;
using InverterConfig.Properties;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Shell;

namespace InverterConfig.UI
{
    public class ProgressViewModel : InverterConfigViewModelBase
    {
        /// <summary>
        /// Holds only the most recent worker. Starting a new task replaces it.
        /// </summary>
        private BackgroundWorker progressWorker;

        public ProgressViewModel()
            : base()
        {
            this.ClearProgress();
        }

        private TaskbarItemProgressState taskbarProgressState;
        public TaskbarItemProgressState TaskbarProgressState
        {
            get
            {
                return this.taskbarProgressState;
            }
            set
            {
                this.taskbarProgressState = value;
                this.RaisePropertyChanged("TaskbarProgressState");
            }
        }

        private double taskbarProgressValue;
        public double TaskbarProgressValue
        {
            get
            {
                return this.taskbarProgressValue;
            }
            set
            {
                this.taskbarProgressValue = value;
                this.RaisePropertyChanged("TaskbarProgressValue");
            }
        }

        private bool progressIsIndeterminate;
        public bool ProgressIsIndeterminate
        {
            get
            {
                return this.progressIsIndeterminate;
            }
            set
            {
                this.progressIsIndeterminate = value;
                this.RaisePropertyChanged("ProgressIsIndeterminate");
            }
        }

        private string progressText;
        public string ProgressText
        {
            get
            {
                return this.progressText;
            }
            set
            {
                // Raises PropertyChanged only when the text actually changes.
                if ((progressText == null && value != null) || (!this.progressText.Equals(value)))
                {
                    this.progressText = value;
                    this.RaisePropertyChanged("ProgressText");
                }
            }
        }

        private double progressValue;
        public double ProgressValue
        {
            get
            {
                return this.progressValue;
            }
            set
            {
                if (progressValue != value)
                {
                    this.progressValue = value;
                    this.RaisePropertyChanged("ProgressValue");

                    // The taskbar expects 0.0 to 1.0 while ProgressValue runs 0 to 100, so 40
                    // becomes 0.4.
                    TaskbarProgressValue = value / 100.0;
                }
            }
        }
        private Visibility progressVisibility;
        public Visibility ProgressVisibility
        {
            get
            {
                return this.progressVisibility;
            }
            set
            {
                if (this.progressVisibility != value)
                {
                    this.progressVisibility = value;
                    this.RaisePropertyChanged("ProgressVisibility");

                    // Any state other than Visible, including Hidden, clears the taskbar
                    // indicator.
                    if (value == Visibility.Visible)
                    {
                        TaskbarProgressState = TaskbarItemProgressState.Normal;
                    }else
                    {
                        TaskbarProgressState = TaskbarItemProgressState.None;
                    }

                }

            }
        }

        private double progressMaximum;
        public double ProgressMaximum
        {
            get
            {
                return this.progressMaximum;
            }
            set
            {
                this.progressMaximum = value;
                this.RaisePropertyChanged("ProgressMaximum");
            }
        }

        public void ExecuteProgressTask(string taskName, Action task, Action callback)
        {
            // CancelAsync only sets a request flag. It does not stop a task that is already
            // running, and that worker's completion handler still fires.
            if (this.progressWorker != null)
                this.progressWorker.CancelAsync();

            this.progressWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
            this.progressWorker.DoWork += (sender, e) =>
            {
                // Runs on the worker thread, so text produced by the task uses the configured
                // language.
                LanguageManager.UseLanguage(Settings.Default.CurrentLanguage);
                task();
                e.Result = true;
            };

            this.progressWorker.WorkerReportsProgress = true;
            this.progressWorker.ProgressChanged += (sender, e) =>
            {
                // Adds the reported percentage instead of setting it, so tasks report increments.
                // For example, reports of 25, 25 and 50 end at 100.
                ProgressValue += e.ProgressPercentage;
            };

            this.progressWorker.RunWorkerCompleted += (sender, e) =>
            {
                // EndProgress runs before the error is rethrown, so the busy cursor and progress
                // bar are always reset. The rethrow then happens on the UI thread.
                LanguageManager.UseLanguage(Settings.Default.CurrentLanguage);
                this.EndProgress();
                if (e.Error != null)
                {
                    Log.Error("Exception in progress task", e.Error);
                    throw e.Error;
                }
                if (callback != null) callback();
            };

            // Progress state is set before the worker starts, so a fast task cannot complete
            // before StartProgress.
            this.StartProgress(taskName);
            this.progressWorker.RunWorkerAsync();
        }

        public void ExecuteProgressTask(string taskName, Action task)
        {
            this.ExecuteProgressTask(taskName, task, null);
        }

        private void StartProgress(string taskName)
        {
            TaskbarProgressState = TaskbarItemProgressState.Normal;
            this.ProgressText = taskName;
            this.ProgressValue = 0.0;
            this.ProgressVisibility = Visibility.Visible;
            this.ProgressMaximum = 100;
            this.ProgressIsIndeterminate = false;
            this.Busy = true;
        }

        /// <summary>
        /// Visibility is collapsed before ProgressValue is reset, so the taskbar state is already
        /// None when the value returns to 0.
        /// </summary>
        private void EndProgress()
        {
            this.ProgressText = Resources.Default.DoneStatus;
            this.ProgressVisibility = Visibility.Collapsed;
            this.Busy = false;
            this.ProgressValue = 0.0;
            TaskbarProgressState = TaskbarItemProgressState.None;
        }

        private void ClearProgress()
        {
            this.ProgressText = string.Empty;
            this.ProgressVisibility = Visibility.Collapsed;
            this.ProgressIsIndeterminate = false;
        }
    }
}
