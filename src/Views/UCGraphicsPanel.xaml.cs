/*
 * A user control with no code beyond loading its XAML in the constructor.
 */
using System.Windows.Controls;

namespace bigprogramme.Views
{
    /// <summary>
    /// UCGraphicsPanel.xaml 的交互逻辑
    /// </summary>
    public partial class UCGraphicsPanel : UserControl
    {
        public UCGraphicsPanel()
        {
            InitializeComponent();
        }
    }
}
