/*
 * Each property raises PropertyChanged with a name spelled exactly as the property, including the
 * lower-case foreground. A set raises the event even when the value has not changed.
 */
namespace bigprogramme.Model
{
    /// <summary>
    /// 通道卡片：通道名、步进、最大值、当前值，foreground 为查找到的通道
    /// </summary>
    public class UCNewChannelCardModel : NotificationObject
    {
        private string _showWatermarkText;
        public string ShowWatermarkText
        {
            get { return _showWatermarkText; }
            set { _showWatermarkText = value; NotifyPropertyChanged("ShowWatermarkText"); }
        }

        private double _step;
        public double Step
        {
            get { return _step; }
            set { _step = value; NotifyPropertyChanged("Step"); }
        }

        /// <summary>
        /// Stored as given: nothing here keeps Number within BarMaximum or rounds it to Step.
        /// </summary>
        private double _barMaximum;
        public double BarMaximum
        {
            get { return _barMaximum; }
            set { _barMaximum = value; NotifyPropertyChanged("BarMaximum"); }
        }

        private double _number;
        public double Number
        {
            get { return _number; }
            set { _number = value; NotifyPropertyChanged("Number"); }
        }

        /// <summary>
        /// Holds a bool, not a Brush; a view has to turn it into a colour itself.
        /// </summary>
        private bool _foreground;
        public bool foreground
        {
            get { return _foreground; }
            set { _foreground = value; NotifyPropertyChanged("foreground"); }
        }
    }
}
