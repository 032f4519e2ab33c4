/*
 * Signature for handlers that receive a sender and SchnittstelleFreigebenEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void SchnittstelleFreigebenEventHandler(Object sender, SchnittstelleFreigebenEventArgs e);
}
