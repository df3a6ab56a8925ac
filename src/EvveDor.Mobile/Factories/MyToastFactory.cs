/*
 * Shows a long Android toast, posting it to the stored activity's UI thread so DisplayToast can be
 * called from any thread.
 */
using Android.Widget;
using EvveDor.Mobile.Interfaces;

namespace EvveDor.Mobile.Factories
{
	public class MyToastFactory : IToast
	{
		Android.App.Activity MyContext { get; set; }

		public MyToastFactory(Android.App.Activity context)
		{
			MyContext = context;
		}
		
		public void DisplayToast(string message)
		{
			MyContext.RunOnUiThread(() => 
				{
					Toast.MakeText(MyContext, message, ToastLength.Long).Show();
				});
		}
	}
}
