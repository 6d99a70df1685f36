/*
 * Extends the non-generic IList with flags, a slot, include and exclude calls that take a
 * raiseChanged flag, refresh, IOrderable reordering and a Changed event, and compares against
 * other IIxdevexList instances.
 */
using System.Collections;

namespace Ixdevex
{
  public interface IIxdevexList: IList, IClassified, System.IEquatable<IIxdevexList>
  {
    FlagSet Flags { get; }
    int Slot { get; }

    int Include(Persistent obj, bool raiseChanged);
    void Exclude(Persistent obj, bool raiseChanged);
    void Refresh();
    IIxdevexList RefreshMany();
    void RemoveAll();

    bool MoveUp(IOrderable toMoveUp);
    bool MoveDown(IOrderable toMoveDown);

    event LinkageEventHandler Changed;
    bool IsAssociated { get; }
  }
}
