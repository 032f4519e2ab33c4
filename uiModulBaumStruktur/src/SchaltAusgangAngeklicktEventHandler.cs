/*
 * Signature for handlers that receive a sender and SchaltAusgangAngeklicktEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void SchaltAusgangAngeklicktEventHandler(Object sender, SchaltAusgangAngeklicktEventArgs e);
}
