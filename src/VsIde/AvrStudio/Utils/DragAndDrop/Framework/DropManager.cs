/*
 * Attaches a set of data consumers to one WPF element and routes its drag events to them. The
 * constructor merges every consumer's DataConsumerActions flags, turns on AllowDrop if any flag is
 * set, and subscribes only to the events that some consumer asked for. Each handler offers the
 * event to the matching consumers in array order until one sets Handled. If none does, the manager
 * refuses the drop by setting Effects to None and marking the event handled.
 */
using System.Windows;
using System.Linq;

namespace Teltarex.VsIde.AvrStudio.Utils.DragAndDrop.Framework
{
    public class DropManager
    {
        private FrameworkElement _dropTarget;
        private IDataConsumer[] _dragDropConsumers;

        /// <summary>
        /// Wraps the single consumer in a one-element array.
        /// </summary>
        public DropManager(FrameworkElement dropTarget, IDataConsumer dragDropConsumer)
            : this(dropTarget, new IDataConsumer[] { dragDropConsumer })
        {

        }

        /// <summary>
        /// Handlers are attached here, and nothing in this class detaches them again, so the
        /// element keeps this manager reachable.
        /// </summary>
        public DropManager(FrameworkElement dropTarget, IDataConsumer[] dragDropConsumers)
        {
            this._dropTarget = dropTarget;
            this._dragDropConsumers = dragDropConsumers;

            bool dragEnter = false;
            bool dragOver = false;
            bool drop = false;
            bool dragLeave = false;

            // Example: one consumer with DragOver|Drop and another with Drop leave only dragOver
            // and drop true, so only DragOver and Drop get subscribed.
            foreach (IDataConsumer aConsumer in this._dragDropConsumers)
            {
                if ((aConsumer.DataConsumerActions & DataConsumerActions.DragEnter) != 0)
                {
                    dragEnter = true;
                } 
                if ((aConsumer.DataConsumerActions & DataConsumerActions.DragOver) != 0)
                {
                    dragOver = true;
                } 
                if ((aConsumer.DataConsumerActions & DataConsumerActions.Drop) != 0)
                {
                    drop = true;
                }
                if ((aConsumer.DataConsumerActions & DataConsumerActions.DragLeave) != 0)
                {
                    dragLeave = true;
                }
            }
            
            // When no consumer reports any action, AllowDrop is left as it was.
            if (dragEnter || dragOver || drop || dragLeave)
            {
                this._dropTarget.AllowDrop = true;
            }
            if (dragEnter)
            {
                this._dropTarget.DragEnter += new DragEventHandler(DropTarget_DragEnter);
            }
            if (dragOver)
            {
                this._dropTarget.DragOver += new DragEventHandler(DropTarget_DragOver);
            }
            if (drop)
            {
                this._dropTarget.Drop += new DragEventHandler(DropTarget_Drop);
            }
            if (dragLeave)
            {
                this._dropTarget.DragLeave += new DragEventHandler(DropTarget_DragLeave);
            }
        }

        #region Implementation

        void DropTarget_DragEnter(object sender, DragEventArgs e)
        {
            // The query runs lazily inside the foreach and keeps consumers with the DragEnter flag
            // in their original array order.
            var query = from dragDropConsumer in this._dragDropConsumers
                        where ((DataConsumerActions.DragEnter & dragDropConsumer.DataConsumerActions) != 0)
                        select dragDropConsumer;


            foreach (IDataConsumer aConsumer in query)
            {
                aConsumer.DropTarget_DragEnter(sender, e);
                // The first consumer that sets Handled ends the chain, and later consumers never
                // see the event.
                if (e.Handled)
                    break;
            }

            // Fallback: an unclaimed DragEnter shows the no-drop effect and is marked handled, so
            // other handlers that skip handled events do not act on it.
            if (!e.Handled)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
            
        }

        void DropTarget_DragOver(object sender, DragEventArgs e)
        {
            var query = from dragDropConsumer in this._dragDropConsumers
                        where ((DataConsumerActions.DragOver & dragDropConsumer.DataConsumerActions) != 0)
                        select dragDropConsumer;

            foreach (IDataConsumer aConsumer in query)
            {
                aConsumer.DropTarget_DragOver(sender, e);
                // Same first-claimer-wins rule as DragEnter, applied to each DragOver as the
                // pointer moves.
                if (e.Handled)
                    break;
            }

            if (!e.Handled)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        void DropTarget_Drop(object sender, DragEventArgs e)
        {
            var query = from dragDropConsumer in this._dragDropConsumers
                        where ((DataConsumerActions.Drop & dragDropConsumer.DataConsumerActions) != 0)
                        select dragDropConsumer;

            foreach (IDataConsumer aConsumer in query)
            {
                aConsumer.DropTarget_Drop(sender, e);
                if (e.Handled)
                    break;
            }

            // For Drop, Effects of None tells the drag source that nothing was accepted.
            if (!e.Handled)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        void DropTarget_DragLeave(object sender, DragEventArgs e)
        {
            var query = from dragDropConsumer in this._dragDropConsumers
                        where ((DataConsumerActions.DragLeave & dragDropConsumer.DataConsumerActions) != 0)
                        select dragDropConsumer;

            foreach (IDataConsumer aConsumer in query)
            {
                aConsumer.DropTarget_DragLeave(sender, e);
                if (e.Handled)
                    break;
            }

            // Same fallback as the other handlers, applied to DragLeave.
            if (!e.Handled)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }
        #endregion
    }
}
