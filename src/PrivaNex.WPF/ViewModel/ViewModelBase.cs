using System.ComponentModel;

namespace PrivaNex.WPF.ViewModel
{
    /// <summary>
    /// Base of every view model: raises PropertyChanged for whatever name it is given.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
