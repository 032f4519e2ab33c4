/*
 * Signature for handlers that receive a sender and KnotenAngeklicktEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void KnotenAngeklicktEventHandler(Object sender, KnotenAngeklicktEventArgs e);
}
