/*
 * A styled container that maps a Pane into a PWindow, adds and removes hosts for child panes, and
 * reports pane sizes by type.
 */
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
    public interface IMappableContainer : IStyled
    {

        void MapPane(Pane pane, PWindow window);

        Pane Pane { get; }

        void CreateHostFor(Pane child);

        void RemoveHostFor(Pane child, Control host);

        int PaneSize(PaneType panetype);
    }
}
