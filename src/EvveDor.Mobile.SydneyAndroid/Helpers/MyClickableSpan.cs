using System;
using Android.Text.Style;
using Android.Views;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// A link span whose tap raises <see cref="Click"/>.
    /// </summary>
    public class MyClickableSpan : ClickableSpan
    {
        public event Action<View> Click;

        public override void OnClick(View widget)
        {
            Click?.Invoke(widget);
        }
    }
}
