/*
 * Signature for handlers that receive a sender and ModulAngeklicktEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void ModulAngeklicktEventHandler(Object sender, ModulAngeklicktEventArgs e);
}
