/*
 * Double-click signature that reuses KanalAngeklicktEventArgs rather than a class of its own.
 */
namespace uiModulBaumStruktur {
    public delegate void KanalDoppelKlickEventHandler(object sender, KanalAngeklicktEventArgs e);
}
