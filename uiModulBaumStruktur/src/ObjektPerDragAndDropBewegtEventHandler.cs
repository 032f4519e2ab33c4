/*
 * Signature for handlers that receive a sender and ObjektPerDragAndDropBewegtEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void ObjektPerDragAndDropBewegtEventHandler(Object sender, ObjektPerDragAndDropBewegtEventArgs e);
}
