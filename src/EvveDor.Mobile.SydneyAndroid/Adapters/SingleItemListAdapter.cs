using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Settings.Copyright;
using System.Collections.Generic;
using System.Linq;

namespace EvveDor.Mobile.SydneyAndroid.Adapters
{
    public class SingleItemListAdapter : BaseAdapter<string> 
    {
        List<string> Items { get; set; }
        public Caller ListCaller { get; set; }
        BaseActivity Owner { get; set; }

        public SingleItemListAdapter(BaseActivity owner, List<string> items, Caller listCaller)
        {
            Owner = owner;
            Items = items;
            ListCaller = listCaller;
        }

        public enum Caller { Ebinder = 1, Copyright = 2 }

        public override int Count => Items.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return Items.ElementAt(position);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position] => Items.ElementAt(position);

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The "new view" flag is recorded before inflating, so the click handler is attached
            // once per inflated view.
            bool isNewView = convertView == null;
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.list_item_document, parent, false);
            }
            var documentName = convertView.FindViewById<TextView>(Resource.Id.ListItem);

            documentName.Text = Items.ElementAt(position);

            if (isNewView)
            convertView.Click += (a, b) =>
            {
              
                // ListCaller is checked when the click happens, so a change made after binding
                // still takes effect.
                if (ListCaller == Caller.Copyright)
                {
                    Intent copyright = new Intent(Owner, typeof(CopyrightDetailsActivity));
                    // Both extras default to empty strings, so a name with no match still starts
                    // the screen, just with empty title and URL.
                    copyright.PutExtra("title", "");
                    copyright.PutExtra("url", "");

                    // The captured TextView is the same one rebound on reuse, so the switch sees
                    // the row currently shown. Matching is exact and case-sensitive.
                    switch (documentName.Text)
                    {
                        case "AutoFac":
                            copyright.PutExtra("title", "AutoFac");
                            copyright.PutExtra("url", "file:///android_asset/AutoFacLicense.txt");
                            break;
                        case "Sqlite":
                            copyright.PutExtra("title", "Sqlite");
                            copyright.PutExtra("url", "file:///android_asset/SqliteLicense.txt");
                            break;
                        case "Zxing .Net Mobile":
                            copyright.PutExtra("title", "Zxing .Net Mobile");
                            copyright.PutExtra("url", "file:///android_asset/ZxingLicense.txt");
                            break;
                    }

                    Owner.StartActivity(copyright);
                }
            };
            
            return convertView;
        }

       
    }
}
