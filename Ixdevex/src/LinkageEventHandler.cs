/*
 * Event signature taking a sender and LinkageEventArgs, used by IIxdevexList.Changed.
 */
namespace Ixdevex
{
  public delegate void LinkageEventHandler(object sender, LinkageEventArgs args);
}
