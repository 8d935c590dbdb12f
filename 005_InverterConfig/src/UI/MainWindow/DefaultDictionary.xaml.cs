/*
 * Code-behind for a resource dictionary whose handler selects all text in whichever TextBox raised
 * the routed event.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.MainWindow
{
  /// <summary>
  /// Interaction logic for DefaultDictionary.xaml
  /// </summary>
  public partial class TextBoxContent : ResourceDictionary
  {
    private void TextBoxSelectContent(object sender, RoutedEventArgs e)
    {
      var textBox = (TextBox)sender;
      textBox.SelectAll();
    }
  }
}
