/*
 * Event handler signature taking a sender and ResolveReferenceEventArgs.
 */
namespace Ixdevex
{
	public delegate void ResolveReferenceEventHandler(object sender, ResolveReferenceEventArgs e);
}
