using System;
using System.Windows;

namespace Teltarex.VsIde.AvrStudio.Utils.DragAndDrop.Framework
{
    /// <summary>
    /// The drag events a consumer takes part in.
    /// </summary>
    [Flags]
    public enum DataConsumerActions
    {
        DragEnter = 1,
        DragOver = 2,
        Drop = 4,
        DragLeave = 8
    }

    /// <summary>
    /// A consumer of the drag events that DropManager routes from a drop target.
    /// </summary>
    public interface IDataConsumer
    {
        DataConsumerActions DataConsumerActions { get; }

        void DropTarget_DragEnter(object sender, DragEventArgs e);

        void DropTarget_DragOver(object sender, DragEventArgs e);

        void DropTarget_Drop(object sender, DragEventArgs e);

        void DropTarget_DragLeave(object sender, DragEventArgs e);
    }
}
