/*
 * Tag is copied from Tag_c once in the constructor, so later changes to Tag_c do not move it;
 * DataContext is the model passed in.
 */
using bigprogramme.Model;
using System.Windows.Controls;

namespace bigprogramme.Views
{
    /// <summary>
    /// 主界面底部一个通道的当前衰减量；Tag 为通道名，MainView 据此查找
    /// </summary>
    public partial class UCCurrentAttenuation : UserControl
    {
        public UCCurrentAttenuation(CurrentAttenuationModel _currentAttenuationModel)
        {
            InitializeComponent();
            Tag = _currentAttenuationModel.Tag_c;
            DataContext = _currentAttenuationModel;
        }
    }
}
