using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace bigprogramme.Views
{
    /// <summary>
    /// MessageShow.xaml 的交互逻辑
    /// </summary>
    public partial class MessageShow : Window
    {
        /// <summary>
        /// This is static and shared by every dialog. MessageBoxShow sets it to None before each
        /// dialog, so closing without a Yes/No button gives None.
        /// </summary>
        public static MessageBoxResult MessageBoxResult;
        public MessageShow(string Mes)
        {
            InitializeComponent();
            MES.Content = Mes;
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // The dialog closes after a 300 ms delay, marshalled back to the UI thread. Closing
            // this way does not change MessageBoxResult.
            Task.Factory.StartNew(new Action(() =>
            {
                System.Threading.Thread.Sleep(300);
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Close();
                }));
            }));
        }

        /// <summary>
        /// This blocks until the dialog closes, then returns this dialog's result.
        /// </summary>
        public static MessageBoxResult MessageBoxShow(string str)
        {
            MessageBoxResult = MessageBoxResult.None;
            MessageShow sms = new MessageShow(str);
            sms.ShowDialog();
            return MessageBoxResult;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Any button whose content contains "Y" counts as Yes. Every other button counts as
            // No.
            MessageBoxResult = (sender as Button).Content.ToString().Contains("Y") ? MessageBoxResult.Yes : MessageBoxResult.No;
            Close();
        }
    }
}
