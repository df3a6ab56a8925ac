/*
 * Decides whether a touch on a card lands on a small target rectangle or on the rest of the card,
 * and fires one of two callbacks. Both methods share one static isClick flag. A Down inside the
 * rectangle sets the flag, and a later Up or Cancel inside it fires the target action only while
 * the flag is still set. A Down, Up or Cancel outside the rectangle clears the flag, and a Down
 * outside fires the normal click at once. Exceptions thrown by the callbacks are caught and
 * dropped.
 */
using Android.Views;
using System;
using AndroidGraphRect = Android.Graphics.Rect;

namespace EvveDor.Mobile.SydneyAndroid.Helpers.ContainerManagement
{
    public class ContainerCardTouchHelper
    {
        internal static void TouchMoreEvent(MotionEventActions eventActions, float x, float y, AndroidGraphRect rectangle, Action ActionMoreClick, Action NormalClick)
        {
            try
            {
                // The coordinates are truncated to int before the hit test, so x = 10.9 is tested
                // as 10.
                if (rectangle.Contains((int)x, (int)y))
                {
                    if (eventActions == MotionEventActions.Down)
                    {
                        isClick = true;
                    }
                    else if ((eventActions == MotionEventActions.Up || eventActions == MotionEventActions.Cancel) && isClick == true)
                    {
                        ActionMoreClick();
                    }
                }
                else
                {

                    // Move events outside the rectangle match no case and leave the flag alone, so
                    // dragging out and back in still lets an Up inside fire the action.
                    switch (eventActions)
                    {
                        case MotionEventActions.Up:
                        case MotionEventActions.Cancel:
                        case MotionEventActions.Down:
                            isClick = false;
                            if (eventActions == MotionEventActions.Down)
                            {
                                NormalClick();
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        internal static void TouchChangeStatusEvent(MotionEventActions eventActions, float x, float y, AndroidGraphRect rectangle, Action ActionStatusClick, Action NormalClick)
        {
            try
            {
                if (rectangle.Contains((int)x, (int)y))
                {
                    if (eventActions == MotionEventActions.Down)
                    {
                        isClick = true;
                    }
                    else if ((eventActions == MotionEventActions.Up || eventActions == MotionEventActions.Cancel) && isClick == true)
                    {
                        ActionStatusClick();
                        // Clearing the flag here means a further Up or Cancel without a new Down
                        // inside the rectangle does not fire the status action again.
                        isClick = false;
                    }
                }
                else
                {
                    switch (eventActions)
                    {
                        case MotionEventActions.Up:
                        case MotionEventActions.Cancel:
                        case MotionEventActions.Down:
                            isClick = false;
                            if (eventActions == MotionEventActions.Down)
                            {
                                NormalClick();
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Being static, this one flag is shared by both methods and by every caller, so a Down
        /// seen by one method can arm an Up handled by the other.
        /// </summary>
        private static bool isClick;
    }
}
