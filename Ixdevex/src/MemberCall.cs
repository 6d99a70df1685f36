/*
 * Callback taking a Stack of Member and an untyped parameter, returning bool.
 */
using System.Collections.Generic;

namespace Ixdevex
{
  public delegate bool MemberCall(Stack<Member> memberStack, object parameter);
}
