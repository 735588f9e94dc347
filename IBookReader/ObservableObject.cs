/*
 * Base type giving bindable classes a PropertyChanged event. The raiser copies the delegate to a
 * local first, so a handler removed after the null check is not invoked as null.
 */
using System.Windows;
using System.ComponentModel;
namespace IBookReader
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged == null)
            {
                return;
            }
            propertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }
}
