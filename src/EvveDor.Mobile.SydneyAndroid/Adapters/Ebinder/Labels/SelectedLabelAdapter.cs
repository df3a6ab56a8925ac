/*
 * Fills a list of label-setting rows and routes taps on them to GhsContainerActivity. GetView
 * reuses or inflates a row, then branches on each SelectedLabelItem's CellLabelType. GHS container
 * rows get fixed titles chosen by position 0–4, and user-label rows take their titles from the
 * item. Position 1 of either kind can show pictograms in up to four image slots. The slots and
 * their fill flags are adapter fields that every GetView call reassigns, so the pictogram helpers
 * act on whichever row is being bound. Taps pass a connectivity check, map the row position to a
 * screen index, and start the activity with the document id, that index and JSON of the item's
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels.GhsContainer;
using Newtonsoft.Json;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels
{
    public class SelectedLabelAdapter : BaseAdapter<string>
    {
        /// <summary>
        /// These point to the four pictogram slots of the row currently being bound; GetView
        /// reassigns them on each call.
        /// </summary>
        public ImageView ghsImage1;
        public ImageView ghsImage2;
        public ImageView ghsImage3;
        public ImageView ghsImage4;
        
        /// <summary>
        /// Each flag is set when its slot receives an image in SetGhsPictogramImage; nothing here
        /// sets any of them back to false.
        /// </summary>
        public bool imageOneHasFile = false;
        public bool imageTwoHasFile = false;
        public bool imageThreeHasFile = false;
        public bool imageFourHasFile = false;
        
        SelectedLabelActivity Owner { get; set; }
        /// <summary>
        /// A one-shot request, consumed in GetGhsPictogram, to hide the slots beyond the number of
        /// selected pictograms.
        /// </summary>
        public bool ResetPictogramsIcons { get; set; }
        public IList<SelectedLabelItem> Rows { get; set; }

        public SelectedLabelAdapter(SelectedLabelActivity owner, IList<SelectedLabelItem> rows)
        {
            Owner = owner;
            Rows = rows;
        }

        public override int Count => Rows.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            // Items are exposed by their title only, and GetItemId below is just the position.
            return Rows.ElementAt(position).Title;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position] => Rows.ElementAt(position).Title;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row keeps its earlier view state, so every visibility this method relies
            // on is set again below rather than assumed.
            if (convertView == null)
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.selected_label_row_item, parent, false);
            
            var title = convertView.FindViewById<TextView>(Resource.Id.titleTextView);
            var subTitle = convertView.FindViewById<TextView>(Resource.Id.subTitleTextView);
            var ghsPictogramsView = convertView.FindViewById<RelativeLayout>(Resource.Id.ghsPictogramsView);
            // The pictogram panel is hidden on every bind so a recycled row never keeps another
            // row's images; only position 1 turns it back on.
            ghsPictogramsView.Visibility = ViewStates.Gone;
            ghsImage1 = convertView.FindViewById<ImageView>(Resource.Id.ghs_image_one);
            ghsImage2 = convertView.FindViewById<ImageView>(Resource.Id.ghs_image_two);
            ghsImage3 = convertView.FindViewById<ImageView>(Resource.Id.ghs_image_three);
            ghsImage4 = convertView.FindViewById<ImageView>(Resource.Id.ghs_image_four);
            var menuArrow = convertView.FindViewById<ImageView>(Resource.Id.row_menu_arrow);

            // The row's kind decides how it is filled; a CellLabelType that matches neither case
            // leaves the row's reused texts unchanged.
            var item = Rows.ElementAt(position);
            
            switch (item.CellLabelType)
            {
                case LabelEnums.CellLabelType.GHSContainer:
                    subTitle.Text = item.SubTitle;

                    // On the pictogram row, the subtitle gives way to the images whenever any
                    // pictogram data exists, and it is shown otherwise.
                    if (position == 1)
                        subTitle.Visibility = item.GhsPictograms != null && 
                                              item.GhsPictograms.indexing_data != null && 
                                              item.GhsPictograms.indexing_data.Count > 0
                            ? ViewStates.Gone
                            : ViewStates.Visible;

                    LoadGhsContainerItemTitles(position, title, ghsPictogramsView, item);
                    break;

                case LabelEnums.CellLabelType.UserLabel:
                    // Invisible keeps the arrow's space in the layout; only the row at position 3
                    // shows the arrow.
                    menuArrow.Visibility = position == 3 ? ViewStates.Visible : ViewStates.Invisible;
                    LoadUserDefinedLabels(position, title, subTitle, ghsPictogramsView, item);
                    break;
            }
            return convertView;
        }

        /// <summary>
        /// Titles depend only on position; a position outside 0–4 keeps whatever title the reused
        /// row had.
        /// </summary>
        void LoadGhsContainerItemTitles(int position, TextView title, RelativeLayout ghsPictogramsView, SelectedLabelItem item)
        {
            switch (position)
            {
                case 0:
                    title.Text = "Select Label Size";
                    break;
                    
                case 1:
                    title.Text = "Select GHS Pictograms";
                    ghsPictogramsView.Visibility = ViewStates.Visible;
                    GetGhsPictogram(item);
                    break;
                    
                case 2:
                    title.Text = "Select Data Field";
                    break;
                    
                case 3:
                    title.Text = "Other Label Information";
                    break;
                    
                case 4:
                    title.Text = "Print Options";
                    break;
            }
        }

        /// <summary>
        /// At position 1, SubTitle is treated as a drawable name. A non-empty value is shown as a
        /// hazard symbol in place of subtitle text, and an empty one leaves a blank subtitle.
        /// </summary>
        void LoadUserDefinedLabels(int position, TextView title, TextView subTitle, RelativeLayout ghsPictogramsView, SelectedLabelItem item)
        {
            switch (position)
            {
                case 0:
                    title.Text = item.Title;
                    subTitle.Text = item.SubTitle;
                    break;
                    
                case 1:
                    title.Text = item.Title;
                    subTitle.Visibility = ViewStates.Gone;
                    if (!string.IsNullOrEmpty(item.SubTitle))
                    {
                        ghsPictogramsView.Visibility = ViewStates.Visible;
                        SetHazardSymbol(item);
                        break;
                    }
                    // This undoes the Gone set above when there is no symbol to show.
                    subTitle.Visibility = ViewStates.Visible;
                    subTitle.Text = string.Empty;
                    break;
                    
                case 2:
                    title.Text = item.Title;
                    subTitle.Text = item.SubTitle;
                    break;
                    
                case 3:
                    title.Text = item.Title;
                    subTitle.Text = item.SubTitle;
                    break;
            }
        }

        /// <summary>
        /// Places the image in the first slot that either has no drawable or has not been flagged
        /// yet. Example: on a fresh adapter the first call fills slot one and sets its flag; the
        /// second call skips slot one and fills slot two. Once all four slots are taken, a call
        /// changes nothing, so at most four pictograms appear.
        /// </summary>
        void SetGhsPictogramImage(string src)
        {
            if (ghsImage1.Drawable == null || !imageOneHasFile)
            {
                // GetIdentifier looks the name up among the app's drawable resources and returns 0
                // when nothing matches.
                int resourceId = Owner.Resources.GetIdentifier(src, "drawable", Owner.PackageName);
                ghsImage1.SetImageResource(resourceId);
                imageOneHasFile = true;
                return;
            }

            if (ghsImage2.Drawable == null || !imageTwoHasFile)
            {
                int resourceId = Owner.Resources.GetIdentifier(src, "drawable", Owner.PackageName);
                ghsImage2.SetImageResource(resourceId);
                imageTwoHasFile = true;
                return;
            }

            if (ghsImage3.Drawable == null || !imageThreeHasFile)
            {
                int resourceId = Owner.Resources.GetIdentifier(src, "drawable", Owner.PackageName);
                ghsImage3.SetImageResource(resourceId);
                imageThreeHasFile = true;
                return;
            }

            if (ghsImage4.Drawable == null || !imageFourHasFile)
            {
                int resourceId = Owner.Resources.GetIdentifier(src, "drawable", Owner.PackageName);
                ghsImage4.SetImageResource(resourceId);
                imageFourHasFile = true;
            }
        }
        
        /// <summary>
        /// All four slots are made visible first. Then each selected entry with a known icon_class
        /// is placed in list order; an unknown class is skipped and takes no slot.
        /// </summary>
        void GetGhsPictogram(SelectedLabelItem item)
        {
            ghsImage1.Visibility = ViewStates.Visible;
            ghsImage2.Visibility = ViewStates.Visible;
            ghsImage3.Visibility = ViewStates.Visible;
            ghsImage4.Visibility = ViewStates.Visible;
            
            if (item.GhsPictograms != null && item.GhsPictograms.indexing_data != null)
            {
                foreach (var ghsPictogram in item.GhsPictograms.indexing_data)
                {
                    if (!string.IsNullOrEmpty(ghsPictogram.icon_class) && ghsPictogram.selected)
                    {
                        switch (ghsPictogram.icon_class)
                        {
                            case "GhsAcid":
                                SetGhsPictogramImage("ghs_acid");
                                break;
                            
                            case "GhsExplosive":
                                SetGhsPictogramImage("ghs_explosive");
                                break;
                            
                            case "GhsFlame":
                                SetGhsPictogramImage("ghs_flame");
                                break;
                            
                            case "GhsOxidize":
                                SetGhsPictogramImage("ghs_oxidize");
                                break;
                            
                            case "GhsGas":
                                SetGhsPictogramImage("ghs_gas");
                                break;
                            
                            case "GhsSkull":
                                SetGhsPictogramImage("ghs_skull");
                                break;
                            
                            case "GhsExclamation":
                                SetGhsPictogramImage("ghs_exclamation");
                                break;
                            
                            case "GhsSilhouette":
                                SetGhsPictogramImage("ghs_silhouette");
                                break;
                            
                            case "GhsPollution":
                                SetGhsPictogramImage("ghs_pollution");
                                break;
                        }
                    }
                }

                // The count uses the same selected-and-non-empty rule as the loop, so the number
                // of slots left visible matches the images placed, up to four.
                if (ResetPictogramsIcons)
                {
                    ResetPictogramsIcons = false;
                    int selectedCount = item.GhsPictograms.indexing_data.Where(x => x.selected && !string.IsNullOrEmpty(x.icon_class)).Count();
                    HideShowIcons(selectedCount);
                }
            }
        }

        /// <summary>
        /// Hides every slot after the first selectedCount. Example: 2 hides slots three and four; 4
        /// or more matches no case and leaves all four visible.
        /// </summary>
        void HideShowIcons(int selectedCount)
        {
            switch (selectedCount)
            {
                case 0:
                    ghsImage1.Visibility = ViewStates.Gone;
                    ghsImage2.Visibility = ViewStates.Gone;
                    ghsImage3.Visibility = ViewStates.Gone;
                    ghsImage4.Visibility = ViewStates.Gone;
                    break;
                    
                case 1:
                    ghsImage2.Visibility = ViewStates.Gone;
                    ghsImage3.Visibility = ViewStates.Gone;
                    ghsImage4.Visibility = ViewStates.Gone;
                    break;
                    
                case 2:
                    ghsImage3.Visibility = ViewStates.Gone;
                    ghsImage4.Visibility = ViewStates.Gone;
                    break;
                    
                case 3:
                    ghsImage4.Visibility = ViewStates.Gone;
                    break;
            }
        }
        
        /// <summary>
        /// Only the first slot is used; the drawable name comes from SubTitle, which the caller has
        /// already checked is non-empty.
        /// </summary>
        void SetHazardSymbol(SelectedLabelItem item)
        {
            ghsImage1.Visibility = ViewStates.Visible;
            int resourceId = Owner.Resources.GetIdentifier(item.SubTitle, "drawable", Owner.PackageName);
            ghsImage1.SetImageResource(resourceId);
        }

        /// <summary>
        /// Both kinds of row need connectivity, and for GHS rows that check happens in
        /// DisplayGhsContainerItem. For user labels, only the row titled exactly "Print Options"
        /// opens anything, at screen index 5.
        /// </summary>
        public void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var item = Rows.ElementAt(e.Position);

            switch (item.CellLabelType)
            {
                case LabelEnums.CellLabelType.GHSContainer:
                    DisplayGhsContainerItem(item, e.Position);
                    break;
                
                case LabelEnums.CellLabelType.UserLabel:
                    if (!Owner.CheckNetworkConnectivity())
                    {
                        Toast.MakeText(Owner, "This option is not available while you are offline.", ToastLength.Long).Show();
                        return;
                    }

                    if (item.Title == "Print Options")
                        OpenSelectedItemView(item, 5);
                    break;
            }
        }

        /// <summary>
        /// Maps the row position to a screen index: 0→0, 1→1 if pictogram data exists and 2
        /// otherwise, 2→3, 3→4, 4→5. Any other position opens nothing.
        /// </summary>
        void DisplayGhsContainerItem(SelectedLabelItem item, int position)
        {
            if (!Owner.CheckNetworkConnectivity())
            {
                Toast.MakeText(Owner, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }

            switch (position)
            {
                case 0:
                    OpenSelectedItemView(item, 0);
                    break;
                    
                case 1:
                    if (item.GhsPictograms != null && item.GhsPictograms.indexing_data != null && item.GhsPictograms.indexing_data.Count > 0)
                        OpenSelectedItemView(item, 1);
                    else
                        OpenSelectedItemView(item, 2);
                    break;
                    
                case 2:
                    OpenSelectedItemView(item, 3);
                    break;
                    
                case 3:
                    OpenSelectedItemView(item, 4);
                    break;
                    
                case 4:
                    OpenSelectedItemView(item, 5);
                    break;
            }
        }
        
        /// <summary>
        /// Here position is a screen index, sent as the GhsLabelItem extra, not a list row.
        /// </summary>
        void OpenSelectedItemView(SelectedLabelItem item, int position)
        {
            var intent = new Intent(Owner, typeof(GhsContainerActivity));
            intent.PutExtra("documentId", Owner.DocumentId);
            intent.PutExtra("GhsLabelItem", position);
            intent.PutExtra("selectedCellType", (int)item.CellLabelType);

            // GHS rows also send their alert text and their pictograms as JSON; user-label rows
            // send the whole label as JSON.
            switch (item.CellLabelType)
            {
                case LabelEnums.CellLabelType.GHSContainer:
                    intent.PutExtra("alertMessage", item.SubTitle);
                    intent.PutExtra("ghsPictogramItems", JsonConvert.SerializeObject(item.GhsPictograms));
                    break;

                case LabelEnums.CellLabelType.UserLabel:
                    // This assignment changes shared static state before the activity starts, in
                    // addition to the label sent in the intent.
                    BaseLabelActivity.SelectedSize.Size = item.UserLabel.size;
                    intent.PutExtra("UserLabels", JsonConvert.SerializeObject(item.UserLabel));
                    break;
            }
            Owner.StartActivity(intent);
        }
    }
}
