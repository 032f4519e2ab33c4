/*
 * Callback signature that receives the sender and a VerbindungEventArgs with the endpoint and
 * timestamp.
 */
namespace SocketVerbindungViaTCP
{
    public delegate void BestehendeVerbindungGetrenntEventHandler(object sender, VerbindungEventArgs e);
}
