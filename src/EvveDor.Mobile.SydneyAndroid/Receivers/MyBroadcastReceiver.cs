/*
 * Turns two kinds of Android system signal into plain .NET events that carry no data, so
 * subscribers must read the current state themselves. MyBroadcastReceiver compares an incoming
 * intent's action with the connectivity-change and download-complete action strings and raises the
 * matching event. MyNetworkCallback builds a network request for Wi-Fi or cellular networks and
 * raises ConnectionStatusChanged whenever a matching network becomes available or is lost. It
 * reports only after Enable has registered it with the ConnectivityManager, and Disable
 * unregisters that same registration.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities;


namespace EvveDor.Mobile.SydneyAndroid.Receivers
{
	[BroadcastReceiver(Enabled = true)]
	public class MyBroadcastReceiver : BroadcastReceiver
	{
		const string CONNECTIVITY_CHANGE = "android.net.conn.CONNECTIVITY_CHANGE";
		const string DOWNLOAD_COMPLETE = "android.intent.action.DOWNLOAD_COMPLETE";

		public event EventHandler ConnectionStatusChanged;

		public event EventHandler DownloadCompleted;

	    /// <summary>
        /// Raises the matching event when connectivity changes or a download completes.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="intent"></param>
        public override void OnReceive (Context context, Intent intent)
		{
			string action = intent.Action;

			if (action.Equals (CONNECTIVITY_CHANGE))
			{
				// The event field is null when nobody has subscribed, so the check avoids a
				// NullReferenceException.
				if (null != ConnectionStatusChanged)
				{
					ConnectionStatusChanged(this, EventArgs.Empty);
				}
			}

			// The two checks are independent, and an action can match at most one of the
			// constants.
			if (action.Equals(DOWNLOAD_COMPLETE))
			{
				if (null != DownloadCompleted)
				{
					DownloadCompleted(this, EventArgs.Empty);
				}
			}
		}
	}

	/// <summary>
    /// Work around for MyBroadcastReceiver as the only way to listen for wifi changes as of Android 8
    /// </summary>
	public class MyNetworkCallback : ConnectivityManager.NetworkCallback
	{
		NetworkRequest NetworkRequest { get; set; }

		BaseActivity MyContext { get; set; }

		ConnectivityManager MyConnectivityManager { get; set; }

		public event EventHandler ConnectionStatusChanged;

		public MyNetworkCallback(BaseActivity baseActivity)
		{
			MyContext = baseActivity;
			MyConnectivityManager = (ConnectivityManager)MyContext.GetSystemService(Context.ConnectivityService);
			// With several transport types added, a network that satisfies any one of them matches
			// the request.
			NetworkRequest = new NetworkRequest.Builder()
				.AddTransportType(TransportType.Wifi)
				.AddTransportType(TransportType.Cellular)
				.Build();
		}

		public void Enable()
		{
			MyConnectivityManager.RegisterNetworkCallback(NetworkRequest, this);
		}

		public void Disable()
		{
			MyConnectivityManager.UnregisterNetworkCallback(this);
		}

		/// <summary>
		/// Fires once per matching network, so with both Wi-Fi and cellular up, subscribers can get
		/// more than one event in a row.
		/// </summary>
		public override void OnAvailable(Network network)
		{
			base.OnAvailable(network);

			if (null != ConnectionStatusChanged)
				ConnectionStatusChanged(this, EventArgs.Empty);

		}

		public override void OnLost(Network network)
		{
			base.OnLost(network);
			if (null != ConnectionStatusChanged)
				ConnectionStatusChanged(this, EventArgs.Empty);
		}
	}
}
