/*
 * Builds and drives sweep tasks, one per channel. Adding parses the form into a SweepPanelModel,
 * puts a UCSweep_TaskContent into WrapP and marks that channel taken, so the dropdown stops
 * offering it. Removing a task through its _RemoveTask event, or clearing all tasks, frees the
 * channel again. A 500 ms timer collects every task whose Status is true and sends all their
 * channel and ATT pairs in one call. The start and stop buttons pass their caption on to each
 * task.
 */
using bigprogramme.Common;
using bigprogramme.Model;
using bigprogramme.Properties;
using HjUIElementControlsLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using MenuButton = bigprogramme.Resources.MenuButton;

namespace bigprogramme.Views
{
    /// <summary>
    /// UCSweepPanel.xaml 的交互逻辑
    /// </summary>
    public partial class UCSweepPanel : UserControl
    {
        /// <summary>
        /// Every channel with ChannelStatus true when free; the dropdown shows only the free ones.
        /// </summary>
        private List<ChannelComboBoxModel> _channelComboBox;
        List<SweepPanelModel> sweepPanelModelList = new List<SweepPanelModel>();
     

        /// <summary>
        /// 设置状态
        /// </summary>
        private System.Timers.Timer SweepSetValueTimer = new System.Timers.Timer();

        public UCSweepPanel()
        {
            InitializeComponent();

            // The timer starts here and ticks every 500 ms; each tick checks whether any task is
            // active.
            SweepSetValueTimer.Enabled = true;
            SweepSetValueTimer.Interval = 500;
            SweepSetValueTimer.Elapsed += SweepSetValueTimer_Elapsed;

            SweepPanelModel sweepPanel = new SweepPanelModel()
            {
                End = Settings.Default.MaxATT
            };
            this.DataContext = sweepPanel;
            InitChannelComboBox();

            // The event is reached through the type, so this panel hears removals raised by any
            // task control.
            UCSweep_TaskContent._RemoveTask += UCSweep_TaskContent_RemoveTask;
        }

        /// <summary>
        /// 任务设置状态
        /// </summary>
        private void SweepSetValueTimer_Elapsed(object sender, ElapsedEventArgs e)
        {

            try
            {
                // Elapsed runs on a pool thread, so WrapP is read inside Dispatcher.Invoke, which
                // blocks the timer thread until the UI thread is done.
                this.Dispatcher.Invoke(() =>
                {
                    List<UCSweep_TaskContent> statusList = CommonHelp.GetControlList<UCSweep_TaskContent>(WrapP).Where(a => a.Status).ToList();

                    if (statusList.Count>0)
                    {
                        List<ChannelModel> channelModelList = new List<ChannelModel>();
                        for (int i = 0; i < statusList.Count; i++)
                        {
                            ChannelModel _channel = new ChannelModel()
                            {
                                _channel = statusList[i].sweepPanelModel.Channel,
                                _channelATT = statusList[i].ATTValue
                            };
                            channelModelList.Add(_channel);
                        }
                        // All active tasks go out in one batch per tick; nothing is sent when no
                        // task has Status true.
                        MainWindow._dataServiceHelp.SendValue(channelModelList);
                    }


                });             
            }
            catch (Exception ex)
            {
                // Errors on a tick are only logged, and the timer keeps running.
                Log4NetHelper.Logger.Info(ex.ToString());
            }



        }

        /// <summary>
        /// 下拉框通道号初始化
        /// </summary>
        private void InitChannelComboBox()
        {
            _channelComboBox = new List<ChannelComboBoxModel>();
            // Channels are numbered from 1, e.g. three channels give "channel 1" to "channel 3";
            // adding and removing tasks match entries by this exact name.
            for (int i = 1; i <= GlobalParameter.channelModelList.Count; i++)
            {
                _channelComboBox.Add(new ChannelComboBoxModel()
                {
                    ChannelStatus = true,
                    Channel = "channel " + i.ToString()
                });
            }
            RefreshChannelComboBox();
        }

        /// <summary>
        /// 刷新通道下拉框
        /// </summary>
        private void RefreshChannelComboBox()
        {
            // A fresh filtered list is assigned each time, and the first free channel is selected.
            _ChannelNo.ItemsSource = _channelComboBox.Where(a => a.ChannelStatus).ToList();
            _ChannelNo.SelectedIndex = 0;
        }

        /// <summary>
        /// 当任务设置为实际值时，删除任务移除自身，重新赋值下拉框
        /// </summary>
        /// <param name="uCSweep_TaskContent"></param>
        private void UCSweep_TaskContent_RemoveTask(UCSweep_TaskContent uCSweep_TaskContent)
        {

            // Builds the name "channel N" from the task's model and frees the first matching
            // entry.
            if (_channelComboBox.Count > 0  && _channelComboBox != null)
            {

                _channelComboBox.Where(a => a.Channel.Equals("channel " + (uCSweep_TaskContent.DataContext as SweepPanelModel).Channel.ToString())).ToList()[0].ChannelStatus = true;
                RefreshChannelComboBox();
            }
            // The task control is taken off the panel whether or not a channel entry was freed.
            WrapP.Children.Remove(uCSweep_TaskContent);
        }

        /// <summary>
        /// 创建Task 显示任务面板
        /// </summary>
        private void MenuButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dropdown text "channel 2" splits on the space to give channel 2; any parse
                // failure skips adding the task and is logged below.
                SweepPanelModel sweepPanelModel = new SweepPanelModel()
                {
                    Channel = int.Parse(_ChannelNo.Text.Split(' ')[1]),
                    Start = double.Parse(_Start.Text),
                    End = double.Parse(_End.Text),
                    Interval = int.Parse(_Interval.Text),
                    Loops = int.Parse(_Loops.Text),
                    Step = Double.Parse(_Step.Text)
                };
                WrapP.Children.Add(new UCSweep_TaskContent(sweepPanelModel));
                if (_channelComboBox.Count > 0 && _channelComboBox != null)
                {
                    // The chosen channel is marked taken, so the refresh moves the selection to
                    // the next free channel.
                    _channelComboBox.Where(a => a.Channel.Equals(_ChannelNo.Text)).ToList()[0].ChannelStatus = false;
                    RefreshChannelComboBox();
                }
            }
            catch (Exception ex)
            {
                HjUIElementControlsLibrary.Log4NetHelper.SetMsgLog(ex.Message);
            }

        }

        /// <summary>
        /// 单个或总体启动任务
        /// </summary>
        private void StartMenuButton_Click(object sender, RoutedEventArgs e)
        {

          
            try
            {
                
                List<UCSweep_TaskContent> uCSweep_TaskContentlist = CommonHelp.GetControlList<UCSweep_TaskContent>(WrapP);
                if (uCSweep_TaskContentlist != null)
                {
                    foreach (UCSweep_TaskContent item in uCSweep_TaskContentlist)
                    {
                        // "Stop" or "Remove" goes to each task's _reBtn_MouseDown, any other
                        // caption to _opBtn_MouseDown; a temporary Label carries the caption as
                        // the sender.
                        if ((sender as MenuButton).Content.ToString().Equals("Stop") || (sender as MenuButton).Content.ToString().Equals("Remove"))
                        {
                            item._reBtn_MouseDown(new Label() { Content = (sender as MenuButton).Content },null);
                        }
                        else
                        {
                            item._opBtn_MouseDown(new Label() { Content = (sender as MenuButton).Content }, null);
                            // The pause runs on the UI thread between starting tasks, e.g. four
                            // tasks hold the window for about 200 ms.
                            Thread.Sleep(50);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                
                Log4NetHelper.Logger.Info(ex.ToString());
            }
        }

        /// <summary>
        /// 清空任务
        /// </summary>
        private void ClearAll_Click(object sender, RoutedEventArgs e)
        {
            // Task controls are removed directly, and the channel list is reset in one pass
            // instead of task by task.
            WrapP.Children.Clear();
            // Every channel is free again once its task is gone.
            _channelComboBox.ForEach(a => a.ChannelStatus = true);
            RefreshChannelComboBox();
        }
    }
}
