/*
 * A control container bound to an IClassified data source. It exposes the active object and
 * collection, refreshes itself from the source, moves focus to a given Persistent (optionally
 * within a collection), and takes a Layout and ContainerProperties.
 */
using System;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
    public interface IPContainer : IPControl, System.Windows.Forms.IContainerControl, System.IDisposable, ITitled
    {
        IClassified DataSource { get; set; }
        Pane Pane { get; set; }
        bool FitControls { get; set; }
        Persistent ActiveObject { get; }
        IIxdevexList ActiveCollection { get; }
        DesktopUserInterface UI { get; }
        ToolTip ToolTip { get; }

        Layout ContainerLayout { get; set; }

        void RefreshFromDataSource();

        void RefreshAllFromDataSource();

        bool SetFocusTo(Persistent toFocus);
        bool SetFocusTo(Persistent toFocus, IIxdevexList inCollection);

        void ApplyProperties(ContainerProperties properties);

    }
}
