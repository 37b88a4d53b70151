/*
 * Only title raises PropertyChanged; setting Return notifies nothing, so a bound view will not see
 * it change.
 */
namespace bigprogramme.Model
{
    /// <summary>
    /// 动态控制的标题和方向（Return 为 true 时上升）
    /// </summary>
    public class CarDataModel : NotificationObject
    {
        private string _title;
        public string title
        {
            get { return _title; }
            set { _title = value; NotifyPropertyChanged("title"); }
        }

        public bool Return { get; set; }
    }
}
