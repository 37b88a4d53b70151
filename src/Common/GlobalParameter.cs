/*
 * Holds application-wide settings as static members: the target address and port, the channel
 * count, this computer's address, the connection type and the shared channel list. ConnectStatus
 * is the only instance property. It reads and writes the static _connectstatus field and raises a
 * change notification, so code that writes the field directly sends no notification.
 */
using bigprogramme.Model;
using System.Collections.Generic;

namespace bigprogramme.Common
{
    public class GlobalParameter : NotificationObject
    {
        public static IPConfigureModel iPConfigureModel = new IPConfigureModel();
        
        /*IP address*/
        public static System.Net.IPAddress iPAddress { get; set; }
        /*IP address*/

        /*Port number*/
        public static int PORT { get; set; }
        /*Port number*/

        public static int ChannelCount { get; set; }

        public static string WindowsVersion { get; set; }

        public static string PCIP { get; set; }
        /*连接状态*/
        
        public static bool _connectstatus = false;
        public static bool UnForgetCheckBox { get; set; }
        public static int ConnectionType { get; set; }//连接方式

        public bool ConnectStatus
        {
            get { return GlobalParameter._connectstatus; }
            set
            {
                GlobalParameter._connectstatus = value;
                NotifyPropertyChanged("ConnectStatus");
            }
        }

        public GlobalParameter()
        {

        }

        /// <summary>
        /// The loaders in IniDeviceinfo replace this list as a whole rather than editing it in
        /// place.
        /// </summary>
        public static List<ChannelModel> channelModelList = new List<ChannelModel>();
    }
}
