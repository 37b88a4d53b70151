/*
 * Each property except pcIp raises PropertyChanged under its own name, so views bound to the
 * address fields update when SendValue parses an IP reply.
 */
namespace bigprogramme.Model
{
    /// <summary>
    /// 设备网络设置，由 rn / sn 的回复填写
    /// </summary>
    public class IPConfigureModel : NotificationObject
    {
        /// <summary>
        /// Raises no notification, and SendValue never sets it from a reply.
        /// </summary>
        public string pcIp { get; set; }

        private string _mac;
        public string mac
        {
            get { return _mac; }
            set { _mac = value; NotifyPropertyChanged("mac"); }
        }

        private string _ip;
        public string ip
        {
            get { return _ip; }
            set { _ip = value; NotifyPropertyChanged("ip"); }
        }

        private string _netmask;
        public string netmask
        {
            get { return _netmask; }
            set { _netmask = value; NotifyPropertyChanged("netmask"); }
        }

        private string _gateway;
        public string gateway
        {
            get { return _gateway; }
            set { _gateway = value; NotifyPropertyChanged("gateway"); }
        }

        /// <summary>
        /// Notifies like the address fields, but nothing in DataServiceHelp sets it.
        /// </summary>
        private bool _submitEnabled;
        public bool SubmitEnabled
        {
            get { return _submitEnabled; }
            set { _submitEnabled = value; NotifyPropertyChanged("SubmitEnabled"); }
        }
    }
}
