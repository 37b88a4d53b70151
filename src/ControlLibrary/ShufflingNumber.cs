/*
 * A Label whose only addition is a font size of 28, set in its constructor.
 */
using System.Windows.Controls;

namespace bigprogramme.ControlLibrary
{
    /// <summary>
    /// 通道卡片上的大号数字，Content 绑定卡片的 Number
    /// </summary>
    public class ShufflingNumber : Label
    {
        public ShufflingNumber()
        {
            FontSize = 28;
        }
    }
}
