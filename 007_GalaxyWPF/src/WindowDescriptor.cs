using System;

namespace Galaxy.WPF
{
    /// <summary>
    /// Describes one window: its window class, its view-model class, a unique key and whether it
    /// is the application's root window.
    /// </summary>
    public class WindowDescriptor
    {
        /// <summary>
        /// Unique key of the descriptor.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The window class, a <see cref="WindowBase"/> with a parameterless constructor.
        /// </summary>
        public Type WindowType { get; set; }

        /// <summary>
        /// The view-model class, a <see cref="ViewModelBase"/> with a parameterless constructor.
        /// </summary>
        public Type ViewModelType { get; set; }

        /// <summary>
        /// True for the application's main window, which is shown modeless.
        /// </summary>
        public bool IsRoot { get; set; }
    }
}
