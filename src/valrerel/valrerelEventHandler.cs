/*
 * Event delegate signature: a sender object plus valrerelEventArgs.
 */
namespace valrerel
{
    public delegate void valrerelEventHandler(object sender, valrerelEventArgs e);
}
