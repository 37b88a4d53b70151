/*
 * Shows one channel's attenuation card, with a text box, a slider and a lock overlay. A new value
 * goes to the device as a ChannelModel through MainWindow's data service when the button is
 * pressed, when the slider is released, or when the mouse wheel turns. Each of these reads the
 * channel number from the watermark text set at construction, and the step and maximum come from
 * user settings. Double-clicking the border locks the card by disabling its inputs, and clicking
 * the lock icon unlocks it. Wheel input counts only after a single click on the number and until
 * the mouse leaves the card.
 */
using bigprogramme.Model;
using bigprogramme.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HjUIElementControlsLibrary.Controls;

namespace bigprogramme.Views
{
    /// <summary>
    /// UCNewChannelCard.xaml 的交互逻辑
    /// </summary>
    public partial class UCNewChannelCard : UserControl
    {
        /// <summary>
        /// Public model bound as DataContext; its watermark text is the source of the channel
        /// number in every send below.
        /// </summary>
        public UCNewChannelCardModel uCNewChannelCardModel = new UCNewChannelCardModel();
        /// <summary>
        /// Arms wheel input: set by a single click on the number and cleared when the mouse leaves
        /// the card.
        /// </summary>
        private bool _allow;
        
        public UCNewChannelCard(ChannelModel _channel)
        {
            this.InitializeComponent();

            uCNewChannelCardModel.ShowWatermarkText = _channel._channelName;
            uCNewChannelCardModel.Step = Settings.Default.MinStep;
            uCNewChannelCardModel.BarMaximum = Settings.Default.MaxATT;
            // The card starts at the channel's current attenuation.
            uCNewChannelCardModel.Number = _channel._channelATT;
            this.DataContext = uCNewChannelCardModel;

        }
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double click, ClickCount 2, does anything; a single click on the border is
            // ignored.
            switch (e.ClickCount)
            {
                case 1:
                    break;
                case 2:
                    LockingStatus();
                    break;
            }
        }

        /// <summary>
        /// 双击进行锁定状态
        /// </summary>
        public void LockingStatus()
        {
            // The lock icon's visibility is the lock state, so a second double-click on a locked
            // card does nothing.
            if (locked.Visibility == Visibility.Hidden)
            {
                ChangeEnabledStatus(false);
                Disable.Visibility = Visibility.Visible;
                locked.Visibility = Visibility.Visible;
                Unlocked.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        private void ShufflingNumber_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (_allow)
            {
                // Marking the event handled stops the wheel from also reaching parent controls
                // while the number is armed.
                e.Handled = true;
                try
                {
                    // The channel number is the segment after the first 'l' of the name, e.g.
                    // "channel 3" splits to " 3", which int.Parse reads as 3. A wheel notch is
                    // 120, so each notch moves the value by one, and smaller deltas divide to
                    // zero. The value is held within 0 and BarMaximum.
                    ChannelModel _channel = new ChannelModel()
                    {
                        _channel = int.Parse(uCNewChannelCardModel.ShowWatermarkText.Split('l')[1]),
                        _channelATT = Math.Max(0, Math.Min(uCNewChannelCardModel.BarMaximum, Convert.ToInt16(uCNewChannelCardModel.Number) + e.Delta / Mouse.MouseWheelDeltaForOneLine))
                    };
                    // The card's own Number is not changed here; only the new value is sent.
                    MainWindow._dataServiceHelp.SendValue(_channel);
                }
                catch (Exception ex)
                {
                    // A name without an 'l', a non-numeric segment or a failed send all end here
                    // with code 0208.
                    MessageShowSys.MBShow(true, ex.Message + "\r\nCode:0208", "Message");

                }
            }
            else {
                // When not armed, the wheel event keeps routing to other controls.
                e.Handled = false;
            }

        }

        /// <summary>
        /// 切换状态
        /// </summary>
        /// <param name="status"></param>
        private void ChangeEnabledStatus(bool status)
        {
            // The three inputs are always switched together, so a locked card accepts no value
            // from any of them.
            ChBox.IsEnabled = status;
            CardText.IsEnabled = status;
            CardBtn.IsEnabled = status;
        }
        /// <summary>
        /// 鼠标按下切换状态
        /// </summary>
        public void Locked_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Undoes LockingStatus: inputs are enabled again and the overlay gives way to the
            // unlocked icon.
            ChangeEnabledStatus(true);
            Disable.Visibility = Visibility.Hidden;
            locked.Visibility = Visibility.Hidden;
            Unlocked.Visibility = Visibility.Visible;
        }

        private void setCardSize(bool windowStateChange)
        {  //通道可以设置为这个大小
            if (!windowStateChange)
            {
                _card.Width = 150;
                _card.Height = 165;
            }
            else
            {
                _card.Width = 200;
                _card.Height = 180;
            }
        }

        private void CardBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A value above BarMaximum is replaced by BarMaximum before sending. Setting the
                // text also moves the slider through TextChanged.
                if (double.Parse(CardText.Text) > uCNewChannelCardModel.BarMaximum)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        MessageShowSys.MBShow(true, "The scope of transfinite", "Message");
                    });
                    CardText.Text = uCNewChannelCardModel.BarMaximum.ToString();
                }

                // The channel number comes from the name, and the value is the text after any
                // clamping above.
                ChannelModel _channel = new ChannelModel()
                {
                    
                    _channel = int.Parse(uCNewChannelCardModel.ShowWatermarkText.Split('l')[1]),
                    _channelATT = double.Parse(CardText.Text)
                };
                MainWindow._dataServiceHelp.SendValue(_channel);
            }
            catch (Exception ex)
            {
                // A non-numeric entry in the text box fails double.Parse and is reported here.
                MessageShowSys.MBShow(true, ex.Message + "\r\nCode:0208", "Message");
            }
          
        }

        private void ShufflingNumber_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A double click does not change the flag; only ClickCount 1 arms it.
            if (e.ClickCount == 1) {
                _allow = true;
            }
        }

        private void _card_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the card disarms the wheel until the number is clicked again.
            _allow = false;
        }

       

        private void SliderNumber_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The label mirrors the slider on every change, including changes made from
            // CardText_TextChanged.
            SliderValue.Content = (sender as Slider).Value;
        }

        private void CardText_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Empty text is skipped so clearing the box raises no error; non-numeric text
                // throws and is shown below.
                if (!string.IsNullOrEmpty((sender as TextBox).Text))
                {
                    sliderNumber.Value = double.Parse((sender as TextBox).Text);
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageShowSys.MBShow(true, ex.Message, "Message");
                });
            }

        }

        private void SliderNumber_LostMouseCapture(object sender, MouseEventArgs e)
        {
            try
            {
                // The value is sent only when the slider releases mouse capture, at the end of a
                // drag, not on each step.
                ChannelModel _channel = new ChannelModel()
                {
                    _channel = int.Parse(uCNewChannelCardModel.ShowWatermarkText.Split('l')[1]),
                    _channelATT =sliderNumber.Value
                };
                MainWindow._dataServiceHelp.SendValue(_channel);
            }
            catch (Exception ex)
            {
                MessageShowSys.MBShow(true, ex.Message + "\r\nCode:0208", "Message");

            }
         
        }

        private void CardText_GotFocus(object sender, RoutedEventArgs e)
        {
            (e.Source as TextBox).SelectAll();
        }
    }
}
