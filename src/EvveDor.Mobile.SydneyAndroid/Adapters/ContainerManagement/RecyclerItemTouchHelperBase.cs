/*
 * Lets container rows be swiped without being dragged. A left swipe draws a short "MORE" strip at
 * the right edge; a right swipe, for users allowed to modify containers, fills the row with a
 * change-status banner. While drawing, it records the revealed rectangle, the row position and the
 * swipe direction for the owner to read. Only one row stays open at a time: touching another row
 * or calling ClickOutsideButtons makes the adapter rebind the open row. Text sizes and widths are
 * measured once in the constructor.
 */
using System;
using Android.Graphics;
using Android.Text;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Resources;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement
{
    public class RecyclerItemTouchHelperBase : ItemTouchHelper.Callback
    {
        /// <summary>
        /// The last action area drawn; ClearView resets it to an empty rectangle when the swipe
        /// ends.
        /// </summary>
        public Rect ItemRect { get; set; } = new Rect();
        /// <summary>
        /// The row whose swipe is open; -1, set by PutRowBackToDefault, means none.
        /// </summary>
        public int currentPosition;
        /// <summary>
        /// 0 after a reset, -1000 after ClearView, otherwise the direction from OnSwiped.
        /// </summary>
        public int SwipedDirection { get; private set; }
        public int SelectedAdapterPosition { get; set; }
        private Paint backgroundPaint = new Paint(PaintFlags.AntiAlias);
        private Rect backgroundBounds;
        private Paint statusBackgroundPaint = new Paint(PaintFlags.AntiAlias);
        private Rect statusBackgroundBounds;
        private TextPaint moreTextPaint = new TextPaint();
        private string moreText;
        private TextPaint statusTextPaint = new TextPaint();
        private string statusText;
        private float textWidth;
        private float textHeight;
        private float changeStatusTextWidth;
        private float changeStatusTextHeight;
        protected ContainerManagementAdapter ContainerManagementAdapter { get; set; }

        public RecyclerItemTouchHelperBase(ContainerManagementAdapter adapter)
        {
            this.ContainerManagementAdapter = adapter;
            backgroundPaint.Color = EvveDor.Mobile.Resources.Color.LightPurple;
            statusBackgroundPaint.Color = EvveDor.Mobile.Resources.Color.SwipeActionColor2;
            // 14 dp converted to pixels and used for both labels.
            var moreTextSize = this.ContainerManagementAdapter.MyContext.DpToPx(14);
            moreTextPaint.Color = Android.Graphics.Color.White;
            moreTextPaint.AntiAlias = true;
            moreTextPaint.TextSize = moreTextSize;
            // The two spaces on each side pad the label inside its strip, and the measured width
            // includes them.
            moreText = "  " + "More".ToUpper() + "  ";
            Rect boundsMore = new Rect();
            moreTextPaint.GetTextBounds(moreText, 0, moreText.Length, boundsMore);
            textHeight = boundsMore.Height();
            textWidth = moreTextPaint.MeasureText(moreText);

            statusTextPaint.Color = Android.Graphics.Color.White;
            statusTextPaint.AntiAlias = true;
            statusTextPaint.TextSize = moreTextSize;
            statusText = "  " + Strings.SwipeChangeStatus.ToUpper() + "  ";
            Rect boundsChangeStatus = new Rect();
            statusTextPaint.GetTextBounds(statusText, 0, statusText.Length, boundsChangeStatus);
            changeStatusTextHeight = boundsChangeStatus.Height();
            changeStatusTextWidth = moreTextPaint.MeasureText(moreText);
        }

        /// <summary>
        /// Called as a touch starts on a row: if another row is open, it is closed before this row
        /// becomes current.
        /// </summary>
        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Specify the directions in which the recyclerview items can be swiped
            try
            {
                if (currentPosition != -1)
                {
                    // User has swiped on another row before
                    if (currentPosition != viewHolder.AdapterPosition)
                    {
                        // Swiped row of the recyclerview
                        PutRowBackToDefault();
                    }
                }

                currentPosition = viewHolder.AdapterPosition;
            }
            catch (Exception ex)
            {

            }

            // Viewers may swipe only left; other users may swipe both ways. Dragging is always
            // off.
            var swipeFlags = ((ContainerManagementAdapter.MyContext.CurrentUser.IsViewer) ? ItemTouchHelper.Left : (ItemTouchHelper.Left | ItemTouchHelper.Right));
            var dragFlags = 0;
            return MakeMovementFlags(dragFlags, swipeFlags);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            // No reordering, which matches the zero drag flags.
            return false;
        }

        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Clears the recorded strip and marks the direction as -1000 once the swipe
            // interaction ends.
            if (ContainerManagementAdapter != null)
            {
                ItemRect = new Rect();
                SwipedDirection = -1000;
            }

            base.ClearView(recyclerView, viewHolder);
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // Callback triggered when a user swiped an item.
            SwipedDirection = direction;
            // The swiped row's position is kept for the owner to read along with the direction.
            SelectedAdapterPosition = viewHolder.AdapterPosition;
            SwipedDirection = direction;
        }

        /// <summary>
        /// Only swipe states are drawn. The offset is divided down by screen type before drawing,
        /// and the scaled value is passed to the base so the row moves only as far as the strip.
        /// </summary>
        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            try
            {
                if (actionState == ItemTouchHelper.ActionStateSwipe)
                {
                    if (dX <= 0) // Swiped Left
                    {
                        if (ContainerManagementAdapter.MyContext.DeviceScreenType.ScreenType == "Phone")
                        {
                            // Phone example: a drag of -700 px becomes -100, revealing a 100 px
                            // strip.
                            dX /= 7f;
                        }
                        else if (ContainerManagementAdapter.MyContext.DeviceScreenType.ScreenType == "SevenInchTablet")
                        {
                            dX /= 11f;
                        }
                        else
                        {
                            dX /= 15f;
                        }

                        // The strip runs from the right edge minus the scaled offset to the right
                        // edge, over the full row height.
                        backgroundBounds = new Rect((viewHolder.ItemView.Right + (int)dX), viewHolder.ItemView.Top, viewHolder.ItemView.Right, viewHolder.ItemView.Bottom);
                        c.DrawRect(backgroundBounds, backgroundPaint);

                        if (ContainerManagementAdapter != null)
                        {
                            ItemRect = backgroundBounds;
                            SelectedAdapterPosition = viewHolder.AdapterPosition;
                        }
                
                        // The baseline sits at the row's middle plus half the text height, which
                        // centres the label vertically; the label starts at the strip's left edge.
                        c.DrawText(moreText, backgroundBounds.Left, viewHolder.ItemView.Top + ((viewHolder.ItemView.Height / 2) + textHeight / 2), moreTextPaint);
                    }
                    else // Swiped Right
                    {
                        // Check for permissions
                        var permission = new EvveDor.Mobile.Permissions.Indexing.Container(ContainerManagementAdapter.MyContext.CurrentUser.UserRole.permissions);
                        // Without modify permission nothing is drawn, and the base call below gets
                        // the unscaled offset.
                        if (permission.CanModifyContainer)
                        {
                            if (ContainerManagementAdapter.MyContext.DeviceScreenType.ScreenType == "Phone")
                            {
                                // Phone example: a drag of 540 px becomes 200 px of movement.
                                dX /= 2.7f;
                            }
                            else if (ContainerManagementAdapter.MyContext.DeviceScreenType.ScreenType == "SevenInchTablet")
                            {
                                dX /= 3.9f;
                            }
                            else
                            {
                                dX /= 5.7f;
                            }

                            // Unlike the left strip, this background covers the whole row.
                            statusBackgroundBounds = new Rect(viewHolder.ItemView.Left, viewHolder.ItemView.Top, viewHolder.ItemView.Right, viewHolder.ItemView.Bottom);
                            c.DrawRect(statusBackgroundBounds, statusBackgroundPaint);

                            if (ContainerManagementAdapter != null)
                            {
                                ItemRect = statusBackgroundBounds;
                                SelectedAdapterPosition = viewHolder.AdapterPosition;
                            }

                            // The label is drawn 16 px from the left of the canvas, at the same
                            // vertical centre as the left label.
                            c.DrawText(statusText, 16, viewHolder.ItemView.Top + ((viewHolder.ItemView.Height / 2) + changeStatusTextHeight / 2), statusTextPaint);
                        }
                    }

                    // Inside the swipe check, so other action states bypass the base drawing.
                    base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
                }
            }
            catch (Exception ex)
            {

            }
        }

        internal void AttachToRecyclerview(RecyclerView recycleview)
        {
            // Builds an ItemTouchHelper around this callback and attaches it, which starts
            // delivering the swipe callbacks.
            new ItemTouchHelper(this).AttachToRecyclerView(recycleview);
        }

        public void ClickOutsideButtons()
        {
            try
            {
                // Does nothing when no row is open.
                if (currentPosition != -1)
                {
                    PutRowBackToDefault();
                }
            }
            catch (Exception ex)
            {

            }
        }

        protected void PutRowBackToDefault()
        {
            // Put the Swipped Row back to normal state
            SwipedDirection = 0;
            // Must run before currentPosition is cleared, because it rebinds the open row so it is
            // redrawn in its unswiped state.
            ContainerManagementAdapter.NotifyItemChanged(currentPosition);
            currentPosition = -1;
        }
    }
}
