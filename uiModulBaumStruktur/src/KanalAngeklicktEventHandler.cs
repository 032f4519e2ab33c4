/*
 * Signature for handlers that receive a sender and KanalAngeklicktEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void KanalAngeklicktEventHandler(Object sender, KanalAngeklicktEventArgs e);
}
