/*
 * Signature for handlers that receive a sender and VirtuellenKanalAngeklicktEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void VirtuellenKanalAngeklicktEventHandler(Object sender, VirtuellenKanalAngeklicktEventArgs e);
}
