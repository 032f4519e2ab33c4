/*
 * Event arguments for a drag-and-drop move. The moved item is held as a plain object, so receivers
 * must test or cast its type themselves; it sits beside the inherited MAC and IP address.
 */
using KanalBeschreibung;

namespace uiModulBaumStruktur {
    public sealed class ObjektPerDragAndDropBewegtEventArgs : BaumStrukturEventArgs {
        object priv_DragAndDropObject;
        public object DragAndDropObject {
            get {
                return this.priv_DragAndDropObject;
            }
        }

        public ObjektPerDragAndDropBewegtEventArgs(object in_DragAndDropObject, string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) : base(in_str_MACAdresse, in_IPAdresse) {
            this.priv_DragAndDropObject = in_DragAndDropObject;
        }
    }
}
