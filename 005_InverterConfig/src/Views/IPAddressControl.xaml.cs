/*
 * User control that edits an IPv4 address in four text boxes and exposes it as the dotted-string
 * dependency property IPAddress. Setting IPAddress from outside copies the four parts into the
 * boxes. Editing a box cleans its text to a number from 0 to 255 and rebuilds IPAddress from all
 * four boxes. Key handlers move focus between boxes on a period, after a third digit, or when an
 * arrow key crosses a box edge.
 */
namespace InverterConfig.Views
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Galaxy.Extensions;

    /// <summary>
    /// Interaction logic for IPAddressControl.xaml
    /// </summary>
    public partial class IPAddressControl : UserControl
    {
        /// <summary>
        /// Dependency property for the IP address.
        /// </summary>
        public static readonly DependencyProperty IPAddressProperty =
            DependencyProperty.Register("IPAddress", typeof(string), typeof(IPAddressControl), 
                new UIPropertyMetadata(null, OnIPAddressChanged));

        private byte[] ipAddress = new byte[4];

        public IPAddressControl()
        {
            this.InitializeComponent();
        }

        public string IPAddress
        {
            get { return (string)GetValue(IPAddressProperty); }
            set { SetValue(IPAddressProperty, value); }
        }

        /// <summary>
        /// Copies only strings with exactly four dot-separated parts; null or "10.0.1" leaves the
        /// boxes unchanged. The parts are not range-checked here.
        /// </summary>
        public static void OnIPAddressChanged(object sender, DependencyPropertyChangedEventArgs ea)
        {
            IPAddressControl ipac = sender as IPAddressControl;
            if (ipac != null)
            {
                string ipString = ea.NewValue as string;
                if (ipString != null)
                {
                    string[] octets = ipString.Split(new char[] { '.' });
                    if (octets.Length == 4)
                    {
                        ipac.txtOctet1.Text = octets[0];
                        ipac.txtOctet2.Text = octets[1];
                        ipac.txtOctet3.Text = octets[2];
                        ipac.txtOctet4.Text = octets[3];
                    }
                }
            }
        }

        /// <summary>
        /// Selecting everything on focus makes typing replace the whole octet.
        /// </summary>
        private void TextOctet_GotFocus(object sender, RoutedEventArgs e)
        {
            var textbox = (TextBox)sender;
            textbox.SelectAll();
        }

        private void Octet_TextChanged(object sender, TextChangedEventArgs e)
        {
            var refreshPrivateValues = false;
            var strippedText = string.Empty;

            var txtBox = sender as TextBox;
            if (txtBox == null)
            {
                return;
            }

            // Strip non-numeric characters from the input
            var numbersOnly = Regex.Split(txtBox.Text, string.Empty);
            // Splitting on an empty pattern yields each character as its own string, plus empty
            // strings at the ends. Only pieces with no non-digit are kept, so "1a2" becomes "12".
            foreach (var item in numbersOnly)
            {
                if (!Regex.IsMatch(item, "[^0-9]"))
                {
                    strippedText += item;
                }
            }

            if (string.IsNullOrWhiteSpace(strippedText))
            {
                strippedText = "0";
                refreshPrivateValues = true;
            }
            else
            {
                var newIntValue = -1;
                // If TryParse fails, newIntValue is left at 0; for example, "99999999999"
                // overflows int and the box ends up showing "0".
                int.TryParse(strippedText, NumberStyles.Any, CultureInfo.CurrentCulture, out newIntValue);
                // Values over 255 are clamped, so "300" becomes "255".
                if (newIntValue > 255)
                {
                    strippedText = "255";
                    refreshPrivateValues = true;
                }
                else if (!strippedText.Equals(newIntValue.ToString()))
                {
                    strippedText = newIntValue.ToString();
                    refreshPrivateValues = true;
                }
            }

            // Assigning changed text raises TextChanged again. That second pass finds the text
            // already clean and leaves it as it is, which ends the recursion.
            txtBox.Text = strippedText;
            if (refreshPrivateValues)
            {
                // Puts the caret after the corrected text so typing continues at the end.
                txtBox.Select(txtBox.Text.Length, 0);
            }

            UpdateIPAddress();
        }

        private void UpdateIPAddress()
        {
            // Joins the four box texts as they stand. Setting the property runs
            // OnIPAddressChanged, which writes the same four parts back into the boxes.
            this.IPAddress = this.txtOctet1.Text + "." + this.txtOctet2.Text + "." + this.txtOctet3.Text + "." + this.txtOctet4.Text;
        }
        // Use the tunneling of the event to modify the event.
        private void SelectNextTextBox(object sender, KeyEventArgs e)
        {
            // The sender is the octet TextBox in which the key was released.
            var currentTextBox = sender as TextBox;

            if (currentTextBox == null)
            {
                return;
            }

            // Type . was entered, jump to the next textbox
            // numerical decimalsign was entered, jump to the next textbox
            if ((e.Key == Key.Decimal || e.Key == Key.OemPeriod) ||
                // Entered three characters
                (currentTextBox.Text.Length == 3 && currentTextBox.CaretIndex == currentTextBox.Text.Length && currentTextBox.Name != "txtOctet4"))
            {
                // Typing "192" in the first box moves focus to the second. The three-digit jump is
                // skipped in txtOctet4 because no box lies to its right; box names are compared as
                // strings and must match the XAML. Focus moves from the keyboard-focused element,
                // and Handled stops further routing of the key.
                var tRequest = new TraversalRequest(FocusNavigationDirection.Right);
                var keyboardFocus = (Keyboard.FocusedElement as UIElement);
                if (keyboardFocus != null)
                {
                    keyboardFocus.MoveFocus(tRequest);
                }

                e.Handled = true;
                return;
            }

            // Type ArrowRight was entered and the caret is positionated at the end of the textbox, move one textbox to the right.
            if ((e.Key == Key.Right || e.Key == Key.OemPeriod) && currentTextBox.Name != "txtOctet4" && currentTextBox.CaretIndex == currentTextBox.Text.Length)
            {
                // Right arrow moves on only when the caret is already at the end of the text.
                var tRequest = new TraversalRequest(FocusNavigationDirection.Right);
                var keyboardFocus = (Keyboard.FocusedElement as UIElement);
                if (keyboardFocus != null)
                {
                    keyboardFocus.MoveFocus(tRequest);
                }

                e.Handled = true;
                return;
            }

            // Type ArrowLeft was entered and the caret is positionated at the start of the textbox, move one textbox to the left.
            if (e.Key == Key.Left && currentTextBox.Name != "txtOctet1" && currentTextBox.CaretIndex == 0)
            {
                // Left arrow moves back only from caret position 0, and never out of txtOctet1.
                var tRequest = new TraversalRequest(FocusNavigationDirection.Left);
                var keyboardFocus = (Keyboard.FocusedElement as UIElement);
                if (keyboardFocus != null)
                {
                    keyboardFocus.MoveFocus(tRequest);
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// A box left empty is written as "0" before IPAddress is rebuilt.
        /// </summary>
        private void TextOctet1_LostFocus(object sender, RoutedEventArgs e)
        {
            var textbox = (TextBox)sender;
            if (textbox != null && string.IsNullOrWhiteSpace(textbox.Text))
            {
                textbox.Text = "0";
            }

            this.UpdateIPAddress();
        }
    }
}
