/*
 * Window contract that combines status reporting with layout styling. Show overloads optionally
 * take a Layout and a pane name. AddTab and SplitPane each have one form that returns a string and
 * one that takes the new pane names. SetFocus accepts a Persistent, a Persistent with a list, or a
 * pane name.
 */
namespace Ixdevex
{
  public interface IPWindow: IStatusTarget, IStyled
  {
    //  We don't expose MainWindowNumber, only WindowNumber of this instance
    int WindowNumber { get; }

    void Show(IClassified toShow);
    void Show(IClassified toShow, Layout layout);
    void Show(IClassified toShow, string paneName);
    void Show(IClassified toShow, Layout layout, string paneName);

    //  Pane methods
    string AddTab(string parentPaneName);
    void AddTab(string parentPaneName, string newPaneName);

    string SplitPane(string originalPaneName, PaneType emptyPaneType);
    void SplitPane(string originalPaneName, string replacementPaneName, string emptyPaneName, PaneType emptyPaneType);

    void RemovePane(string paneName);

    bool SetFocus(Persistent toFocus);
    bool SetFocus(Persistent toFocus, IIxdevexList list);
    void SetFocus(string paneName);

    void SelectContainer();

    Workspace Workspace { get; set; }
    Pane ActivePane { get; set; }

    Pane GetPane(string paneName);


    BackStack BackStack { get; }
    UserInterface UserInterface { get; }
  }
}
