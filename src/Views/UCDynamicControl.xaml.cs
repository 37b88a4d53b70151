/*
 * Sweeps the values of two chosen channels back and forth on a timer, sending each step through
 * MainWindow._dataServiceHelp and plotting it. Button_Click copies the input fields into
 * dynamicControlModel and starts the System.Timers.Timer; each Timer_Elapsed then moves tempvalue1
 * up and tempvalue2 down by Step, or the reverse, sends both and feeds AddChartValues.
 * carDataModel.Return holds the direction and _loopsCount the current pass, and the timer stops
 * itself once Reverse passes are done. Elapsed runs on a pool thread, so every control change goes
 * through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiveCharts;
using System.Timers;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using bigprogramme.Common;
using bigprogramme.Model;

namespace bigprogramme.Views
{
    /// <summary>
    /// UCDynamicControl.xaml 的交互逻辑
    /// </summary>
    public partial class UCDynamicControl : UserControl
    {
        private delegate void DelegateEvent();
        /// <summary>
        /// Copy of the input fields made by InitDynamicControlModel. The timer reads only this
        /// copy, so edits made while running take effect on the next Start.
        /// </summary>
        DynamicControlModel dynamicControlModel = new DynamicControlModel();
        Timer timer = new Timer();
        CarDataModel carDataModel = new CarDataModel();
        /// <summary>
        /// One entry per channel in GlobalParameter.channelModelList, all enabled; both combo boxes
        /// list the enabled ones.
        /// </summary>
        public List<ChannelComboBoxModel> _boxModelList = new List<ChannelComboBoxModel>();

        /// <summary>
        /// tempvalue1 is channel A1's current value and tempvalue2 is A2's. They move by Step in
        /// opposite directions, so their sum stays valueA1 + valueA2.
        /// </summary>
        private double tempvalue1;
        private double tempvalue2;
        /// <summary>
        /// Counts passes starting at 1. It resets when all passes are done and on Start, so each
        /// Start runs every pass.
        /// </summary>
        private int _loopsCount = 1;
        public UCDynamicControl()
        {
            InitializeComponent();
            // Called directly instead of waiting for Loaded, so the combo boxes are filled before
            // InitDynamicControlModel reads their text.
            UCDynamicControl_Loaded(null, null);
            InitDynamicControlModel();
            DataContext = carDataModel;
            timer.Elapsed += Timer_Elapsed;
            CarSpeed.Maximum = Properties.Settings.Default.MaxATT;

        }


        private void UCDynamicControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Set before InitDynamicControlModel parses it, so the default upper limit is MaxATT.
            valueA2.Text = Properties.Settings.Default.MaxATT.ToString();
            if (GlobalParameter.channelModelList != null && GlobalParameter.channelModelList.Count > 0)
            {
                foreach (var item in GlobalParameter.channelModelList)
                {
                    _boxModelList.Add(new ChannelComboBoxModel { Channel = item._channelName, ChannelStatus = true });
                }
            }
            RefreshChannelComboBox();
        }
        /// <summary>
        /// Any non-numeric field throws here; Button_Click catches it, shows the message and does
        /// not start the timer.
        /// </summary>
        private void InitDynamicControlModel()
        {
            dynamicControlModel.comboBoxA1 = _comboBoxA1.Text;
            dynamicControlModel.comboBoxA2 = _comboBoxA2.Text;
            dynamicControlModel.Reverse = int.Parse(_Reverse.Text);
            dynamicControlModel.Step = double.Parse(_Step.Text);
            dynamicControlModel.valueA1 = double.Parse(valueA1.Text);
            dynamicControlModel.valueA2 = double.Parse(valueA2.Text);
            dynamicControlModel.Interval = int.Parse(_Interval.Text);
            // Example: limits 0 and 30 with channels Channel1 and Channel2 give
            // "0<<Channel1,Channel2>>30", the same layout Timer_Elapsed uses for the live readout.
            carDataModel.title = string.Format(
               "{0}<<{1},{2}>>{3}\r\n",
               dynamicControlModel.valueA1, dynamicControlModel.comboBoxA1, dynamicControlModel.comboBoxA2, dynamicControlModel.valueA2);
        }

        private void RefreshChannelComboBox()
        {
            _comboBoxA1.ItemsSource = _boxModelList.Where(a => a.ChannelStatus).ToList();
            _comboBoxA2.ItemsSource = _boxModelList.Where(a => a.ChannelStatus).ToList();
            // The first two channels are preselected, so Start always has channels to send.
            _comboBoxA1.SelectedIndex = 0;
            _comboBoxA2.SelectedIndex = 1;
        }
        /// <summary>
        /// Matches by name against the two selected channels; if both combo boxes name the same
        /// channel, both series get the value. Each column series keeps only the newest value. Each
        /// line series drops its oldest point on reaching 40, so it shows at most 39.
        /// </summary>
        public void AddChartValues(List<ChannelModel> channels)
        {
            if (dynamicControlModel.comboBoxA1 != null)
            {
                foreach (var item in channels)
                {
                    if (item._channelName == dynamicControlModel.comboBoxA1)
                    {
                        // Invoke waits for the UI thread, so the chart update finishes before the
                        // next item is checked.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            columnChannelA.Values.Add(item._channelATT);
                            if (columnChannelA.Values.Count > 1)
                            {
                                columnChannelA.Values.RemoveAt(0);
                            }
                            lineChannelA.Values.Add(item._channelATT);
                            if (lineChannelA.Values.Count >= 40)
                            {
                                lineChannelA.Values.RemoveAt(0);
                            }
                        });
                    }
                    if (item._channelName == dynamicControlModel.comboBoxA2)
                    {

                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            columnChannelB.Values.Add(item._channelATT);

                            if (columnChannelB.Values.Count > 1)
                            {
                                columnChannelB.Values.RemoveAt(0);
                            }
                            lineChannelB.Values.Add(item._channelATT);
                            if (lineChannelB.Values.Count >= 40)
                            {
                                lineChannelB.Values.RemoveAt(0);
                            }
                        });
                    }
                }
            }


        }

        /// <summary>
        /// Worked sweep with valueA1 0, valueA2 10, Step 2 and Reverse 1. Rising ticks send 2/8,
        /// 4/6, 6/4, 8/2 and 10/0, and the last one flips Return. Falling ticks send 8/2 down to
        /// 0/10; that one flips Return back and makes _loopsCount 2. The next tick finds 2 &gt; 1,
        /// stops and resets. A Step that does not divide the range overshoots: with Step 3 the
        /// rising leg ends at 12.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_loopsCount <= dynamicControlModel.Reverse)
            {
                if (carDataModel.Return)
                {
                    tempvalue1 += dynamicControlModel.Step;
                    tempvalue2 -= dynamicControlModel.Step;
                    // The bound is checked after moving, so the value at the limit is itself sent
                    // and the turn happens on the following tick.
                    if (tempvalue1 >= dynamicControlModel.valueA2)
                    {
                        carDataModel.Return = false;
                    }
                    else
                    {
                        carDataModel.Return = true;
                    }
                }
                else
                {
                    tempvalue1 -= dynamicControlModel.Step;
                    tempvalue2 += dynamicControlModel.Step;
                    if (tempvalue1 <= dynamicControlModel.valueA1)
                    {
                        carDataModel.Return = true;
                        // Only the falling leg counts a pass, so Reverse is the number of full
                        // up-and-down round trips.
                        _loopsCount++;
                    }
                    else
                    {
                        carDataModel.Return = false;
                    }
                }
                Application.Current.Dispatcher.Invoke(() =>
                {
                    CarSpeed.Turn = carDataModel.Return;
                    CarSpeed.Value = tempvalue1;
                    CarSpeed.HjContent = string.Format(
                 "{0}<<{1},{2}>>{3}\r\n",
                 tempvalue1, dynamicControlModel.comboBoxA1, dynamicControlModel.comboBoxA2, tempvalue2);
                });
                List<ChannelModel> channelList = new List<ChannelModel>();
                channelList.Add(new ChannelModel
                {
                    _channelName = dynamicControlModel.comboBoxA1,
                    _channelATT = tempvalue1,
                    _channel = int.Parse(dynamicControlModel.comboBoxA1.Split('l')[1])
                });
                channelList.Add(new ChannelModel
                {
                    _channelName = dynamicControlModel.comboBoxA2,
                    _channelATT = tempvalue2,
                    _channel = int.Parse(dynamicControlModel.comboBoxA2.Split('l')[1])
                });
                MainWindow._dataServiceHelp.SendValue(channelList);
                AddChartValues(channelList);
            }
            else
            {
                // Reached on the tick after the last pass; that tick sends nothing.
                timer.Stop();
                Application.Current.Dispatcher.Invoke(() =>
                {
                    BtnStart.Content = "Start";
                });
                _loopsCount = 1;
            }
        }
        /// <summary>
        /// Start and stop share this button, chosen by its text. Stop only pauses the timer; the
        /// values and pass count are kept, but the next Start resets them.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (BtnStart.Content.Equals("Start"))
                {
                    InitDynamicControlModel();
                    tempvalue1 = dynamicControlModel.valueA1;
                    tempvalue2 = dynamicControlModel.valueA2;
                    // Each Start rises first from the lower limit.
                    carDataModel.Return = true;
                    _loopsCount = 1;
                    // The timer interval is in milliseconds, taken from the interval field.
                    timer.Interval = dynamicControlModel.Interval;
                    timer.Start();
                    BtnStart.Content = "stop";
                }
                else
                {
                    timer.Stop();
                    BtnStart.Content = "Start";
                }
            }


            catch (Exception ex)
            {
                MessageShowSys.MBShow(true, ex.Message, "Message");
            }
        }

        private void _comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {


        }
    }
}
