/*
 * Hosts a tab control of channel tabs next to GroupListbox, which holds one name per tab at the
 * same index. The "AllChannels" tab is added on construction, and further tabs come from the text
 * in ItemName. Adding, moving and deleting change both collections at the same index, and the two
 * SelectionChanged handlers copy the selected index across so they stay in step. The send buttons
 * gather the checked cards of the selected tab whose Unlocked element is visible, work out each
 * value as absolute or stepped from the card's current Number, and pass the batch to
 * MainWindow._dataServiceHelp.SendValue.
 */
using HjUIElementControlsLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using bigprogramme.Model;
using bigprogramme.Common;
using bigprogramme.Resources;

namespace bigprogramme.Views
{
    /// <summary>
    /// UCcontrolpanel.xaml 的交互逻辑
    /// </summary>
    public partial class UCcontrolpanel: UserControl
    {
        #region 构造方法
        public UCcontrolpanel()
        {
            InitializeComponent();
            DataContext = this;
            // Called directly so the all-channels tab and its list entry exist as soon as the
            // panel is constructed.
            UCcontrolpanel_Loaded(null, null);
        }

        //加载时添加AllChannels这个Tab页
        private void UCcontrolpanel_Loaded(object sender, RoutedEventArgs e)
        {
            Tab.Items.Add(new TabItem() { Header = "AllChannels", Content = new UCChannelTabItem("AllChannels"), HorizontalAlignment = HorizontalAlignment.Stretch, IsSelected = true });
            ListSelectIndex("AllChannels");
        }
        #endregion

        /// <summary>
        /// 添加Tab页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddTab_Click(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrWhiteSpace(ItemName.Text))
            {
                // The tab is given a name other than "AllChannels", so it starts empty in checkbox
                // mode, and the typed text serves only as the tab header and list entry. A blank
                // or whitespace name adds nothing.
                Tab.Items.Add(new TabItem() { Header = ItemName.Text, Content = new UCChannelTabItem(""), HorizontalAlignment = HorizontalAlignment.Stretch, IsSelected = true });
                ListSelectIndex(ItemName.Text);
            }
        }

        /// <summary>
        /// 添加Item表名
        /// </summary>
        /// <param name="str"></param>
        private void ListSelectIndex(string str)
        {
            // Appends the name and selects it, which through GroupListbox_SelectionChanged also
            // selects the matching tab, then clears the input box.
            GroupListbox.Items.Add(str);
            GroupListbox.SelectedIndex = GroupListbox.Items.Count - 1;
            ItemName.Text = null;
        }

        /// <summary>
        /// 上移或下移Tab页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveTab_Click(object sender, RoutedEventArgs e)
        {
            // The selected tab and list entry are captured before removal, because removing them
            // changes the selection. A move swaps the item with its neighbour: Up at index 2
            // removes it and reinserts it at 1. The first tab cannot move up and the last cannot
            // move down.
            int index = Tab.SelectedIndex;
            object o = Tab.SelectedItem;
            object listo = GroupListbox.SelectedItem;
            if ((sender as Button).Content.Equals("Up"))
            {
                if (index - 1 >= 0)
                {
                    Tab.Items.RemoveAt(index);
                    Tab.Items.Insert(index - 1, o);
                    Tab.SelectedIndex = index - 1;
                    GroupListbox.Items.RemoveAt(index);
                    GroupListbox.Items.Insert(index - 1, listo);
                    GroupListbox.SelectedIndex = index - 1;
                }
            }
            else
            {
                if (index + 1 < Tab.Items.Count)
                {
                    Tab.Items.RemoveAt(index);
                    Tab.Items.Insert(index + 1, o);
                    Tab.SelectedIndex = index + 1;
                    GroupListbox.Items.RemoveAt(index);
                    GroupListbox.Items.Insert(index + 1, listo);
                    GroupListbox.SelectedIndex = index + 1;
                }
            }
        }

        //删除Tab页
        private void DeleTab_Click(object sender, RoutedEventArgs e)
        {
            int index = Tab.SelectedIndex;
            // A tab whose header is "AllChannels" is never deleted.
            if ((Tab.SelectedItem as TabItem).Header.ToString() != "AllChannels")
            {
                // The tab and the list entry are removed at the same index to keep them aligned.
                // The tab stops listening for refreshes, so it can be freed.
                DataService.DataServiceHelp.refreshEvent -= ((Tab.SelectedItem as TabItem).Content as UCChannelTabItem).RefreshCard;
                Tab.Items.RemoveAt(index);
                GroupListbox.Items.RemoveAt(index);
                // Selecting the same index afterwards moves the selection to the tab that followed
                // the deleted one.
                Tab.SelectedIndex = index;
                GroupListbox.SelectedIndex = index;
            }

        }

        //切换Tab页时同步listbox选中项
        private void Tab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Copies the tab selection into the list. GroupListbox_SelectionChanged copies it
            // back, and because the indices then match, no further change event follows.
            GroupListbox.SelectedIndex = Tab.SelectedIndex;
        }


        //下拉选择listbox值，切换对应的Tab页
        private void GroupListbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Tab.SelectedIndex = GroupListbox.SelectedIndex;
        }

        /// <summary>
        /// 改变NumericAdjustTextBox的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CornerRadiusButtonChangeNumericAdjustTextBox_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's caption becomes the step amount that StepSendValue_Click reads.
            SetValue.NumberValue.Text = (sender as Button).Content.ToString();
        }

        /// <summary>
        /// 发送通道
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SendAll_Click(object sender, RoutedEventArgs e)
        {
            // An empty step string sends the entered value as an absolute value. Non-numeric or
            // empty text sends nothing.
            if (double.TryParse(_NumericAdjustTextBox.NumberValue.Text, out double value))
            {
                SendAllValue(value, "");
            }
        }
        /// <summary>
        /// 发送通道值自定义方法
        /// </summary>
        /// <param name="value"></param>
        private void SendAllValue(double value, string StepValue = "")
        {
            List<UCNewChannelCard> UCNewChannelList = CommonHelp.ForeachControls(((Tab.SelectedItem as TabItem).Content as UCChannelTabItem).ChannelCardWrapPan);
            if (UCNewChannelList != null && UCNewChannelList.Count > 0)
            {
                List<ChannelModel> _channelCollection = new List<ChannelModel>();
                foreach (UCNewChannelCard _ucNewCard in UCNewChannelList)
                {
                    double tempValue = value;
                    // Only cards that are checked and whose Unlocked element is visible go into
                    // the batch; all others are left out.
                    if (_ucNewCard.ChBox.IsChecked == true && _ucNewCard.Unlocked.Visibility == Visibility.Visible)
                    {
                        // A step name of "Minus" or "Add" makes the value relative to the card's
                        // shown Number: Number 10 with a value of 2 gives 8 or 12. Any other name
                        // sends the value itself.
                        if (!String.IsNullOrWhiteSpace(StepValue))
                        {
                            if (StepValue.Equals("Minus"))
                            {
                                tempValue = _ucNewCard.uCNewChannelCardModel.Number - value;
                            }
                            if (StepValue.Equals("Add"))
                            {
                                tempValue = _ucNewCard.uCNewChannelCardModel.Number + value;
                            }
                        }
                        // The channel number comes from the header after its letter l.
                        // "Channel12".Split('l') yields "Channe" and "12", so the number is 12.
                        ChannelModel channel = new ChannelModel() { _channel = int.Parse(_ucNewCard.HeaderName.Content.ToString().Split('l')[1]), _channelATT = tempValue };
                        _channelCollection.Add(channel);
                    }
                }
                // The batch is sent even when no card qualifies, as an empty list.
                MainWindow._dataServiceHelp.SendValue(_channelCollection);
            }
        }

        /// <summary>
        /// 选择所有通道
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SelectAll_Click(object sender, RoutedEventArgs e)
        {
            UCNewChannelCardIsCheckedStatus(true);
        }

        /// <summary>
        /// 选择或反选UC通道值自定义方法
        /// </summary>
        /// <param name="_status"></param>
        private void UCNewChannelCardIsCheckedStatus(bool _status)
        {
            try
            {
                // Sets every card checkbox in the selected tab, and a failure is logged by its
                // message only.
                List<UCNewChannelCard> UCNewChannelList = CommonHelp.ForeachControls(((Tab.SelectedItem as TabItem).Content as UCChannelTabItem).ChannelCardWrapPan);
                if (UCNewChannelList != null && UCNewChannelList.Count > 0)
                {
                    foreach (UCNewChannelCard UCNew in UCNewChannelList)
                    {
                        UCNew.ChBox.IsChecked = _status;
                    }
                }
            }
            catch (Exception ex)
            {
                Log4NetHelper.Logger.Info(ex.Message);
            }
        }

        //取消所有通道的复选框事件
        private void _CancelAll_Click(object sender, RoutedEventArgs e)
        {
            UCNewChannelCardIsCheckedStatus(false);
        }

        //步进设置通道值
        private void StepSendValue_Click(object sender, RoutedEventArgs e)
        {
            if (double.TryParse(SetValue.NumberValue.Text, out double value))
            {
                // The clicked button's Name, such as "Minus" or "Add", is passed as the step mode.
                SendAllValue(value, (sender as Button).Name);
            }
        }
        //保存默认通道值
        private void SendDefaultAtt_Click(object sender, RoutedEventArgs e)
        {
            // Sends the "ASAV" command and shows a confirmation only when the reply's Status is
            // true; a false status shows nothing.
            BaseMessage _receiveBaseMessage = MainWindow._dataServiceHelp.SendValue("ASAV");
            if (_receiveBaseMessage.Status)
            {
                MessageShowSys.MBShow(true, "Attenuations are saved.", "Message");
            }
        }

    }
}
