/*
 * Shows a tab of channel cards. The tab constructed with "AllChannels" fills its wrap panel with
 * one card per entry of GlobalParameter.channelModelList. Any other tab starts empty and builds
 * one checkbox per channel, and checking or unchecking a box adds or removes that card. Every tab
 * subscribes RefreshCard to DataServiceHelp.refreshEvent, which pushes server values into cards by
 * channel name. A search box scrolls to a card and highlights it, and uCNewChannelTemp remembers
 * the last highlight so it can be cleared. The bulk select and lock actions collect controls into
 * the static CommonHelp._dependencyObjectList, which each of them clears before refilling.
 */
using bigprogramme.Common;
using bigprogramme.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;
using bigprogramme.DataService;
using HjUIElementControlsLibrary;

namespace bigprogramme.Views
{
    /// <summary>
    /// UCChannelTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class UCChannelTabItem: UserControl
    {
        /// <summary>
        /// Holds only the most recently created checkbox, because each pass of the loop overwrites
        /// it; the handlers work from their sender instead.
        /// </summary>
        private CheckBox checkBox;
        //保存鼠标当前选择的UC通道模型
        UCNewChannelCard uCNewChannelTemp;
        /// <summary>
        /// Tab name passed in by the owner. The exact value "AllChannels" makes the tab show every
        /// channel, and any other value gives the checkbox-driven mode.
        /// </summary>
        private string _header;
        //构造方法
        public UCChannelTabItem(string name)
        {
            InitializeComponent();
            _header = name;
            DataContext = this;
            // Called directly so cards or checkboxes exist as soon as the tab is constructed.
            // It also subscribes the tab to refreshEvent.
            UCChannelTabItem_Loaded(null, null);
        }

        private void UCChannelTabItem_Loaded(object sender, RoutedEventArgs e)
        {
            //判断是否是全通道Tab页
            if (_header.Equals("AllChannels"))
            {
                // The all-channels tab has no use for the checkbox popup, so it is hidden. The
                // panel is cleared before adding, so a repeated call does not duplicate cards.
                op.Visibility = Visibility.Hidden;
                ChannelCardWrapPan.Children.Clear();
                foreach (ChannelModel channelModel in GlobalParameter.channelModelList)
                {
                    ChannelCardWrapPan.Children.Add(new UCNewChannelCard(channelModel));
                }
            }
            else
            {
                //为所有通道添加复选框
                for (int i = 1; i <= GlobalParameter.channelModelList.Count; i++)
                {
                    checkBox = new CheckBox();
                    checkBox.Content = "Channel" + i.ToString();
                    checkBox.Style = (Style)this.FindResource("CheckBoxStyle");
                    checkBox.Margin = new Thickness(3);
                    checkBox.Checked += CheckBox_Checked;
                    checkBox.Unchecked += CheckBox_Unchecked;
                    StackPaCheckboxList.Children.Add(checkBox);
                }
            }
            // The static event keeps a reference to this tab until UCcontrolpanel deletes the tab.
            DataServiceHelp.refreshEvent += RefreshCard;
        }

        //操作下拉菜单
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the checkbox popup open or closed.
            op.IsExpanded = !op.IsExpanded;
        }

        //选中某通道的复选框事件，依次添加
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The card is added through the dispatcher from a pool task, so it appears only after
            // this handler has returned.
            Task.Run(() => Application.Current.Dispatcher.Invoke(() =>
            {
                ChannelCardWrapPan.Children.Add(new UCNewChannelCard(GlobalParameter.channelModelList.Where(a => a._channelName.Equals((sender as CheckBox).Content)).ToList()[0]));
            }));
        }

        /// <summary>
        /// 取消选中某通道的复选框事件，依次移除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // A card is matched by its model's ShowWatermarkText against the caption of the
            // checkbox, and every card that matches is removed.
            foreach (UCNewChannelCard channelCardItem in CommonHelp.ForeachControls(ChannelCardWrapPan))
            {
                if ((channelCardItem.DataContext as UCNewChannelCardModel).ShowWatermarkText.Equals((sender as CheckBox).Content))
                {
                    ChannelCardWrapPan.Children.Remove(channelCardItem);
                }
            }
        }

        //接收服务器传送回来的数据，关联通道
        public void RefreshCard(List<ChannelModel> _channelList)
        {
            // The event may be raised off the UI thread, so the update is marshalled through
            // Dispatcher.Invoke. Cards with no matching channel keep their value.
            //刷新显示值
            Dispatcher.Invoke(() =>
            {
                try
                {
                    if (CommonHelp.ForeachControls(ChannelCardWrapPan).Count > 0)
                    {
                        foreach (UCNewChannelCard UserControlChannelCard in CommonHelp.ForeachControls(ChannelCardWrapPan))
                        {
                            // A card is updated only if some channel in the list has the same name
                            // as its ShowWatermarkText, and Number is assigned only when it
                            // differs. For example, a card showing 5 for "Channel3" becomes 7 when
                            // the incoming _channelATT is 7, while a card with no entry in the
                            // list keeps 5.
                            if (_channelList.Where(a => a._channelName.Equals(UserControlChannelCard.uCNewChannelCardModel.ShowWatermarkText)).ToList().Count > 0)
                            {
                                if (UserControlChannelCard.uCNewChannelCardModel.Number != _channelList.Where(a => a._channelName.Equals(UserControlChannelCard.uCNewChannelCardModel.ShowWatermarkText)).ToList()[0]._channelATT)
                                {
                                    UserControlChannelCard.uCNewChannelCardModel.Number = _channelList.Where(a => a._channelName.Equals(UserControlChannelCard.uCNewChannelCardModel.ShowWatermarkText)).ToList()[0]._channelATT;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure is logged by its message only, and the cards after it in that pass
                    // are not updated.
                    Log4NetHelper.Logger.Info(e.Message);
                }
            });
        }


        //回车搜索CHANNEL
        private void ChannelNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter runs the same search as the find button.
                FindChild_Click(null, null);
            }
        }
        //查找子通道
        private void FindChild_Click(object sender, RoutedEventArgs e)
        {
            // Only digits are accepted, and empty text is rejected. int.TryParse drops leading
            // zeros, so "007" searches for "Channel7". A number beyond the int range finds nothing.
            if (Regex.IsMatch(ChannelNo.Text, "^[0-9]*$") && !String.IsNullOrEmpty(ChannelNo.Text) && int.TryParse(ChannelNo.Text, out int number))
            {
                string channel = "Channel" + number.ToString();
                foreach (UIElement element in ChannelCardWrapPan.Children)
                {
                    if (element is UCNewChannelCard)
                    {
                        // Matches on the card's header caption. Every matching card is scrolled to
                        // and highlighted, so when two cards match, the last one stays
                        // highlighted.
                        if ((element as UCNewChannelCard).HeaderName.Content.ToString().Equals(channel))
                        {
                            // Transforming (0, VerticalOffset) from card to viewer coordinates
                            // gives the card's top in the viewport plus the current offset, which
                            // is its position in the scrolled content. For example, a card 120 px
                            // below the viewport top with an offset of 300 scrolls to 420, which
                            // brings the card to the top.
                            Point p = element.TransformToVisual(_scrollViewer).Transform(new Point(0, _scrollViewer.VerticalOffset));
                            _scrollViewer.ScrollToVerticalOffset(p.Y);
                            // The previous highlight is cleared before the new card is stored, so
                            // only one card stays marked.
                            if (uCNewChannelTemp != null)
                            {
                                uCNewChannelTemp.uCNewChannelCardModel.foreground = false;   //将上一次选中的通道的变为原来的颜色
                            }
                            uCNewChannelTemp = element as UCNewChannelCard;
                            (element as UCNewChannelCard).uCNewChannelCardModel.foreground = true;      //标记本次选中的通道

                        }

                    }
                }
            }

        }


        //关闭
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            TabTool.IsExpanded = false;
        }

        //鼠标右击
        private void Tab_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Right-click toggles the tab tool popup; ButtonClose_Click and a left press close it.
            TabTool.IsExpanded = !TabTool.IsExpanded;
        }

        //点击鼠标左键复位
        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A left press anywhere in the grid removes the search highlight and collapses both
            // popups. uCNewChannelTemp keeps its reference, so the next search clears that card
            // again.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (uCNewChannelTemp != null)
                {
                    uCNewChannelTemp.uCNewChannelCardModel.foreground = false;
                }
                TabTool.IsExpanded = false;
                op.IsExpanded = false;
            }
        }

        private void Locking_Click(object sender, RoutedEventArgs e)
        {
            LockStatus(true);
        }
        /// <summary>
        /// true calls each card's LockingStatus; false calls each card's Locked_MouseDown handler
        /// directly with null arguments.
        /// </summary>
        private void LockStatus(bool status)
        {
            try
            {
                // The shared list is cleared first, so cards found by an earlier search are not
                // processed again. With no cards in the panel, the [0] index throws and the catch
                // only logs it.
                CommonHelp._dependencyObjectList.Clear();
                CommonHelp.GetControlList<UCNewChannelCard>(this, CommonHelp.ForeachControls(ChannelCardWrapPan)[0]);
                if (CommonHelp._dependencyObjectList.Count > 0 && CommonHelp._dependencyObjectList != null)
                {
                    foreach (DependencyObject _dependencyObject in CommonHelp._dependencyObjectList)
                    {
                        if (status)
                        {
                            (_dependencyObject as UCNewChannelCard).LockingStatus();
                        }
                        else
                        {
                            (_dependencyObject as UCNewChannelCard).Locked_MouseDown(null, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log4NetHelper.Logger.Info(ex.ToString());
            }
        }

        public void IsChecked_Click(object sender, RoutedEventArgs e)
        {
            SelectCard(true);
        }
        /// <summary>
        /// 选择所有通道
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each CheckBox found under the op popup is set to checked. WPF raises Checked
                // only on a change, so boxes already ticked add no second card, and the others add
                // their cards through CheckBox_Checked.
                Task.Run(() => Application.Current.Dispatcher.Invoke(() =>
                {
                    CommonHelp._dependencyObjectList.Clear();
                    // op is searched for CheckBox instances, which fills the same static list that
                    // LockStatus and SelectCard use.
                    CommonHelp.GetControlList<CheckBox>(op, new CheckBox());
                    if (CommonHelp._dependencyObjectList.Count > 0 && CommonHelp._dependencyObjectList != null)
                    {
                        foreach (DependencyObject _dependencyObject in CommonHelp._dependencyObjectList)
                        {
                            (_dependencyObject as CheckBox).IsChecked = true;
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                Log4NetHelper.Logger.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Sets the checkbox on every card found in the tab. UCcontrolpanel reads these checkboxes
        /// to decide which cards receive values.
        /// </summary>
        private void SelectCard(bool status)
        {
            try
            {
                CommonHelp._dependencyObjectList.Clear();
                CommonHelp.GetControlList<UCNewChannelCard>(this, CommonHelp.ForeachControls(ChannelCardWrapPan)[0]);
                if (CommonHelp._dependencyObjectList.Count > 0 && CommonHelp._dependencyObjectList != null)
                {
                    foreach (DependencyObject _dependencyObject in CommonHelp._dependencyObjectList)
                    {
                        if (status)
                        {
                            (_dependencyObject as UCNewChannelCard).ChBox.IsChecked = true;
                        }
                        else
                        {
                            (_dependencyObject as UCNewChannelCard).ChBox.IsChecked = false;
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
        /// 隐藏设置弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hidden_Click(object sender, RoutedEventArgs e)
        {
            op.IsExpanded = false;
        }

        private void Unlocking_Click(object sender, RoutedEventArgs e)
        {
            LockStatus(false);
        }

        private void IsUnChecked_Click(object sender, RoutedEventArgs e)
        {
            SelectCard(false);
        }
    }
}
