/*
 * Double-click signature that reuses ModulAngeklicktEventArgs rather than a class of its own.
 */
using System;

namespace uiModulBaumStruktur {
    public delegate void ModulDoppelKlickEventHandler(Object sender, ModulAngeklicktEventArgs e);
}
