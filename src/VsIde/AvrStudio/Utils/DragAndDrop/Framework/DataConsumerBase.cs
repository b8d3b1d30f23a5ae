/*
 * Base for drop consumers that accept a fixed list of data format names. Subclasses report the
 * drag events they handle through DataConsumerActions and override the matching handlers. GetData
 * checks the dragged formats against the accepted list and returns the first payload that is not
 * null. The four handlers throw NotImplementedException unless overridden, so a subclass must
 * override each handler whose action it reports.
 */
using System;
using System.Windows;

namespace Teltarex.VsIde.AvrStudio.Utils.DragAndDrop.Framework
{
    public abstract class DataConsumerBase : IDataConsumer
    {
        private string[] _dataFormats;

        #region Properties
        public abstract DataConsumerActions DataConsumerActions { get; }
        #endregion

        #region public API
        protected DataConsumerBase(string[] dataFormats)
        {
            _dataFormats = dataFormats;
        }

        public abstract event EventHandler DropEventHandler;

        public virtual object GetData(DragEventArgs e)
        {
            object data = null;
            // The outer loop follows the drag source's format order, so the source's ordering
            // decides between several accepted formats, not the order of _dataFormats.
            foreach (string vsDataFormat in e.Data.GetFormats())
            {
                foreach (string anAcceptedFormat in _dataFormats)
                {
                    if (vsDataFormat.Equals(anAcceptedFormat))
                    {
                        // Exceptions from reading a format are swallowed, so the search goes on
                        // with the next matching format.
                        try
                        {
                            data = e.Data.GetData(vsDataFormat);
                        }
                        catch
                        {
                        }
                    }

                    if (data != null)
                        return data;
                }
            }

            // Reached when no format matches, or when every matching read failed or returned null.
            return null;
        }
        #endregion

        #region IDragDropConsumer Members

        public virtual void DropTarget_DragEnter(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("DragEnter not implemented");
        }

        public virtual void DropTarget_DragOver(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("DragOver not implemented");
        }

        public virtual void DropTarget_Drop(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("Drop not implemented");
        }

        public virtual void DropTarget_DragLeave(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("DragLeave not implemented");
        }
        #endregion
    }
}
