namespace Ixdevex
{
  /// <summary>
  /// Type of Message.  Used for IPC between Client and Server.
  /// </summary>
  public enum MessageType
  {
    Reserved_1 = 1,

    GetCredentials = 2,
    AskConnectionDetails = 3,
    /// From client, to close
    Exit = 4,
    //  Ui
    Show = 5,
    ShowModal = 6,
    ShowModalButtons = 7,

    SetFocusTo = 8,

    SetStatus = 9,
    GetStatus = 10,

    RefreshAllPanes = 11,

    /// From client UI Manager to server, to display
    ShowMessageBox = 12,

    /// Inform a user of an error or warning
    ReportError = 13,

    /// Ask user to enter a string
    AskString = 14,

    /// Ask for choose one 
    ChooseOne = 15,

    /// Ask for choose one or more
    ChooseSeveral = 16,

    /// To create a list for selection of objects
    SelectObjects = 17,

    GetTextFile = 18,
    GetFile = 19,

    Beep = 20,

    CreateWindow = 21,

    ShowWindow = 22,
    ShowWindowModal = 23,

    HideWindow = 24,
    CloseWindow = 25,

    MainWindowGet = 26,
    WindowShow = 27,

    WindowAddUnnamedTab = 28,
    WindowAddTab = 29,

    WindowSplitUnnamedPane = 30,
    WindowSplitPane = 31,

    WindowRemovePane = 32,

    WindowSetFocus = 33,
    WindowSetListFocus = 34,
    WindowSetPaneFocus = 35,

    WindowWorkspaceGet = 36,
    WindowWorkspaceSet = 37,

    WindowSelectContainer = 38,

    WindowLayoutStyleGet = 39,
    WindowLayoutStyleSet = 40,

    WindowGetPane = 41,

    GetObject = 42,
    GetObjects = 43,
    GetSelectedObjects = 44,

    CountAssociationsTo = 45,

    GetAssociatorsTo = 46,
    GetAssociatorsOfType = 47,

    /// From client UI manager to server to connect (authenticate)
    CreateSession = 48,

    /// From client UI to server to Execute an action on a connected server
    Execute = 49,

    /// From client UI to disconnect
    ExitSession = 50,

    /// From server to client, in response to CallRequest
    CallReturn = 51,

    /// From server to client, in response to CallRequest
    ErrorReturn = 52,

    /// From server to client, only passes a single object
    ObjectValue = 53,

    /// From server to client, interim feedback
    ExecuteReturn = 54,

    /// From server to other or self, propagate
    Propagation = 55,

    OpenRequest = 56,

    Ack = 57,
    Ping = 58,

    TopValue = 58
  }
}
