/*
 * Callback signature that receives the sender and a PaketEingegangenEventArgs with the packet and
 * MAC address.
 */
namespace SocketVerbindungViaTCP
{
    public delegate void PaketEingegangenEventHandler(object sender, PaketEingegangenEventArgs e);
}
