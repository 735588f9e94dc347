// Stand-in for PixelLab.Wpf's transitions (not served by any registry): TransitionPresenter shows
// its Content and keeps the Transition it is given; the animation between two contents is the
// real library's renderer, so the content is swapped plainly.
using System.Windows.Controls;

namespace PixelLab.Wpf.Transitions
{
    public class Transition
    {
    }

    public class RotateTransition : Transition
    {
    }

    public class DoorTransition : Transition
    {
    }

    public class TransitionPresenter : ContentControl
    {
        public Transition Transition { get; set; }
    }
}
