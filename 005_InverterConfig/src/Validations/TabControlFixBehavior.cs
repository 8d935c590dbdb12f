/*
 * Behavior for TabControl that, once attached, subscribes a handler with an empty body to the
 * control's Loaded event, so loading runs no code from here.
 */
namespace InverterConfig.Validations
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;

    /// <summary>
    /// Define behavior for Tabcontrols
    /// </summary>
    public class TabControlFixBehavior : Behavior<TabControl>
    {
        protected override void OnAttached()
        {
            var tabControl = AssociatedObject;

            tabControl.Loaded += (sender, args) => { };
        }
    }
}
