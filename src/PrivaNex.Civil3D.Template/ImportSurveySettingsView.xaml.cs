using System.Windows;

namespace PrivaNex.Civil3D.Template
{
    /// <summary>
    /// Interaction logic for ImportSurveySettingsView.xaml
    /// </summary>
    public partial class ImportSurveySettingsView : Window
    {
        public ImportSurveySettingsView()
        {
            // Loads the XAML layout; the bindings expect the view model as DataContext.
            InitializeComponent();
        }
    }
}
