/*
 * Maps a name string to a Persistent.
 */
namespace Ixdevex
{
  public delegate Persistent NameFinder(string name);
}
