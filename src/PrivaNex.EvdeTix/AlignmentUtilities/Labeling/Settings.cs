/*
 * Constructing a Settings object opens an SOEForm and blocks until that modal dialog closes.
 */
using System.Resources;
using PrivaNex.WPF;


namespace PrivaNex.EvdeTix.AlignmentUtilities.Labeling
{
    public class Settings
    {
        public Settings()
        {
            SOEForm form = new SOEForm();
            form.ShowDialog();
        }
    }
}
