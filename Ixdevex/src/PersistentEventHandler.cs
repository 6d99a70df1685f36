/*
 * Event handler signature taking a sender and PersistentEventArgs.
 */
namespace Ixdevex
{
	public delegate void PersistentEventHandler(object sender, PersistentEventArgs args);
}
