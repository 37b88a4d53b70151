/*
 * Main window code-behind for a custom-chrome window. It shows one of six panel controls in a
 * single content area. The panel is chosen by menu buttons or by up/down cycling, and the active
 * button stays highlighted. It saves each channel's attenuation to a .DAT file and, on load, sends
 * the saved values back through the device service. After the window loads, it builds one
 * attenuation tile per channel and updates them whenever DataServiceHelp raises its static refresh
 * event. The remaining handlers drag, maximize, minimize, resize and close the window.
 */
using bigprogramme.Common;
using bigprogramme.DataService;
using bigprogramme.Model;
using bigprogramme.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using HjUIElementControlsLibrary;

using System.IO;

namespace bigprogramme.Views
{
    /// <summary>
    /// MainView.xaml 的交互逻辑
    /// </summary>
    public partial class MainView : Window
    {
        /// <summary>
        /// The writer and reader are fields, but each is created, used and closed inside a single
        /// save or load call.
        /// </summary>
        private StreamWriter sw;
        private StreamReader sr;

        /// <summary>
        /// Each panel control is created once, with the window. Switching cards removes and re-adds
        /// the same instance, so whatever a panel holds persists between switches.
        /// </summary>
        private UCcontrolpanel uCcontrolpanel = new UCcontrolpanel();

        private UCSweepPanel uCSweepPanel = new UCSweepPanel();

        private UCDynamicControl uCDynamicControl = new UCDynamicControl();

        private UCIPConfigure uCIPConfigure = new UCIPConfigure();

        private UCCsvScript uCCsvScript = new UCCsvScript();

        private UCGraphicsPanel uCGraphicsPanel = new UCGraphicsPanel();

        /// <summary>
        /// This holds the same tiles as WrapPaDataList. RefreshCurrentAttenuation searches it to find
        /// the tile for a channel.
        /// </summary>
        List<UCCurrentAttenuation> CurrentAttenuationList = new List<UCCurrentAttenuation>();
        

        public MainView()
        {
            
            InitializeComponent();
            // The status bar shows the address and port as they are when the window is built;
            // nothing in this class updates these labels later.
            _bottomIp.Content= GlobalParameter.iPAddress;
            _bottomPort.Content = GlobalParameter.PORT;
        }

        /// <summary>
        /// 保存界面的配置文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveToolStrip(Object sender, EventArgs e)
        {
            Microsoft.Win32.SaveFileDialog sdf = new Microsoft.Win32.SaveFileDialog();
            sdf.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            sdf.Filter = "(*.DAT)|*.DAT";
            String str = "";
            if ((bool)sdf.ShowDialog())
            {
                try
                {
                    // The file is a single line: "att:" followed by one space-separated channel
                    // and attenuation pair per channel. Channels 1 and 2 at 10 and 20 give "att: 1
                    // 10 2 20" plus CRLF. With no channels, the line is just "att:".
                    str += "att:";
                    if (GlobalParameter.channelModelList.Count > 0)
                    {
                        foreach (ChannelModel item in GlobalParameter.channelModelList)
                        {
                            str += string.Format(" {0} {1}", item._channel, item._channelATT);
                        }
                    }
                    str += "\r\n";

                    // Passing false overwrites an existing file instead of appending to it.
                    sw = new StreamWriter(sdf.FileName, false);
                    sw.Write(str);
                    sw.Flush();
                    sw.Close();

                    // The dialog above already runs on the UI thread, so this Invoke shows the
                    // message immediately.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageShowSys.MBShow(true, "save successful", "Message");
                    })); 
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Data Saved Failed\r\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 加载界面配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loadToolStrip(Object sender, EventArgs e)
        {
            Microsoft.Win32.OpenFileDialog opf = new Microsoft.Win32.OpenFileDialog();
            opf.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            opf.Filter = "(*.DAT)|*.DAT";
            if ((bool)opf.ShowDialog())
            {
                try
                {
                    sr = new StreamReader(opf.FileName);
                    string str = sr.ReadToEnd();
                    sr.Close();
                    //分mi
                    char[] sp = new char[] { '\r', '\n' };
                    char[] secsp = new char[] { ':' };
                    char[] thirsp = new char[] { ',' };

                    //分cell
                    foreach (string row in str.Split(sp, StringSplitOptions.RemoveEmptyEntries))
                    {
                        //分Title，后面内容
                        string[] keyvalue = row.Split(secsp, StringSplitOptions.RemoveEmptyEntries);
                        // A row counts only if splitting on ':' gives exactly two non-empty parts
                        // and the first is "att". A row with a second colon, or with nothing after
                        // the colon, is ignored.
                        if (keyvalue.Length == 2&& keyvalue[0] == "att")
                        {
                            // The text after the colon keeps its leading space, so the saved line
                            // "att: 1 10 2 20" is sent as "ATT 1 10 2 20".
                            string num = "ATT" + keyvalue[1];
                            // The confirmation appears once per matching line that the device
                            // took.
                            if (MainWindow._dataServiceHelp.SendValue(num).Status)
                            {
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    MessageShowSys.MBShow(true, "setup complete", "Message");
                                }));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Data Saved Failed\r\n" + ex.Message);
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            UcShowPanel.Children.Clear();
            ButtonClickedBackground();
            // The button's Content must exactly match a card name in SwitchCard. The panel is
            // cleared first, so an unknown name leaves it empty with no button highlighted.
            SwitchCard((sender as Button).Content.ToString());
        }

        private void SwitchCard(string Content)
        {
            switch (Content)
            {
                case "ControlPanel":
                    ControlPanel.ClickedBackGround = true;
                    UcShowPanel.Children.Add(uCcontrolpanel);
                    break;
                case "SweepPanel":
                    SweepPanel.ClickedBackGround = true;
                    UcShowPanel.Children.Add(uCSweepPanel);
                    break;
                case "DynamicControl":
                    DynamicControl.ClickedBackGround = true;
                    UcShowPanel.Children.Add(uCDynamicControl);
                    break;
                case "IPConfigure":
                    IPConfigure.ClickedBackGround = true;
                    UcShowPanel.Children.Add(uCIPConfigure);
                    break;
                case "CSVScript":
                    CSVScript.ClickedBackGround = true;
                    UcShowPanel.Children.Add(uCCsvScript);
                    break;
                case "GraphicsPanel":
                    GraphicsPanel.ClickedBackGround = true;
                    UcShowPanel.Children.Add(uCGraphicsPanel);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 上下切换按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SwitchButton_Click(object sender, RoutedEventArgs e)
        {
            // _index is the target position, _check means the current button was found and a
            // target is pending, and _restart makes the scan begin again from the menu's first
            // child.
            int _index = -1;
            bool _check = false;
            bool _restart = true;
            while (_restart)
            {
                _restart = false;
                // A second pass is needed because the target button can sit before the current one
                // in MenuPanel. In that pass, the highlight test is skipped because _check is
                // already true.
                foreach (UIElement item in MenuPanel.Children)
                {
                    if (item is MenuButton)
                    {
                        if ((item as MenuButton).ClickedBackGround && !_check)
                        {
                            _check = true;
                            // BtnIndex must hold integer text; int.Parse throws otherwise.
                            _index = int.Parse((item as MenuButton).BtnIndex);
                            if ((sender as Button).Content.Equals("down"))
                            {
                                // Positions wrap over 0 to 5, one per card: "down" from 5 goes to
                                // 0. Any Content other than "down" moves up, so 0 goes to 5.
                                if (_index < 5)
                                {
                                    _index += 1;
                                }
                                else
                                {
                                    _index = 0;
                                }
                            }
                            else
                            {
                                if (_index > 0)
                                {
                                    _index-=1;
                                }
                                else
                                {
                                    _index =5;
                                }
                            }

                            _restart = true;
                            break;
                        }

                        // When the target matches, _check is cleared so the rest of the pass
                        // changes nothing, and because _restart stays false the loop ends. If no
                        // button is highlighted, or none has the target index, the view stays as
                        // it was.
                        if ((item as MenuButton).BtnIndex == _index.ToString()&_check)
                        {
                            _check = false;

                            ButtonClickedBackground();
                            (item as MenuButton).ClickedBackGround = true;
                            UcShowPanel.Children.Clear();
                            SwitchCard((item as MenuButton).Content.ToString());
                        }
                    }
                }
            }
        }

        private void ButtonClickedBackground()
        {
            ControlPanel.ClickedBackGround = false;
            SweepPanel.ClickedBackGround = false;
            DynamicControl.ClickedBackGround = false;
            IPConfigure.ClickedBackGround = false;
            CSVScript.ClickedBackGround = false;
            GraphicsPanel.ClickedBackGround = false;
        }

        /// <summary>
        /// 最大化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MaxiBtn_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState==WindowState.Maximized? WindowState.Normal: WindowState.Maximized;
        }
        /// <summary>
        /// 窗体大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainViewWindow_StateChanged(object sender, EventArgs e)
        {
            // Every state other than Normal, including Minimized, shows WindowMin instead of
            // WindowMax.
            if (WindowState == WindowState.Normal)
            {
                WindowMax.Visibility = Visibility.Visible;
                WindowMin.Visibility = Visibility.Hidden;
            }
            else
            {
                WindowMax.Visibility = Visibility.Hidden;
                WindowMin.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MiniBtn_Click(object sender, RoutedEventArgs e)
        {
            // The window minimizes 300 ms after the click. The wait runs on a worker task so the
            // UI thread is not blocked, and the state change goes back through the Dispatcher.
            Task.Factory.StartNew(new Action(() =>
            {
                System.Threading.Thread.Sleep(300);
                this.Dispatcher.Invoke(new Action(() =>
                {
                    WindowState = WindowState.Minimized;
                }));
                
            }));
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // Only an explicit Yes exits. Environment.Exit then ends the whole process with exit
            // code 0.
            if (MessageShow.MessageBoxShow("是否确定退出此程序")== MessageBoxResult.Yes)
            {
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// 鼠标左键 窗体移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridTop_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // On a double-click, a window that is not Normal is restored and its Top is moved to
            // the pointer's height minus 10. A Normal window is maximized, because the ternary
            // always picks Maximized when the state is Normal.
            if (e.ClickCount == 2)
            {
                if (WindowState != WindowState.Normal)
                {
                    WindowState = WindowState.Normal;
                    Top = e.GetPosition(this).Y - 10;
                }
                else
                {
                    WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
                }
            }
            // DragMove may only be called while the left button is down, hence this check.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        private void MainViewWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Tiles and the refresh subscription are set up before the first card appears, and the
            // control panel is the card shown at start.
            DataInitialize();
            UcShowPanel.Children.Add(uCcontrolpanel);
            // FindResource throws if no SlowShow resource exists, which would stop this handler
            // here.
            Storyboard storyboard = this.FindResource("SlowShow") as Storyboard;
            storyboard.Begin(this);
        }

        private void DataInitialize()
        {
            // The handler is attached to a static event before any tile exists. A refresh that
            // arrives in between finds no tile in the list and changes nothing.
            DataServiceHelp.refreshEvent += RefreshCurrentAttenuation;
            CurrentAttenuationContent();
        }

        private void RefreshCurrentAttenuation(List<ChannelModel> _channelList)
        {
            try
            {
                if (CurrentAttenuationList != null)
                {
                    foreach (ChannelModel item in _channelList)
                    {
                        // Refreshes may arrive from a non-UI thread, so each channel is marshalled
                        // with its own blocking Invoke. An exception raised inside Invoke surfaces
                        // in this method, ends the loop and is logged by message only, so later
                        // channels in that batch keep their old values.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            // A tile is found by its Tag equalling the channel name. A channel
                            // with no tile is skipped, and the rest of this batch still updates.
                            UCCurrentAttenuation Ucelement = CurrentAttenuationList.Where(a => a.Tag.Equals(item._channelName)).FirstOrDefault();
                            if (Ucelement != null)
                            {
                                // The tile's existing model object is changed in place, not
                                // replaced: its name and attenuation take the channel's current
                                // values.
                                CurrentAttenuationModel _currentAttenuationModel = Ucelement.DataContext as CurrentAttenuationModel;
                                _currentAttenuationModel.LabName = item._channelName;
                                _currentAttenuationModel.TextValue = item._channelATT;
                            }
                        }));
                    }
                }
            }
            catch (Exception ex)
            {

                HjUIElementControlsLibrary.Log4NetHelper.Logger.Info(ex.Message);
            }
        }

        private void CurrentAttenuationContent()
        {
            // One tile is made per channel, in list order. The same instance goes into the
            // WrapPanel for display and into CurrentAttenuationList for lookup, with Tag_c set to
            // the channel name.
            foreach (ChannelModel item in GlobalParameter.channelModelList)
            {
                UCCurrentAttenuation mycontrol = new UCCurrentAttenuation(new CurrentAttenuationModel
                {
                    LabName = item._channelName,
                    TextValue = item._channelATT,
                    Tag_c = item._channelName
                });
                WrapPaDataList.Children.Add(mycontrol);
                CurrentAttenuationList.Add(mycontrol);

            }
        }

        private void Wintop_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void ResizeThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Each side grows by the drag change but never shrinks below the minimum plus the
            // thumb's size and margin, and the result is truncated to whole units. For example,
            // ActualWidth 800 with a drag of -300, MinWidth 400, a thumb 10 wide and a right
            // margin of 5 gives max(500, 415) = 500.
            this.Width = Math.Max((int)(this.ActualWidth + e.HorizontalChange), (int)(this.MinWidth + this.resizeThumb.Width + this.resizeThumb.Margin.Right));
            this.Height = Math.Max((int)(this.ActualHeight + e.VerticalChange), (int)(this.MinHeight + this.resizeThumb.Height + this.resizeThumb.Margin.Bottom));
        }

        private void About_click(object sender, RoutedEventArgs e)
        {
            AboutWindow aboutWindow = new AboutWindow();
            // ShowDialog blocks this window until the About window closes.
            aboutWindow.ShowDialog();
        }

        private void tool_click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                MessageShowSys.MBShow(true, "function not open", "Message");
            }));
        }
    }
}
