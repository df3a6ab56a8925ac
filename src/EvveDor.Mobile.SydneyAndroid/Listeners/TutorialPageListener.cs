/*
 * Keeps the tutorial screen's controls in step with the ViewPager. On each page change it updates
 * the Skip button, the activity's stored position and the page indicator image.
 */
using AndroidX.ViewPager.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities;

namespace EvveDor.Mobile.SydneyAndroid.Listeners
{
    public class TutorialPageListener : ViewPager.SimpleOnPageChangeListener
    {
        private TutorialActivity MyContext { get; set; }

        public TutorialPageListener(TutorialActivity context) : base()
        {
            MyContext = context;
        }

        public override void OnPageSelected(int position)
        {
            // Position 4 is the fifth page. Skip is made invisible there, keeping its space in the
            // layout, and is visible on every other page.
            MyContext.Skip.Visibility = position == 4 ? Android.Views.ViewStates.Invisible : Android.Views.ViewStates.Visible;
            MyContext.PagerCurrentPosition = position;

            // Positions 0 to 4 map to indicator images tutorialPager1 to tutorialPager5. Any other
            // position leaves the current image in place.
            switch (position)
            {
                case 0:
                    MyContext.TutorialIndicator.SetImageResource(Resource.Drawable.tutorialPager1);
                    break;
                case 1:
                    MyContext.TutorialIndicator.SetImageResource(Resource.Drawable.tutorialPager2);
                    break;
                case 2:
                    MyContext.TutorialIndicator.SetImageResource(Resource.Drawable.tutorialPager3);
                    break;
                case 3:
                    MyContext.TutorialIndicator.SetImageResource(Resource.Drawable.tutorialPager4);
                    break;
                case 4:
                    MyContext.TutorialIndicator.SetImageResource(Resource.Drawable.tutorialPager5);
                    break;
                default:
                    break;
            }

        }
    }


}
