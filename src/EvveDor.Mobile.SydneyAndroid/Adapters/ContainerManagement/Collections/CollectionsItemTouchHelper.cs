using System;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using Android.Text;
using Color = EvveDor.Mobile.Resources.Color;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Collections
{
    /// <summary>
    /// Swipe callback for CollectionsAdapter rows. A left swipe paints a red DELETE strip at the
    /// right edge, and a right swipe paints a purple EDIT background. The strip bounds and row
    /// position are kept in ItemRect and SelectedAdapterPosition.
    /// </summary>
    public class CollectionsItemTouchHelper : ItemTouchHelper.Callback
    {
        #region Protected Members

        protected CollectionsAdapter CollectionsAdapter { get; set; }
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
        private Paint deleteBackgroundPaint = new Paint();
        private Rect deleteBackgroundBounds;
        private TextPaint editTextPaint = new TextPaint();
        private string editText;
        private TextPaint deleteTextPaint = new TextPaint();
        private string deleteText;
        private float textWidth;
        private float textHeight;
        private float deleteTextHeight;
        private float deleteTextWidth;
        public CollectionsItemTouchHelper(CollectionsAdapter adapter)
        {
            this.CollectionsAdapter = adapter;
            this.backgroundPaint.Color = (global::Android.Graphics.Color)Color.LightPurple;
            this.deleteBackgroundPaint.Color = (global::Android.Graphics.Color)Color.Reddish;
            // 14dp is converted to pixels so the labels keep the same physical size on every
            // density. The cast truncates the fraction.
            var textSize = (int)this.CollectionsAdapter.MyContext.DpToPx(14);
            this.editTextPaint.Color = global::Android.Graphics.Color.White;
            this.editTextPaint.AntiAlias = true;
            this.editTextPaint.TextSize = textSize;
            // The padding spaces are the only inset, because the labels are drawn starting at the
            // strip edge or at x = 16.
            this.editText = "  " + "Edit".ToUpper() + "  ";
            Rect textBounds = new Rect();
            this.editTextPaint.GetTextBounds(this.editText, 0, this.editText.Length, textBounds);
            this.textHeight = textBounds.Height();
            this.textWidth = this.editTextPaint.MeasureText(this.editText);
            this.deleteTextPaint.Color = global::Android.Graphics.Color.White;
            this.deleteTextPaint.AntiAlias = true;
            this.deleteTextPaint.TextSize = textSize;
            this.deleteText = "  " + "Delete".ToUpper() + "  ";
            Rect deleteTextBounds = new Rect();
            this.deleteTextPaint.GetTextBounds(this.deleteText, 0, this.deleteText.Length, deleteTextBounds);
            // Each label is measured with its own bounds. The height is used to centre the label
            // vertically.
            this.deleteTextHeight = deleteTextBounds.Height();
            this.deleteTextWidth = this.deleteTextPaint.MeasureText(this.deleteText);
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
                            dX = dX / 5.5f;
                        else if (this.CollectionsAdapter.MyContext.DeviceScreenType.ScreenType == "SevenInchTablet")
                            dX = (float)(dX / 9);
                        else
                            dX = (float)(dX / 13);

                        // dX is at most 0, so Left is never greater than Right. At dX = 0 the
                        // strip is empty. The (int) cast truncates toward zero.
                        this.deleteBackgroundBounds = new Rect(viewHolder.ItemView.Right + (int)dX, viewHolder.ItemView.Top,
                            viewHolder.ItemView.Right, viewHolder.ItemView.Bottom);
                        c.DrawRect(this.deleteBackgroundBounds, this.deleteBackgroundPaint);
                        if (this.CollectionsAdapter != null)
                        {
                            // A new Rect is built every frame, so a previously stored ItemRect is
                            // never mutated afterwards.
                            ItemRect = this.deleteBackgroundBounds;
                            SelectedAdapterPosition = viewHolder.AdapterPosition;
                        }

                        // The baseline sits at the row's vertical centre plus half the label
                        // height. Height / 2 is integer division.
                        c.DrawText(this.deleteText, this.deleteBackgroundBounds.Left,
                    viewHolder.ItemView.Top + viewHolder.ItemView.Height / 2 + this.deleteTextHeight / 2,
                    this.deleteTextPaint);
                    }
                    else
                    {             
                        // A right swipe on a phone divides by 7, so the same finger travel moves
                        // the row less than a left swipe does. 700px gives 100px.
                        if(this.CollectionsAdapter.MyContext.DeviceScreenType.ScreenType == "Phone")
                            dX = (float)(dX / 7);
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
                        c.DrawText(this.editText, 16, viewHolder.ItemView.Top + viewHolder.ItemView.Height / 2 + this.textHeight / 2,
                    this.editTextPaint);
                    }

                    // The scaled dX is passed on, so the row moves exactly as far as the painted
                    // area it reveals.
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
