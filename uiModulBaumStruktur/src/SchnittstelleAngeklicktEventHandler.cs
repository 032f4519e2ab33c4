/*
 * Signature for handlers that receive a sender and SchnittstelleAngeklicktEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void SchnittstelleAngeklicktEventHandler(Object sender, SchnittstelleAngeklicktEventArgs e);
}
