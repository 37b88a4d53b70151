/*
 * Shows a small notification window in the bottom-right corner of the primary screen. Loading
 * slides it up from below the screen edge, and a timer slides it back down after a few seconds. A
 * storyboard animates Top for both the slide-in and the slide-out. The slide-out and the exit
 * button both finish by stopping the timer and closing the window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace bigprogramme.Views
{
    /// <summary>
    /// MessageShowSys.xaml 的交互逻辑
    /// </summary>
    public partial class MessageShowSys : Window
    {
        /// <summary>
        /// Seconds the notice stays up before the timer starts the slide-out.
        /// </summary>
        private readonly int TIMER_SPAN_SECOND = 3;

        private System.Windows.Media.Animation.Storyboard storyboard = new System.Windows.Media.Animation.Storyboard();
        private DispatcherTimer timer = new DispatcherTimer();
        public MessageShowSys(bool status, string msg, string title = "MSG")
        {
            InitializeComponent();
            // The window keeps a 4-pixel right margin, and a Top equal to the screen height puts
            // it just below the visible area, so the Loaded animation can slide it in.
            Left = SystemParameters.PrimaryScreenWidth - this.Width - 4;
            Top = SystemParameters.PrimaryScreenHeight;

            // A true status gives white text, and false gives a fixed RGB colour; the message and
            // the title share this brush.
            SolidColorBrush brush = status ? new SolidColorBrush(Colors.White) 
                : new SolidColorBrush(System.Windows.Media.Color.FromRgb(248, 231, 28));

            MsgTb.Text = msg;
            MsgTb.Foreground = brush;

            titleTB.Content = title;
            titleTB.Foreground = brush;
        }

        #region 窗体关闭动画

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Moves Top from 260 to minus the window height, sliding it off the top, then closes
            // it through CompletedEvent.
            this.WindowAnimation(260d, -this.Height, this.CompletedEvent);
        }

        private void WindowAnimation(double from, double to, EventHandler eventHandle = null)
        {
            // Each call builds a fresh storyboard, replacing the field's previous one.
            storyboard = new System.Windows.Media.Animation.Storyboard();
            if (eventHandle != null)
            {
                // When a handler is passed, finishing the storyboard stops the timer and closes
                // the window.
                storyboard.Completed += this.CompletedEvent;
            }
            var animation = new System.Windows.Media.Animation.DoubleAnimation();
            animation.From = from;
            animation.To = to;
            animation.EasingFunction = new System.Windows.Media.Animation.BackEase() { Amplitude = 0.5, EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut };
            animation.Duration = TimeSpan.FromSeconds(1.0);
            System.Windows.Media.Animation.Storyboard.SetTarget(animation, window);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(animation, new PropertyPath("(Top)"));
            storyboard.Children.Add(animation);
            storyboard.Begin(window, true);
        }

        private void CompletedEvent(object sender, EventArgs e)
        {
            timer.Stop();
            this.Close();
        }
        #endregion

        #region 右下角窗体显示及隐藏
        private void window_Loaded(object sender, RoutedEventArgs e)
        {

            // Slides in without a completion handler, so the window stays open; with a 1080 screen
            // and a 200 height, Top goes from 1080 to 876.
            WindowAnimation(SystemParameters.PrimaryScreenHeight, SystemParameters.PrimaryScreenHeight - this.Height - 4);

            timer.Tick += new EventHandler(Timer_Tick);
            timer.Interval = TimeSpan.FromSeconds(TIMER_SPAN_SECOND);
            timer.Start();
        }


        private void Timer_Tick(object sender, EventArgs e)
        {
            // Passing nulls is harmless because Button_Click ignores its arguments.
            Button_Click(null, null);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            WindowAnimation(SystemParameters.PrimaryScreenHeight - this.Height - 4, SystemParameters.PrimaryScreenHeight, this.CompletedEvent);
        }

        #endregion

        #region 静态方法
        /// <summary>
        /// Builds a notice and shows it without blocking the caller.
        /// </summary>
        public static void MBShow(bool status, string msg, string title = "Message")
        {
            new MessageShowSys(status, msg, title).Show();
        }

        #endregion
    }
}
