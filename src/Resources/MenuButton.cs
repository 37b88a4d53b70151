/*
 * A Button that shows a selected state by setting or clearing its own Background.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace bigprogramme.Resources
{
    /// <summary>
    /// 菜单按钮：ClickedBackGround 为 true 时高亮，BtnIndex 为菜单中的序号
    /// </summary>
    public class MenuButton : Button
    {
        private bool _clickedBackGround;
        public bool ClickedBackGround
        {
            get { return _clickedBackGround; }
            set
            {
                _clickedBackGround = value;
                if (value)
                {
                    Background = Brushes.LightSkyBlue;
                }
                else
                {
                    // Clearing the local value, rather than setting another colour, lets a style
                    // or the default background show again.
                    ClearValue(BackgroundProperty);
                }
            }
        }

        public string BtnIndex { get; set; }
    }
}
