/*
 * Adds swipe-left-to-delete to the collection list through ItemTouchHelper; drag directions are
 * zero, so rows are never dragged. While a row is swiped, a red rectangle is painted in the space
 * it uncovers, and the first row is held in place. When a swipe completes, a confirmation dialog
 * opens. Delete removes the collection and reports it to SynchronizationScheduler. Cancel, or
 * dismissing the dialog, refreshes the whole adapter so the swiped row is redrawn in its original
 * place.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Library.Synchronization;

namespace Renmevik.Application.EasyCapture
{
    class CollectionCollItemViewSimpleCallback : ItemTouchHelper.SimpleCallback
    {
        private const int DRAG_DIRECTIONS = 0;
        private const int SWIPE_DIRECTIONS = ItemTouchHelper.Left;

        /// <summary>
        /// The rectangle and paint are reused across every draw frame rather than created on each
        /// OnChildDraw call.
        /// </summary>
        private RectF m_backgroundRect;
        private Paint m_paint;

        public CollectionCollItemViewSimpleCallback() : base(DRAG_DIRECTIONS, SWIPE_DIRECTIONS)
        {
            m_backgroundRect = new RectF();
            m_paint = new Paint();
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return true;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // Rows without a bound collection, or whose collection Id is -1, are ignored; no
            // dialog is shown for them.
            if (viewHolder == null || (viewHolder as CollectionCollItemViewHolder).PICollection == null || (viewHolder as CollectionCollItemViewHolder).PICollection.Id == -1)
                return;

            using (var collDeleteAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(viewHolder.ItemView.Context, Resource.Style.MyAlertDialogTheme))
            {
                collDeleteAlert.SetTitle(EasyCaptureStrings.IDS_DELETE_ITEM);
                collDeleteAlert.SetMessage(EasyCaptureStrings.IDS_DELETE_CLOUD_COLLECTION_CONFIRMATIONFormat((viewHolder as CollectionCollItemViewHolder).PICollection.Name));
                collDeleteAlert.SetCancelable(true);
                // After a swipe the row is left displaced; NotifyDataSetChanged rebinds it so it
                // reappears in place.
                collDeleteAlert.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, (sender, e) =>
                {
                    (viewHolder.ItemView.Parent as RecyclerView).GetAdapter().NotifyDataSetChanged();
                });
                // Deletion uses the neutral button slot. DeleteCollection runs first, then the
                // scheduler is told about the same collection object.
                collDeleteAlert.SetNeutralButton(EasyCaptureStrings.IDS_DELETE, (sender, e) =>
                {
                    (viewHolder as CollectionCollItemViewHolder).PICollection.DeleteCollection();
                    SynchronizationScheduler.Instance.CollectionDeleted((viewHolder as CollectionCollItemViewHolder).PICollection);
                });

                var collDeleteDialog = collDeleteAlert.Create();
                // Back or an outside tap cancels the dialog (SetCancelable(true)); this handler
                // restores the row just as the Cancel button does.
                collDeleteDialog.CancelEvent += (sender, e) =>
                {
                    (viewHolder.ItemView.Parent as RecyclerView).GetAdapter().NotifyDataSetChanged();
                };
                collDeleteDialog.Show();
            }
        }

        public override void OnChildDraw(Android.Graphics.Canvas cValue, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            var userdX = dX;
            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                // Position 0 gets a zero offset, so the first row (the local collection, when the
                // adapter has one) never slides.
                if (viewHolder.BindingAdapterPosition == 0)
                    userdX = 0.0f;
                else
                {
                    View itemView = viewHolder.ItemView;

                    if (dX <= 0)
                    {
                        // On a left swipe dX is negative: with Right = 1080 and dX = -120, the red
                        // area spans 960 to 1080, exactly the uncovered strip.
                        m_backgroundRect.Left = itemView.Right + userdX;
                        m_backgroundRect.Top = itemView.Top;
                        m_backgroundRect.Right = itemView.Right;
                        m_backgroundRect.Bottom = itemView.Bottom;
                        m_paint.Color = UIHelper.GetColor(recyclerView.Context, Resource.Color.material_red);

                        cValue.DrawRect(m_backgroundRect, m_paint);
                    }
                }
            }

            // The possibly zeroed offset is passed on, and the base class uses it to translate the
            // row.
            base.OnChildDraw(cValue, recyclerView, viewHolder, userdX, dY, actionState, isCurrentlyActive);
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Returns the base flags, which come from the directions given to the constructor:
            // left swipe only, no drag.
            return base.GetMovementFlags(recyclerView, viewHolder);
        }
    }
}
