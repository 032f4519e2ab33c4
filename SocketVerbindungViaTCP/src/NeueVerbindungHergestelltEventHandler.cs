/*
 * Shares VerbindungEventArgs with BestehendeVerbindungGetrenntEventHandler, so both events carry
 * an endpoint and a timestamp.
 */
namespace SocketVerbindungViaTCP
{
    public delegate void NeueVerbindungHergestelltEventHandler(object sender, VerbindungEventArgs e);
}
