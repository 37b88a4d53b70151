/*
 * A Slider that draws HjContent at its top-left corner, over the normal rendering. HjContent is
 * registered with AffectsRender, so setting it redraws the text. Turn is a plain property, and
 * changing it redraws nothing.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace bigprogramme.Resources
{
    /// <summary>
    /// 动态控制的进度条：Turn 为当前方向（true 上升），HjContent 为显示在其上的文字
    /// </summary>
    public class HjSlider : Slider
    {
        public bool Turn { get; set; }

        public static readonly DependencyProperty HjContentProperty = DependencyProperty.Register("HjContent", typeof(string), typeof(HjSlider),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender));

        public string HjContent
        {
            get { return (string)GetValue(HjContentProperty); }
            set { SetValue(HjContentProperty, value); }
        }

        public HjSlider()
        {
            // Room above the track for the text.
            MinHeight = 40;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The base rendering comes first so that the text is drawn on top of it.
            base.OnRender(drawingContext);
            // A null HjContent is drawn as empty text, in 12-unit black Segoe UI scaled to the
            // control's DPI.
            drawingContext.DrawText(new FormattedText(HjContent ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 12, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip), new Point(0, 0));
        }
    }
}
