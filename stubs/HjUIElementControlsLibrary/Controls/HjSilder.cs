// Stand-in for the maker's HjUIElementControlsLibrary (not published): the channel card's slider,
// a plain WPF Slider.
using System.Windows.Controls;

namespace HjUIElementControlsLibrary.Controls
{
    public class HjSilder : Slider
    {
    }
}
