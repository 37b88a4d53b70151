/*
 * Plain values with no change notification, so later edits to an instance reach no binding.
 */
namespace bigprogramme.Model
{
    /// <summary>
    /// 动态控制的输入，Start 时从界面复制
    /// </summary>
    public class DynamicControlModel
    {
        public string comboBoxA1 { get; set; }
        public string comboBoxA2 { get; set; }
        public int Reverse { get; set; }
        public int Interval { get; set; }
        public double Step { get; set; }
        public double valueA1 { get; set; }
        public double valueA2 { get; set; }
    }
}
