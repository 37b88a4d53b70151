/*
 * LabName and TextValue raise PropertyChanged under their own names. Tag_c does not, and
 * UCCurrentAttenuation reads it only once, when its constructor copies it into Tag.
 */
namespace bigprogramme.Model
{
    /// <summary>
    /// 主界面底部的通道衰减显示
    /// </summary>
    public class CurrentAttenuationModel : NotificationObject
    {
        private string _labName;
        public string LabName
        {
            get { return _labName; }
            set { _labName = value; NotifyPropertyChanged("LabName"); }
        }

        private double _textValue;
        public double TextValue
        {
            get { return _textValue; }
            set { _textValue = value; NotifyPropertyChanged("TextValue"); }
        }

        public string Tag_c { get; set; }
    }
}
