/*
 * Handler signatures for message events and status events, each typed to its payload.
 */
namespace MeldungsAusgabe {
    public delegate void MeldungenEventHandler(object sender, MeldungenEventArgs e);
    public delegate void StatusEventHandler(object sender, StatusEventArgs e);
}
