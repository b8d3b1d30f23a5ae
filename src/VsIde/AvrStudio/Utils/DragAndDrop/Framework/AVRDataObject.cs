/*
 * Holds one drag-and-drop payload: the transferred data, a status message, a tag and a WPF Point.
 * Every part can also be set after construction.
 */
using System.Windows;

namespace Teltarex.VsIde.AvrStudio.Utils.DragAndDrop.Framework
{
    public class AVRDataObject
    {
        public AVRDataObject()
        {
        }

        /// <summary>
        /// The popUpMessage argument is stored as StatusMessage.
        /// </summary>
        public AVRDataObject(object dataTransferred,
                                                    object popUpMessage,
                                                    object tag,
                                                    Point point)
        {
            this.DataTransferred = dataTransferred;
            this.StatusMessage = popUpMessage;
            this.Tag = tag;
            this.Point = point;
        }

        public object DataTransferred { get; set; }

        public object StatusMessage { get; set; }

        public object Tag { get; set; }
        
        public Point Point { get; set; }
    }
}
