using System.Windows.Controls;

namespace PrivaNex.EvdeTix.General.Objects.UserControls.AlignmentProfileSelector
{
    /// <summary>
    /// Interaction logic for View.xaml
    /// </summary>
    public partial class View : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the view model is supplied from outside as the
        /// DataContext.
        /// </summary>
        public View()
        {
            InitializeComponent();
        }
    }
}
