/*
 * Handler signature for database access events: sender plus status, user and time.
 */
namespace DatenbankVerbindungShared
{
    public delegate void DatenbankZugriffEventHandler(object sender, DatenbankZugriffEventArgs e);
}
