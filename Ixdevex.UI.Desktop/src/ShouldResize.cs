/*
 * Resize-direction flags, where Both equals Horizontal | Vertical (1 | 2 = 3).
 */
using System;

namespace Ixdevex.UI.Desktop
{
    [Flags]
    public enum ShouldResize
    {
        Neither = 0,
        Horizontal = 1,
        Vertical = 2,
        Both = 3,
    }
}
