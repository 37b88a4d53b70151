/*
 * Plain data without change notification; Interval and Loops are whole numbers, while Start, End
 * and Step are doubles.
 */
namespace bigprogramme.Model
{
    /// <summary>
    /// 扫描任务：通道、起止值、步进、间隔（毫秒）和循环次数
    /// </summary>
    public class SweepPanelModel
    {
        public int Channel { get; set; }
        public double Start { get; set; }
        public double End { get; set; }
        public double Step { get; set; }
        public int Interval { get; set; }
        public int Loops { get; set; }
    }
}
