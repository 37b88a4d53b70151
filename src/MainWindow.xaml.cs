/*
 * Reads and writes the shared GlobalParameter values and XmlOperationHelp's file around the static
 * socket in DataServiceHelp. The constructor fills the three inputs after the file read.
 * Connect_Click changes GlobalParameter only once the socket has connected, so a failed attempt
 * keeps the earlier values.
 */
using bigprogramme.Common;
using bigprogramme.DataService;
using bigprogramme.Model;
using bigprogramme.Properties;
using bigprogramme.Views;
using System;
using System.IO;
using System.Windows;

namespace bigprogramme
{
    /// <summary>
    /// 连接窗口：记住上次的地址和端口（localdata.Xml），连接成功后加载设备并打开 MainView
    /// </summary>
    public partial class MainWindow : Window
    {
        public static DataServiceHelp _dataServiceHelp = new DataServiceHelp();

        public MainWindow()
        {
            InitializeComponent();
            try
            {
                // The file is created only when missing, so the read below has a file to read and
                // an existing file keeps its values.
                if (!File.Exists(XmlOperationHelp.xmlPath))
                {
                    XmlOperationHelp.XmlDocumentNullCreateXmlFile();
                }
                XmlOperationHelp.XmlDocumentReadXmlInformation();
                IpBox.Text = GlobalParameter.iPAddress.ToString();
                PortBox.Text = GlobalParameter.PORT.ToString();
                CheBox.IsChecked = GlobalParameter.UnForgetCheckBox;
            }
            catch (Exception ex)
            {
                // A failure here is only logged: the window still opens, and the inputs keep
                // whatever was set before the exception.
                HjUIElementControlsLibrary.Log4NetHelper.Logger.Info(ex.Message);
            }
        }

        private void Connect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A non-numeric port makes int.Parse throw, and the catch shows it in a message
                // box. A connection that cannot be made returns false instead.
                if (!DataServiceHelp._timeOutSocket.Connect(IpBox.Text, int.Parse(PortBox.Text), 3000))
                {
                    MessageShowSys.MBShow(false, "connection failed", "Message");
                    return;
                }
                GlobalParameter.iPAddress = System.Net.IPAddress.Parse(IpBox.Text);
                GlobalParameter.PORT = int.Parse(PortBox.Text);
                GlobalParameter.ConnectionType = Settings.Default.ConnectionType;
                GlobalParameter.WindowsVersion = Environment.OSVersion.VersionString;
                GlobalParameter.UnForgetCheckBox = CheBox.IsChecked == true;
                XmlOperationModel xmlOperationModel = new XmlOperationModel()
                {
                    SetAttributeName = "MainWindow",
                    ElementIPAddress = IpBox.Text,
                    ElementPort = PortBox.Text,
                    ElementCheBox = GlobalParameter.UnForgetCheckBox.ToString()
                };
                // When the box is ticked, the address, port and check box are all saved. Otherwise
                // only the check box is written and the stored address and port stay as they were,
                // as StartTests checks.
                if (GlobalParameter.UnForgetCheckBox)
                {
                    XmlOperationHelp.XmlDocumentUpdateXmlInformation(xmlOperationModel);
                }
                else
                {
                    XmlOperationHelp.XmlDocumentUpdateXmlCheBox(xmlOperationModel);
                }
                // Runs after the socket has connected and GlobalParameter is filled.
                // ConnectionType comes from the settings copied above.
                IniDeviceinfo.LoadingInformation(GlobalParameter.ConnectionType);
                new MainView().Show();
                // Show comes before Close, so MainView is already open when this window goes.
                Close();
            }
            catch (Exception ex)
            {
                MessageShowSys.MBShow(false, ex.Message, "Message");
            }
        }
    }
}
