/*
 * Signature for handlers that receive a sender and SchnittstelleLöschenEventArgs.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void SchnittstelleLöschenEventHandler(Object sender, SchnittstelleLöschenEventArgs e);
}
