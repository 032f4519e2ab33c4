/*
 * Signature for handlers that receive a sender and SchaltModulAngeklicktEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void SchaltModulAngeklicktEventHandler(Object sender, SchaltModulAngeklicktEventArgs e);
}
