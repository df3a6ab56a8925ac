/*
 * A RecyclerView adapter that lists a container's inventory records, showing the amount remaining,
 * the usage date and the weight. The first row is labeled Initial and the last row Current, and
 * each row decides whether its delete button is shown. InventoryDataViewHolder receives
 * OnItemClick and OnDeleteItemClick as callbacks when it is created. These callbacks raise the
 * public events with the row position. The Container passed in is read only for its status.
 */
using Android.Views;
using System;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.Models.Containers;
using AndroidX.RecyclerView.Widget;
using System.Collections;
using System.Collections.Generic;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Container
{
    public class InventoryDataAdapter : RecyclerView.Adapter
    {
        public IList<EvveDor.Mobile.Models.Containers.InventoryDataRecord> InventoryData { get; set; }
        private BaseActivity MyContext { get; set; }
        
        /// <summary>
        /// Subscribers receive the adapter as the sender and the tapped row's position.
        /// </summary>
        public EventHandler<int> OnItemClickEvent { get; set; }

        public EventHandler<int> OnItemDeleteClickEvent { get; set; }

        public override int ItemCount => InventoryData.Count;


        private EvveDor.Mobile.Models.Containers.Container Container { get; set; }

        public InventoryDataAdapter(BaseActivity context, IList<EvveDor.Mobile.Models.Containers.InventoryDataRecord> inventoryData, EvveDor.Mobile.Models.Containers.Container container)
        {
            MyContext = context;
            this.InventoryData = inventoryData;
            this.Container = container;
            
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            
            if(InventoryData.Count > 0 && InventoryData[position] != null)
            {
                var itemViewHolder = holder as InventoryDataViewHolder;

                (holder as InventoryDataViewHolder).AmountRemaining.Text = InventoryData[position].amount_remaining.ToString("0.#########");
                itemViewHolder.UsageDate.Text = InventoryData[position].usage_date.ToShortDateString();
                // The weight is rounded to at most two decimals, so 1.456 becomes "1.46" and 2.0
                // becomes "2".
                itemViewHolder.WeightInPounds.Text = InventoryData[position].weight_in_pounds.ToString("0.##");

                var weekLabel = MyContext.Resources.GetString(Resource.String.editcontainer_record_data_weight_in_pounds_label);



                var enableDeleteButton = true;

                

                // The first record cannot be deleted. The last record can be deleted unless the
                // container status is 2. With a single record, position 0 takes only the Initial
                // branch.
                if(position == 0)
                {
                    weekLabel = weekLabel + " (Initial)";
                    enableDeleteButton = false;
                }
                else if(position == InventoryData.Count - 1)
                {
                    weekLabel = weekLabel + " (Current)";
                    //Container is used up and should be read only
                    if(this.Container.status == 2)
                    {
                        enableDeleteButton = false;
                    }
                }

                itemViewHolder.WeightInPoundsLabel.Text = weekLabel;

                itemViewHolder.DeleteButton.Enabled = enableDeleteButton;
                // Invisible hides the button but keeps its space, so the row layout does not
                // shift.
                itemViewHolder.DeleteButton.Visibility = enableDeleteButton ? ViewStates.Visible : ViewStates.Invisible;
                
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new InventoryDataViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.inventory_record_row, parent, false), OnItemClick, OnDeleteItemClick);
        }

        public void OnItemClick(int position)
        {
            OnItemClickEvent?.Invoke(this, position);
        }

        public void OnDeleteItemClick(int position)
        {
            OnItemDeleteClickEvent?.Invoke(this, position);
        }

    }
}
