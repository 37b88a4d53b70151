using System.Windows.Controls;

namespace bigprogramme.Resources
{
    /// <summary>
    /// NumericAdjustTextBox 的加减按钮
    /// </summary>
    public class CornerRadiusButton : Button
    {
    }
}
