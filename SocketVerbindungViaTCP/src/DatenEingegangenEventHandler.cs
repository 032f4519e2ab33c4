/*
 * Callback signature that receives the sender and a DatenEingegangeEventArgs with the received
 * bytes.
 */
namespace SocketVerbindungViaTCP
{
    public delegate void DatenEingegangenEventHandler(object sender, DatenEingegangeEventArgs e);
}
