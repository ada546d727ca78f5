/*
 * Code-behind for the stakeout dialog. It rejects typed input holding anything other than digits,
 * dots or minus signs, and closes with a true result when OK is clicked.
 */
using System.Text.RegularExpressions;
using PrivaNex.WPF;
using System.Windows;
using System.Windows.Input;

namespace PrivaNex.EvdeTix.AlignmentUtilities.Stakeout
{
    public partial class View
    {
        public View()
        {
            InitializeComponent();
        }


        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsTextAllowed(e.Text);
        }

        private static bool IsTextAllowed(string text)
        {
            // The check is per character: "12.5" and "-3" pass, while "1a" is rejected because "a"
            // matches.
            var regex = new Regex("[^0-9.-]+"); //regex that matches disallowed text
            return !regex.IsMatch(text);
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
