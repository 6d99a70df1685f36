/*
 * Bit values for sets of up to three panels, where each combined member is an OR, e.g. 0x01 | 0x04
 * = Panels1and3.
 */
using System.Windows.Forms;
using Ixdevex.Util;

namespace Ixdevex.UI.Desktop
{
    public enum FixedPanels
    {
        None = 0x00,
        Panel1 = 0x01,
        Panel2 = 0x02,
        Panel3 = 0x04,
        Panels1and2 = 0x03,
        Panels1and3 = 0x05,
        Panels2and3 = 0x06,
    }
}
