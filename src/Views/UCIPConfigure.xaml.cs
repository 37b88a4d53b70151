/*
 * Reads and writes a device's network settings through MainWindow's data service. The constructor
 * puts the PC address into the shared IP model and binds the control to it. Once loaded, the
 * control shows the PC's local address when ConnectionType is 1, or "unknown" otherwise. Read
 * sends the "rn" command on a pool thread and then copies the model's mac, ip, netmask and gateway
 * into the text boxes. Submit sends the three boxes' current text.
 */
using bigprogramme.Common;
using bigprogramme.Model;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace bigprogramme.Views
{
    /// <summary>
    /// UCIPConfigure.xaml 的交互逻辑
    /// </summary>
    public partial class UCIPConfigure : UserControl
    {
        /// <summary>
        /// Static, so every instance of this control binds to the same model object.
        /// </summary>
        public static IPConfigureModel iPConfigureModel = GlobalParameter.iPConfigureModel;

        private const string READIP = "rn";

        public UCIPConfigure()
        {
            InitializeComponent();
            iPConfigureModel.pcIp = GlobalParameter.PCIP;
            this.DataContext = iPConfigureModel;
            this.Loaded += UCIPConfigure_Loaded;
        }

        private void UCIPConfigure_Loaded(object sender, RoutedEventArgs e)
        {
            if (GlobalParameter.ConnectionType.Equals(1))
            {
                GlobalParameter.PCIP = TimeOutSocket.tcpclient.Client.LocalEndPoint.ToString().Split(':')[0];
                _PCIP.Content = GlobalParameter.PCIP;
            }
            else
            {
                _PCIP.Content = "unknown";
            }

            _version.Content = GlobalParameter.WindowsVersion;
        }

        private async void _Read_Click(object sender, RoutedEventArgs e)
        {
            // The send runs on a pool thread, so a failure message is raised from there and not
            // from this handler. The boxes are filled once the device has answered.
            await Task.Run(() => { ReadIp();});
            MAC.Text = iPConfigureModel.mac;
            IP.Text = iPConfigureModel.ip;
            NETMASK.Text = iPConfigureModel.netmask;
            GATEWAY.Text = iPConfigureModel.gateway;                 
        }

        private void ReadIp()
        {
           var result= MainWindow._dataServiceHelp.SendValue(READIP);
            // Only a failed send raises a message; a successful one leaves the model for the copy
            // in _Read_Click.
            if (!result.Status)
            {
                MessageShowSys.MBShow(true,"read ip information exception","Message");
            }
        }

        private void SubmitStatus_Click(object sender, RoutedEventArgs e)
        {
            // SubmitEnabled follows the checkbox on every click.
            iPConfigureModel.SubmitEnabled = (bool)Chebox.IsChecked;
        }

        private void Submit_Click(object sender, RoutedEventArgs e)
        {
            // The typed text is passed as it stands; this handler does no checking of the three
            // values.
            MainWindow._dataServiceHelp.SendIpValue(IP.Text,NETMASK.Text,GATEWAY.Text);
        }
    }
}
