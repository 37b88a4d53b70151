using bigprogramme.Model;
using System;
using System.Timers;

namespace bigprogramme.Views
{
    public class ChannelComboBoxModel
    {
        /// <summary>
        /// 通道名
        /// </summary>
        public string Channel { get; set; }
        /// <summary>
        /// 通道状态
        /// </summary>
        public bool ChannelStatus { get; set; }

        public override string ToString()
        {
            // The combo box shows the channel name.
            return Channel;
        }
    }
    /// <summary>
    /// UCSweep_TaskContent.xaml 的交互逻辑
    /// </summary>
    public partial class UCSweep_TaskContent : System.Windows.Controls.UserControl
    {
        public double ATTValue = 0;
        /// <summary>
        /// 步进设置的时间
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// 轮寻状态
        /// </summary>
        public bool Status = false;
        /// <summary>
        /// 索引
        /// </summary>
        private int index = 1;
        /// <summary>
        /// 轮寻开关
        /// </summary>
        private bool TURN = true;
        /// <summary>
        /// 轮寻的数据
        /// </summary>
        public SweepPanelModel sweepPanelModel;
        /// <summary>
        /// 自 Start 起的步数
        /// </summary>
        private double stepCount = 0;

        public delegate void RemoveTaskEventHandler(UCSweep_TaskContent uCSweep_Task);

        /// <summary>
        /// The event is static, so every subscriber hears every removal. The argument says which
        /// control is meant.
        /// </summary>
        public static event RemoveTaskEventHandler _RemoveTask;

        public UCSweep_TaskContent(SweepPanelModel _sweepPanelModel)
        {
            InitializeComponent();
            timer.Elapsed += Timer_Elapsed;
            sweepPanelModel = _sweepPanelModel;
            DataContext = _sweepPanelModel;
        }
        /// <summary>
        /// 设置执行事件
        /// </summary>
        private void Timer_Elapsed(object sender, EventArgs e)
        {
            try
            {
                if (index <= sweepPanelModel.Loops)
                {
                    // The value is taken before stepCount moves, so the first tick gives Start.
                    // With Start 0, Step 0.5 and End 2, a loop gives 0, 0.5, 1, 1.5, 2, 1.5, 1,
                    // 0.5, 0.
                    double result = sweepPanelModel.Start + stepCount * sweepPanelModel.Step;
                    ATTValue = result;
                    if (TURN)
                    {
                        stepCount++;
                        if (result >= sweepPanelModel.End)
                        {
                            TURN = false;
                            stepCount -= 2;
                        }
                    }
                    else
                    {
                        stepCount--;
                        // A loop counts only once the value is back to Start or below. Because
                        // index starts at 1, Loops loops run, and a Loops of 0 or less stops on the
                        // first tick.
                        if (result <= sweepPanelModel.Start)
                        {
                            index++;
                            TURN = true;
                            stepCount += 2;
                        }
                    }
                }
                else
                {
                    // Resetting here and on Stop makes the next Run start from Start on loop 1.
                    timer.Stop();
                    ChangeButtonTag("Stop");
                    index = 1;
                    stepCount = 0;
                    TURN = true;
                    Status = false;
                }
            }
            catch (Exception ex)
            {
                // This keeps a failed tick from escaping the timer thread. It is logged at Info
                // level only.
                HjUIElementControlsLibrary.Log4NetHelper.Logger.Info(ex.Message);
            }
        }

        /// <summary>
        /// 三个事件函数
        /// </summary>
        public void _opBtn_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {

                string _name = (sender as System.Windows.Controls.Label).Content.ToString();
                // The label's current text picks its next text. It changes after the switch, so a
                // Run that throws leaves the labels as they were.
                switch (_name)
                {
                    case "Run":
                        Start_Click(null, null);
                        Status = true;
                        break;
                    case "Pause":
                        Pause_Click(null, null);
                        Status = false;
                        break;
                    case "Continue":
                        Status = true;
                        Continue_Click(null, null);
                        break;
                }
                ChangeButtonTag(_name);
            }
            catch (Exception ex)
            {
                HjUIElementControlsLibrary.Log4NetHelper.Logger.Info(ex.Message);
            }
        }
        public void _reBtn_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Status = false;
            switch ((sender as System.Windows.Controls.Label).Content.ToString())
            {
                case "Remove":
                    _RemoveTask?.Invoke(this);
                    break;
                case "Stop":
                    timer.Stop();
                    index = 1;
                    stepCount = 0;
                    TURN = true;
                    break;
            }
            ChangeButtonTag((sender as System.Windows.Controls.Label).Content.ToString());

        }
        /// <summary>
        /// 开始计时
        /// </summary>
        public void Start_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The interval is read again on each Run, in milliseconds. It must be above zero, or
            // Timer throws, and the caller's catch logs it.
            timer.Interval = sweepPanelModel.Interval;
            timer.Start();
        }
        /// <summary>
        /// 暂停计时
        /// </summary>
        public void Pause_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            timer.Stop();
        }
        /// <summary>
        /// 继续计时
        /// </summary>
        public void Continue_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Continue keeps the interval set by the last Run.
            timer.Start();
        }
        /// <summary>
        /// 改变对应按钮的标识TAG
        /// </summary>
        private void ChangeButtonTag(string _name)
        {
            // Elapsed runs on a thread-pool thread, so label changes go through the Dispatcher.
            Dispatcher.Invoke(() =>
            {
                switch (_name)
                {
                    case "Run":
                        _opBtn.Content = "Pause";
                        _reBtn.Content = "Stop";
                        break;
                    case "Pause":
                        _opBtn.Content = "Continue";
                        break;
                    case "Continue":
                        _opBtn.Content = "Pause";
                        break;
                    case "Stop":
                        _opBtn.Content = "Run";
                        _reBtn.Content = "Remove";
                        break;
                }
            });
        }
    }
}
