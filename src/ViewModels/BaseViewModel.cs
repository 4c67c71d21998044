/*
 * The base of the app's view models: raises PropertyChanged so bound views follow their values.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TorleTec.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
