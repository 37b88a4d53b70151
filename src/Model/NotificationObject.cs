/*
 * NotifyPropertyChanged does nothing when no handler is attached, and it does not check the name
 * against real properties.
 */
using System.ComponentModel;

namespace bigprogramme.Model
{
    /// <summary>
    /// 属性变更通知基类
    /// </summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
