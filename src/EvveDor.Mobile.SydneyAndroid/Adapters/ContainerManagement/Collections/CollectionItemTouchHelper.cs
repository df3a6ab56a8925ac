using System;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using Android.Text;
using Color = EvveDor.Mobile.Resources.Color;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Collections
{
    /// <summary>
    /// Swipe callback for ContainerManagementAdapter rows. A left swipe paints a red REMOVE strip
    /// at the right edge, and a right swipe paints a purple MORE background. The strip bounds and
    /// row position are kept in ItemRect and SelectedAdapterPosition.
    /// </summary>
    public class CollectionItemTouchHelper : ItemTouchHelper.Callback
    {
        #region Protected Members

        protected ContainerManagementAdapter CollectionsAdapter { get; set; }
        #endregion

        #region Private / Public Members
        /// <summary>
        /// Declare global members which we will need here
        /// If we do not declare it we wont use it.
        /// </summary>
        public Rect ItemRect { get; set; } = new Rect();
        public int SwipedDirection { get; private set; }
        public int SelectedAdapterPosition { get; set; }
        /// <summary>
        /// -1 means no row is open. Only PutRowBackToDefault sets it to -1.
        /// </summary>
        public int currentPosition;
        #endregion

        #region Initialization
        private Paint backgroundPaint = new Paint();
        private Rect backgroundBounds;
        private Paint removeBackgroundPaint = new Paint();
        private Rect removeBackgroundBounds;
        private TextPaint moreTextPaint = new TextPaint();
        private string moreText;
        private TextPaint removeTextPaint = new TextPaint();
        private string removeText;
        private float textWidth;
        private float textHeight;
        private float removeTextWidth;
        public CollectionItemTouchHelper(ContainerManagementAdapter adapter)
        {
            this.CollectionsAdapter = adapter;
            this.backgroundPaint.Color = (global::Android.Graphics.Color)Color.LightPurple;
            this.removeBackgroundPaint.Color = (global::Android.Graphics.Color)Color.Reddish;

            // 14dp is converted to pixels so the labels keep the same physical size on every
            // density. The cast truncates the fraction.
            var textSize = (int)this.CollectionsAdapter.MyContext.DpToPx(14);
            this.moreTextPaint.Color = global::Android.Graphics.Color.White;
            this.moreTextPaint.AntiAlias = true;
            this.moreTextPaint.TextSize = textSize;
            // The two spaces on each side are the only inset the label gets, because it is drawn
            // starting exactly at the strip's left edge.
            this.moreText = "  " + "More".ToUpper() + "  ";
            
            Rect textBounds = new Rect();
            this.moreTextPaint.GetTextBounds(this.moreText, 0, this.moreText.Length, textBounds);
            // Both paints share one text size, so this MORE height is also used to centre the
            // REMOVE label vertically.
            this.textHeight = textBounds.Height();
            this.textWidth = this.moreTextPaint.MeasureText(this.moreText);

            this.removeTextPaint.Color = global::Android.Graphics.Color.White;
            this.removeTextPaint.AntiAlias = true;
            this.removeTextPaint.TextSize = textSize;
            this.removeText = "  " + "Remove".ToUpper() + "  ";
            
            this.removeTextPaint.GetTextBounds(this.removeText, 0, this.removeText.Length, textBounds);
            this.removeTextWidth = this.removeTextPaint.MeasureText(this.removeText);
        }
        #endregion

        #region Public Overriden Methods
        /// <summary>
        /// Close the button whenever we move to another row (click) or view.
        /// Which does not overlap with our button.
        /// </summary>
        /// <param name="recyclerView"></param>
        /// <param name="viewHolder"></param>
        /// <returns></returns>
        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Exceptions are swallowed so that a failure while closing the previous row still lets
            // the swipe flags be returned.
            try
            {

                //Close the button if it is open
                if (currentPosition != -1 && currentPosition != viewHolder.AdapterPosition)
                {
                    // Rebinding the previously open row redraws it without its strip before this
                    // row becomes current.
                    PutRowBackToDefault();
                }
                //Set the current position so that we can close the button
                //if another position is selected.
                currentPosition = viewHolder.AdapterPosition;
            }
            catch (Exception) { }

            // Drag flags are 0, so rows can't be reordered. Swipes are allowed in both directions.
            int swipeFlags = ItemTouchHelper.Left | ItemTouchHelper.Right;
            return MakeMovementFlags(0, swipeFlags);
        }

        /// <summary>
        /// We need to implement this method but we will leave it with a default value
        /// </summary>
        /// <param name="recyclerView"></param>
        /// <param name="viewHolder"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            // Dragging is never enabled, so no move is accepted.
            return false;
        }

        /// <summary>
        /// Clear all our global variables like the ItemRect and SwipedDirections etc before
        /// </summary>
        /// <param name="recyclerView"></param>
        /// <param name="viewHolder"></param>
        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            if (this.CollectionsAdapter != null)
            {
                // Once the interaction with the row ends, the stored rect and direction are reset
                // so stale bounds don't describe a row that is no longer swiped.
                ItemRect = new Rect();
                SwipedDirection = (int)SwipeDirection.None;
            }
            base.ClearView(recyclerView, viewHolder);
        }

        /// <summary>
        /// Do whatever you need with the direction. Remember this Swiped direction will always be 
        /// the row position which we are required to edit or delete if we click the buttons
        /// </summary>
        /// <param name="viewHolder"></param>
        /// <param name="direction"></param>
        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            SwipedDirection = direction;
            SelectedAdapterPosition = viewHolder.AdapterPosition;
            SwipedDirection = direction;
        }

        /// <summary>
        /// This is the overriden onChildDraw method. This tells it to move the selected view to the left
        /// only. This method will also draw our buttons and provide us with the necessary comments to
        /// be able to implement our dynamic buttons.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="recyclerView"></param>
        /// <param name="viewHolder"></param>
        /// <param name="dX"></param>
        /// <param name="dY"></param>
        /// <param name="actionState"></param>
        /// <param name="isCurrentlyActive"></param>
        public override void OnChildDraw(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY,
            int actionState, bool isCurrentlyActive)
        {
            try
            {
                // Only the swipe state is drawn. In any other state, base.OnChildDraw is not
                // called, so the row is not translated.
                if (actionState == ItemTouchHelper.ActionStateSwipe)
                {
                    if(dX <= 0)
                    {

                        //Number of pixels being moved to the left.
                        if(this.CollectionsAdapter.MyContext.DeviceScreenType.ScreenType == "Phone")
                            dX =(float)(dX / 5);
                        else if (this.CollectionsAdapter.MyContext.DeviceScreenType.ScreenType == "SevenInchTablet")
                            dX = (float)(dX / 9);
                        else
                            dX = (float)(dX / 13);

                        // dX is at most 0, so Left is never greater than Right. At dX = 0 the
                        // strip is empty. The (int) cast truncates toward zero.
                        this.removeBackgroundBounds = new Rect(viewHolder.ItemView.Right + (int)dX, viewHolder.ItemView.Top,
                            viewHolder.ItemView.Right, viewHolder.ItemView.Bottom);
                        c.DrawRect(this.removeBackgroundBounds, this.removeBackgroundPaint);

                        if (this.CollectionsAdapter != null)
                        {
                            // A new Rect is built every frame, so a previously stored ItemRect is
                            // never mutated afterwards.
                            ItemRect = this.removeBackgroundBounds;
                            SelectedAdapterPosition = viewHolder.AdapterPosition;
                        }

                        // The baseline sits at the row's vertical centre plus half the cap height,
                        // which centres the text. Height / 2 is integer division.
                        c.DrawText(this.removeText, this.removeBackgroundBounds.Left,
                    viewHolder.ItemView.Top + viewHolder.ItemView.Height / 2 + this.textHeight / 2,
                    this.removeTextPaint);
                    }
                    else
                    {
                        if (this.CollectionsAdapter.MyContext.DeviceScreenType.ScreenType == "Phone")
                            dX = (float)(dX / 5);
                        else if (this.CollectionsAdapter.MyContext.DeviceScreenType.ScreenType == "SevenInchTablet")
                            dX = (float)(dX / 9);
                        else
                            dX = (float)(dX / 13);

                        // The whole row is filled, but it is painted beneath the row. Only the
                        // part uncovered by the shifted row shows.
                        this.backgroundBounds = new Rect(viewHolder.ItemView.Left, viewHolder.ItemView.Top,
                            viewHolder.ItemView.Right, viewHolder.ItemView.Bottom);
                        c.DrawRect(this.backgroundBounds, this.backgroundPaint);
                        if (this.CollectionsAdapter != null)
                        {
                            ItemRect = this.backgroundBounds;
                            SelectedAdapterPosition = viewHolder.AdapterPosition;
                        }

                        
                        // The x offset is a fixed 16px and is not scaled by density.
                        c.DrawText(this.moreText, 16, viewHolder.ItemView.Top + viewHolder.ItemView.Height / 2 + this.textHeight / 2,
                    this.moreTextPaint);
                    }
                    // The scaled dX is passed on, so the row moves exactly as far as the painted
                    // strip is wide.
                    base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
                }
            }
            catch (Exception) { }
        }

        #endregion

        internal void AttachToRecyclerview(RecyclerView recycleview)
        {
            var myCallback = new ItemTouchHelper(this);
            myCallback.AttachToRecyclerView(recycleview);
        }

        public void ClickOutsideButtons()
        {
            try
            {
                var pos = this.currentPosition;
            }
            catch (Exception) { }
        }

        protected void PutRowBackToDefault()
        {
            // The notify must happen before the reset, because it needs the old position.
            this.CollectionsAdapter.NotifyItemChanged(currentPosition);
            currentPosition = -1;
        }
    }
}
