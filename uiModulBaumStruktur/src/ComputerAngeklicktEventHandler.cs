/*
 * Signature for handlers that receive a sender and ComputerAngeklicktEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void ComputerAngeklicktEventHandler(Object sender, ComputerAngeklicktEventArgs e);
}
