/*
 * Base fragment that holds references shared by the app's screens: connection toolbar views,
 * helpers, the owning NavigationDrawerActivity, the user service and two bottom toolbar buttons,
 * all assigned from outside through public setters. It listens for two switches, download-on-WiFi
 * and notifications, and stores each user change as a per-user setting keyed by MyContext.CUID.
 * Turning notifications on or off also shows a toast and records a tracking event. On every start
 * it shows the in-app alert unless it has been dismissed. MyContext must be set before a switch
 * event or a restart, because both paths read it.
 */
using System;
using Android.Views;
using Android.OS;
using AndroidX.Fragment.App;
using Android.Widget;
using Autofac;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.WebServices;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using AndroidX.AppCompat.App;
using Android.Content.Res;

namespace EvveDor.Mobile.SydneyAndroid.Fragments
{
    public class BaseFragment : AndroidX.Fragment.App.Fragment, CompoundButton.IOnCheckedChangeListener
    {
        public AndroidX.AppCompat.Widget.Toolbar ConnectionToolbar { get; set; }
        public Android.Widget.TextView ConnectionText { get; set; }

        public ExceptionHandler ExceptionHandle { get; set; }
        public DialogFragmentHelper DialogFragmentHelper { get; set; }
        public NavigationDrawerActivity MyContext { get; set; }
        public UserService MyUserService { get; set; }

        public Button BottomToolbarItemOne { get; set; }
        public Button BottomToolbarItemTwo { get; set; }

        /// <summary>
        /// Shared checked-change handler, dispatched by view id, so one fragment can serve as
        /// listener for several switches. Ids other than the two listed are ignored. Each case
        /// catches its own failure and shows a generic toast on MyContext.
        /// </summary>
        public virtual async void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            switch (buttonView.Id)
            {
                case Resource.Id.DownloadOnWifi:
                    try
                    {
                        // Pressed is true only while the user is touching the switch. A change
                        // made in code, such as setting Checked when a saved value is restored,
                        // therefore does not write the setting back.
                        if (buttonView.Pressed)
                        {
                            await App.DownloadOptionsRepository.SaveUserDownloadOptionAsync(new DownloadOptions { WiFiOnly = isChecked, CUID = MyContext.CUID });
                        }
                    }
                    catch (Exception ex)
                    {
                        Android.Widget.Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Short).Show();
                    }
                    break;
                case Resource.Id.notificationSwitch:
                    try
                    {
                        if (buttonView.Pressed)
                        {
                            // Saves the enabled flag for this user's CUID before the toast and the
                            // tracking event. If the save throws, the catch below shows the error
                            // toast and no event is recorded.
                            await App.LocalNotificationSettingRepository.SaveNotificationOptionAsyncAsync(new LocalNotificationSetting { Enabled = isChecked, CUID = MyContext.CUID });

                            if (isChecked)
                            {
                                Android.Widget.Toast.MakeText(MyContext, "You will be notified about Save to and Remove from device events. ", ToastLength.Short).Show();
                                // Tracking entry carries the UTC time, whether the device is
                                // online at that moment, the EsdsFragment page id and the
                                // turned-on event type. The else branch differs only in the event
                                // type.
                                App.EventRepository.SaveEventAsync(new EventTracker
                                {
                                    datetime = DateTime.UtcNow,
                                    Online = MyContext.CheckNetworkConnectivity(),
                                    PageId = (int)PageDictionary.Page.EsdsFragment,
                                    TrackingEventId = (int)TrackEventDictionary.EventType.NotificationsTurnedOn
                                });
                            }
                            else
                            {
                                Android.Widget.Toast.MakeText(MyContext, "You will no longer be notified about Save to and Remove from device events. ", ToastLength.Short).Show();
                                App.EventRepository.SaveEventAsync(new EventTracker
                                {
                                    datetime = DateTime.UtcNow,
                                    Online = MyContext.CheckNetworkConnectivity(),
                                    PageId = (int)PageDictionary.Page.EsdsFragment,
                                    TrackingEventId = (int)TrackEventDictionary.EventType.NotificationsTurnedOff
                                });
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        Android.Widget.Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Short).Show();
                    }
                    break;
                default:
                    break;
            }
        }

        public override void OnStart()
        {
            base.OnStart();

            // App.inAppAlertDismissed is a static flag on App, so once the alert is dismissed no
            // fragment shows it again on start.
            if (!App.inAppAlertDismissed)
            {
                App.DisplayInAppAlert(null);
            }
        }
    }
}
