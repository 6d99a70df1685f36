/*
 * A Windows Forms desktop implementation of the UserInterface base class. It keeps a locked
 * registry of windows keyed by ascending numbers, and it runs each main window on its own STA
 * thread with its own message loop. Calls made from other threads are passed to a window's thread
 * with Invoke or BeginInvoke, mostly through lastActive, the window shown last. Dialogs, message
 * boxes and status messages use lastActive as owner and target; with no window yet they fall back
 * to unowned dialogs or a standalone status window. Exit closes every registered window and ends
 * the session, and WindowClosed starts an exit when the last window goes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ixdevex;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Ixdevex.Util;

namespace Ixdevex.UI.Desktop
{
    public class DesktopUserInterface : UserInterface
    {
        #region Object Creation

        /// <summary>
        /// Only AddWindow increments this, before the number is used, so the first window gets 1
        /// and numbers keep rising for the life of the instance.
        /// </summary>
        private int nextWindowNumber;
        /// <summary>
        /// Registry of live windows keyed by their window numbers; all reads and writes other than
        /// the count check in WindowClosed lock this dictionary itself.
        /// </summary>
        private Dictionary<int, IPWindow> windows;
        /// <summary>
        /// The window most recently shown by ShowWindow or set by SetMainWindow; it is null until
        /// then. Most dialog, message box and Invoke calls use it as their owner and as the thread
        /// to marshal onto.
        /// </summary>
        private PWindow lastActive;
        /// <summary>
        /// Standalone status display used only while no window has been shown. SetStatus creates it
        /// lazily, and CreateWindow and Exit close it and set it back to null.
        /// </summary>
        private StatusWindow statusWindow;
        private static Object exitLock = new Object();  // Used to prevent Exit being called recursively.

        /// <summary>
        /// Returns null until some window has been shown or set as main window.
        /// </summary>
        public IPContainer ActiveContainer
        {
            get { return lastActive == null ? null : lastActive.ActiveContainer; }
        }

        public DesktopUserInterface() : base()
        {
            windows = new Dictionary<int, IPWindow>();
            nextWindowNumber = 0;
            try
            {
                // SetCompatibleTextRenderingDefault throws InvalidOperationException once any
                // window exists in the application, so the empty catch lets later instances be
                // constructed.
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch { }
        }

        #endregion
        
        #region Overrides of UserInterface: Initialisation & Exit

        /// <summary>
        /// Edits cps through a modal button dialog. Viewer builds use a different form and button
        /// label. A negative result cancels; any other result, including Empty, continues, and the
        /// CreateRootDatabase flag set by the dialog picks create over init.
        /// </summary>
        public override InitialisationType AskConnectionDetails(ConnectParameterSet cps)
        {
            // Run the login/connect dialog modally
            ContainerProperties dialogProperties = new ContainerProperties("Create or Connect to Ixdevex Domain");
            ModalResult result;
            PContainer form;
            if(ExecutionContext.IsViewer) {
                form = new ViewerConnectForm();
                result = ShowModalButtons(cps, form, dialogProperties, "+Connect", "-Cancel");
            }
            else {
                form = new ConnectForm();
                result = ShowModalButtons(cps, form, dialogProperties, "+Ok", "-Cancel");
            }
            if(result.IsNegative)
                return InitialisationType.CancelInit;
            
            return cps.CreateRootDatabase ? InitialisationType.CreateSystem : InitialisationType.InitSystem;
        }

        /// <summary>
        /// Only the first request sets ExitRequested and shows exitText as a warning. Every call
        /// still closes the windows, the status window and the end-of-session sync. With no
        /// Session, the call counts as already requested.
        /// </summary>
        public override void Exit(string exitText)
        {
            bool exitAlreadyRequested;
            lock(exitLock) {   // Avoid calling Exit recursively: The WindowClosed->Exit->CloseWindow->WindowClosed cycle
                // Close any windows that we opened
                exitAlreadyRequested = Session == null || Session.ExitRequested;
                Logger.LogInfo("Exiting UI: Requested:{0} Message:{1}", exitAlreadyRequested, exitText);
                if(!exitAlreadyRequested) {
                    Session.ExitRequested = true;
                    if(!String.IsNullOrEmpty(exitText))
                        Warn("{0}", exitText);
                }
                // Windows returns a snapshot array, so windows removing themselves as they close
                // cannot change the collection being iterated. CloseWindow posts each close to the
                // window's own thread rather than waiting for it.
                foreach(IPWindow pWindow in Windows)
                    CloseWindow(pWindow);
                if(statusWindow != null && !statusWindow.IsDisposed) {
                    statusWindow.Close();
                    statusWindow.Dispose();
                    statusWindow = null;
                }
                // The sync is signalled and then cleared, so a later Exit call does not signal it
                // a second time.
                if(Session != null && Session.EndSessionSync != null) {
                    Session.EndSessionSync.Signal();
                    Session.EndSessionSync = null;
                }
            }
        }
        #endregion

        #region Overrides of UserInterface: Windows

        /// <summary>
        /// An empty title lets ShowWindow later fill the title from the workspace name.
        /// </summary>
        public override IPWindow CreateWindow(String workspaceName)
        {
            return CreateWindow(workspaceName, String.Empty);
        }

        /// <summary>
        /// The actual code that creates a new window and signals the calling code when its done.
        /// </summary>
        public override IPWindow CreateWindow(String workspaceName, String title)
        {
            // Close the status window if its open
            if(statusWindow != null){
                // The status window only covers the time before the first real window exists, so
                // it goes as soon as one is created.
                statusWindow.Close();
                statusWindow.Dispose();
                statusWindow = null;
            }
            
            // Find the requested startup workspace
            Principal principal = Session.ParentPrincipal;
            // Uses the named workspace when a name is given, otherwise the principal's startup
            // workspace. If neither is found, a fresh workspace called "root" is used.
            Package package = Session.RunningPackage;
            Workspace workspace;
            if(!String.IsNullOrEmpty(workspaceName))
                workspace = principal.FindNamedWorkspace(package, workspaceName);
            else { workspace = principal.FindStartupWorkspace(package); }
            if(workspace == null)
                workspace = new Workspace("root");

            // Start up the thread to create the window
            Sync sync = new Sync();
            // Read on the calling thread and passed in as the thread start argument, so the new UI
            // thread sees the same session thread context.
            SessionThreadContext tc = Session.SessionThreadContext;
            // The thread builds and registers the window, hands it back to the caller and then
            // runs a message loop. The loop lasts for the life of the window.
            Thread newThread = new Thread(delegate(Object threadContext){  // Work to be performed in the new thread
                Session.SessionThreadContext = (SessionThreadContext)threadContext;
                PWindow pWindow = new PWindow(this, false);
                // Reading Handle forces the native window to be created on this thread. That binds
                // the window to this thread, so InvokeRequired and BeginInvoke from other threads
                // work even before the window is shown.
                IntPtr handle = pWindow.Handle;
                pWindow.Text = title;
                AddWindow(pWindow, workspace);
                ApplicationContext context = new ApplicationContext();
                pWindow.Shown += delegate { context.MainForm = pWindow; };  // The loop ends with its shown window (Mono's ExitThread ends only a loop with a main form)
                // The signal comes before Application.Run, so the caller gets the window while the
                // loop is starting. Showing it is left to ShowWindow, which marshals onto this
                // thread.
                sync.Signal(pWindow);
                Application.Run(context);  // End of the thread
            }); // delegate end
            // Windows Forms needs a single-threaded apartment for clipboard, drag-and-drop and
            // common dialogs, so this must be set before Start.
            newThread.SetApartmentState(ApartmentState.STA);
            // ShowWindow only names threads whose name is empty, so this session-based name is
            // kept.
            newThread.Name = "UI_" + tc.ActiveSession.ObjectNumber;
            newThread.Start(tc);
            // Blocks the caller until the new thread has registered the window and signalled it.
            return (PWindow)sync.Wait();
        }

        public override void ShowWindow(IPWindow window)
        {
            ShowWindow(window, (string)null);
        }

        public override void ShowWindow(IPWindow window, string title)
        {
            // WindowNumber throws ArgumentException for a window not in this registry, so the
            // check comes before anything is changed.
            int windowNumber = WindowNumber(window);
            PWindow pWindow = (PWindow)window;
            // From a foreign thread the call is queued with BeginInvoke and returns at once. The
            // re-entered call on the window's thread then takes the else branch.
            if(pWindow.InvokeRequired)
                pWindow.BeginInvoke(new Work<IPWindow,string>(ShowWindow), window, title);
            else {
                // An explicit title wins, then any existing text, and only then the title-cased
                // workspace name.
                if(!String.IsNullOrEmpty(title))
                    pWindow.Text = title;
                if(String.IsNullOrEmpty(pWindow.Text))
                    pWindow.Text = Utl.TitleCase(pWindow.Workspace.Name); // Set the title only on show
                if(ExecutionContext.IsAddIn) {
                    if (The.Domain.IxdevexPackage.IsIxdevexInDevelopment)
                        pWindow.Text += "  ** Ixdevex Development **";
                }
                Thread thread = Thread.CurrentThread;
                if(String.IsNullOrEmpty(thread.Name))
                    thread.Name = pWindow.Text + " Window";
                pWindow.Show();
                // Both the instance field and the static PWindow.LastActive are updated. Later
                // message boxes and modal dialogs are owned by this window and marshalled through
                // it.
                lastActive = pWindow;
                PWindow.LastActive = pWindow;
            }
        }

        public override ModalResult ShowWindowModal(IPWindow window, string title)
        {
            // Same ownership check as ShowWindow. Unlike ShowWindow, this marshals with a blocking
            // Invoke, because the caller needs the dialog's result.
            int windowNumber = WindowNumber(window);
            PWindow pWindow = (PWindow)window;
            if (pWindow.InvokeRequired) {
                return (ModalResult) pWindow.Invoke(new Function<IPWindow, string, ModalResult>(ShowWindowModal), window, title);
            }
            // The title always replaces the window text here, even when it is null or empty.
            pWindow.Text = title;
            Thread thread = Thread.CurrentThread;
            if(String.IsNullOrEmpty(thread.Name))
                thread.Name = pWindow.Text + " Window";
            // ShowDialog runs a nested modal loop until the window closes, and ResultFor then maps
            // the result to OK/Yes as Positive, Cancel/Abort/No as Negative and anything else as
            // Empty.
            DialogResult result = pWindow.ShowDialog();
            return ResultFor(result);
        }

        public override void HideWindow(IPWindow window)
        {
            // Hiding is marshalled synchronously, so the window is hidden by the time the call
            // returns.
            int windowNumber = WindowNumber(window);
            PWindow pWindow = (PWindow)window;
            if(pWindow.InvokeRequired)
                pWindow.Invoke(new Work<IPWindow>(HideWindow), window);
            else
                pWindow.Hide();
        }

        public override void CloseWindow(IPWindow window)
        {
            PWindow pWindow = window as PWindow;
            // Disposed windows and windows whose handle was never created are skipped first,
            // because BeginInvoke needs a live handle. The test runs before WindowNumber, so a
            // window already removed from the registry returns quietly instead of throwing.
            if(pWindow.IsDisposed || !pWindow.IsHandleCreated)
                return;
            int windowNumber = WindowNumber(window);
            if(pWindow.InvokeRequired) {
                // The handle can be destroyed between the check and the post if the window's
                // thread is closing it, and the empty catch absorbs that.
                try {
                    pWindow.BeginInvoke(new Work<IPWindow>(CloseWindow), window);
                } catch { }
            }
            else
                pWindow.Close();
        }

        internal void WindowClosed(PWindow pWindow)
        {
            // Disposes first and then removes the window from the registry. After that the window
            // can no longer pass WindowNumber.
            if(!pWindow.IsDisposed)
                pWindow.Dispose();  // Thread is now closed
            RemoveWindow(pWindow);
            // When the registry is empty and no exit is pending, the global Exit operation runs.
            // Exit sets ExitRequested before closing windows, so re-entry through this path does
            // not run the operation again.
            if(windows.Count == 0) {
                // The last window has closed, exit the main Ixdevex UI thread.
                if (!Session.ExitRequested) {
                    Operation.Exit.Execute((Persistent)null, (IIxdevexList)null);   // Make sure the UI thread exits
                }
                Thread.Sleep(1000);   // Wait for the UI thread to terminate
            }
        }

        public override ICollection<IPWindow> Windows
        {
            get
            {
                // The copy is taken under the lock, so callers can iterate without holding it, but
                // they do not see windows added or removed afterwards.
                IPWindow[] copy;
                lock (windows)
                {
                    copy = new IPWindow[windows.Count];
                    windows.Values.CopyTo(copy, 0);
                    return copy;
                }
            }
        }

        private int AddWindow(PWindow pWindow, Workspace workspace)
        {
            int windowNumber;
            lock (windows)
            {
                // Pre-increment under the lock: with nextWindowNumber at 0 the first window gets
                // 1, the next 2. Numbers always rise, so Add never meets a duplicate key.
                windowNumber = ++nextWindowNumber;
                pWindow.WindowNumber = windowNumber;
                pWindow.Workspace = workspace;
                windows.Add(windowNumber, pWindow);
                return windowNumber;
            }
        }

        private void RemoveWindow(PWindow pWindow)
        {
            lock (windows)
            {
                // Dictionary.Remove on a number that is not present just returns false, so
                // removing the same window twice does nothing.
                windows.Remove(pWindow.WindowNumber);
            }
        }

        public override int WindowNumber(IPWindow window)
        {
            // The stored number alone is not trusted. The registry must hold this exact instance
            // under it, by reference, or ArgumentException is thrown.
            int number = window.WindowNumber;
            IPWindow actualWindow;
            lock (windows)
            {
                if (!windows.TryGetValue(number, out actualWindow) || actualWindow != window)
                    throw new ArgumentException("Window does not belong to user interface");
            }
            return number;
        }

        public override IPWindow GetWindow(int windowNumber)
        {
            IPWindow window;
            lock (windows)
            {
                // Unknown numbers, including those of windows already closed, give null.
                return windows.TryGetValue(windowNumber, out window) ? window : null;
            }
        }

        public override IPWindow MainWindow
        {
            // This is the last shown or set window, not necessarily the first one created.
            get { return lastActive; }
        }

        internal void SetMainWindow(PWindow mainWindow)
        {
            this.lastActive = mainWindow;
        }

        public override void Show(IClassified toShow, Layout layout, String paneName)
        {
            // No marshalling here; the call goes straight to lastActive, which must already exist.
            if (lastActive == null)
                throw new InvalidOperationException("No IPWindow has yet been displayed.");
            lastActive.Show(toShow, layout, paneName);
        }

        public override ModalResult ShowModal(IClassified toShow, Layout layout, ContainerProperties properties)
        {
            // The whole method re-runs synchronously on lastActive's thread when called from
            // elsewhere, so the modal window and its owner share a thread.
            if (lastActive != null && lastActive.InvokeRequired) {
                return (ModalResult) lastActive.Invoke(new Function<IClassified, Layout, ContainerProperties, ModalResult>(ShowModal), toShow, layout, properties);
            }

            // With no layout given, the object's own default layout is used, and it also supplies
            // the initial client size below.
            if (layout == null) layout = toShow.GetDefaultLayout();
            // Create a pseudo-workspace containing the focus and a window to show it.  
            // Assign this pseudo-workspace to the window.
            Workspace workspace = new Workspace("modal");
            // A throwaway workspace named "modal" carries the content and layout in its root pane
            // so that the PWindow can build its panes from it.
            workspace.RootPane.Content = toShow;
            workspace.RootPane.Layout = layout;
            PWindow modal = new PWindow(this, true);   // NON-AUTO-DISPOSED modal parent window w/thread
            modal.Text = properties.Title;
            modal.StartPosition = FormStartPosition.CenterParent;
            // Registered for the lifetime of the dialog, so WindowNumber and Windows accept it
            // while it is shown.
            AddWindow(modal, workspace);
            modal.ClientSize = layout.DefaultSize;
            IPContainer modalContainer = modal.ContainerWithContent(toShow);
            modalContainer.ApplyProperties(properties);
            
            // Display the window modally    
            DialogResult result = modal.ShowDialog(lastActive);
            
            // Removed from the registry before disposal, so no stale entry remains once ShowDialog
            // returns.
            RemoveWindow(modal);
            modal.Dispose();  // Thread is now closed
            modal.Controls.Clear();

            return ResultFor(result);
        }

        public override ModalResult ShowModalButtons(IClassified toShow, Layout layout, ContainerProperties properties, params string[] buttonTexts)
        {
            if (lastActive != null && lastActive.InvokeRequired) {
                return (ModalResult) lastActive.Invoke(new Function<IClassified, Layout, ContainerProperties, String[], ModalResult>(ShowModalButtons), toShow, layout, properties, buttonTexts);
            }
            // Instantiate the layout's generated form (the object's default layout when none is given)
            if (layout == null) layout = toShow.GetDefaultLayout();
            // Throws when no layout is given and the object has no default layout either.
            if (layout == null) throw new IxdevexUserException("No layout could be found to show item");
            // The form type for the desktop UI module comes from the layout and is created by
            // reflection. Activator.CreateInstance(Type) needs a public parameterless constructor.
            PContainer form = (PContainer)Activator.CreateInstance(layout.FormType(ModuleType.DesktopUi));
            form.ContainerLayout = layout;
            return ShowModalButtons(toShow, form, properties, buttonTexts);
        }

        public ModalResult ShowModalButtons(IClassified toShow, PContainer form, ContainerProperties properties, params String[] buttonTexts)
        {
            // Same synchronous marshalling onto lastActive as the other modal paths.
            if (lastActive != null && lastActive.InvokeRequired) {
                return (ModalResult) lastActive.Invoke(new Function<IClassified, PContainer, ContainerProperties, String[], ModalResult>(ShowModalButtons), toShow, form, properties, buttonTexts);
            }
            // Create the buttons window
            DialogContainer dialog = new DialogContainer(this, properties.Title, buttonTexts);

            form.ApplyProperties(properties);
            // The pane needs the form's ContainerLayout, which the layout-based overload sets
            // before calling here.
            form.Pane = new Pane(toShow, form.ContainerLayout);

            // Apply the focus to the new window
            form.DataSource = toShow;
            
            // Add the content to the buttons window
            dialog.SetContent(form);

            // Display the window modally
            dialog.StartPosition = FormStartPosition.CenterParent;
            // The owner is lastActive, which may be null before any window is shown.
            dialog.ShowDialog(lastActive);

            // The result comes from the dialog's own ModalResult, set by its buttons, not from
            // ShowDialog's DialogResult.
            ModalResult result = dialog.ModalResult;
            dialog.Dispose();
            dialog.Controls.Clear();
            return result;
        }
        
        public override bool SetFocusTo(Persistent toFocus)
        {
            // Tries the last active window first, then the other registered windows in snapshot
            // order, and stops at the first that accepts the focus; false means none did.
            if (lastActive != null && lastActive.SetFocus(toFocus))
                return true;
            // The cast to PWindow holds because AddWindow only ever registers PWindow instances.
            foreach (PWindow window in Windows)
                if (window != lastActive && window.SetFocus(toFocus))
                    return true;
            return false;
        }

        public override bool SetFocusTo(Persistent toFocus, IIxdevexList inCollection)
        {
            // Same search order as the overload above, but each window is asked to focus the
            // object within inCollection.
            if (lastActive != null && lastActive.SetFocus(toFocus, inCollection))
                return true;
            foreach (PWindow window in Windows)
                if (window != lastActive && window.SetFocus(toFocus, inCollection))
                    return true;
            return false;
        }

        public override void SetStatus(string message, float percentComplete)
        {
            // Every update is logged, whether or not a window is shown.
            Logger.LogVerbose("Status: {0} ({1}%) ", message, percentComplete);
            // Show percent complete in main window status
            IStatusTarget statusTarget = lastActive == null ? (IStatusTarget)statusWindow : (IStatusTarget)lastActive;
            if(statusTarget == null) {
                statusWindow = new StatusWindow();
                statusWindow.Show();
                statusTarget = (IStatusTarget)statusWindow;
            }
            // The session's transaction count total is passed along with each status update.
            statusTarget.SetStatus(message, percentComplete, Session.TransactionListCountTotal());
        }

        public override string GetStatus()
        {
            // Same target choice as SetStatus, but nothing is created, so with neither window this
            // returns null.
            IStatusTarget statusTarget = lastActive == null ? (IStatusTarget)statusWindow : (IStatusTarget)lastActive;
            return statusTarget == null ? null : statusTarget.GetStatus();
        }

        public override void RefreshAllPanes()
        {
            foreach (PWindow window in Windows)
                window.RefreshAllPanes();
        }

        public override void Inform(string message, params object[] parameters)
        {
            // String.Format throws FormatException when the message has placeholders beyond the
            // supplied parameters.
            Logger.LogVerbose("Information: "+message, parameters);
            ShowBox(String.Format(message, parameters), "Information",
                MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        public override void Warn(string message, params object[] parameters)
        {
            // Logged before it is shown, so the warning is recorded even while the box waits for
            // the user.
            Logger.LogVerbose("Warning: "+message, parameters);
            ShowBox(String.Format(message, parameters), "Warning",
                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Inform the user of a failure/error condition of the system.
        /// </summary>
        public override void ReportError(string simpleMessage, string detailMessage)
        {
            // From another thread the report is queued with BeginInvoke and the caller does not
            // wait for the user to dismiss it.
            if (lastActive != null && lastActive.InvokeRequired) {
                lastActive.BeginInvoke(new Work<string, string>(ReportError), simpleMessage, detailMessage);
                return;
            }
            // Null messages are replaced so the form always gets non-null text.
            if(simpleMessage == null) simpleMessage = "An unknown error occurred.  Sorry there are no details";
            if(detailMessage == null) detailMessage = String.Empty;
            Font errorFont = null;
            // Any failure reading the window's text style is ignored, and the form then gets a
            // null font.
            try {
                if(lastActive != null)
                    errorFont = (Font) lastActive.LayoutStyle.FormTextStyle.Font;
            } catch{}
            ReportErrorForm err = new ReportErrorForm(simpleMessage, detailMessage, errorFont, this);
            err.ShowDialog();
            err.Dispose();
        }

        public override bool UserConfirms(string message, params object[] parameters)
        {
            string text = String.Format(message, parameters);
            DialogResult response = ShowBox(text, "Confirmation Required"
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            // Only an explicit Yes confirms; closing the box gives No, which is false.
            bool confirm = response == DialogResult.Yes;
            Logger.LogVerbose("Confirmation Required: {0}  (given: {1})", text, confirm);
            return confirm;
        }

        public override bool AskRetry(string message, params object[] parameters)
        {
            string text = String.Format(message, parameters);
            DialogResult response = ShowBox(text, "Warning"
                    , MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            // Only Retry gives true; Cancel or closing the box gives false.
            bool retry = response == DialogResult.Retry;
            Logger.LogVerbose("Ask for Retry: {0}  (retry: {1})", text, retry);
            return retry;
        }

        private DialogResult ShowBox(String message, String caption, MessageBoxButtons buttons, 
                            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // Marshalled synchronously so the button choice can be returned. With a window
            // present, the box is owned by it and stays modal to it.
            if (lastActive != null && lastActive.InvokeRequired) {
                return (DialogResult) lastActive.Invoke(new Function<String, String, MessageBoxButtons, MessageBoxIcon, MessageBoxDefaultButton, DialogResult>(ShowBox), message, caption, buttons, icon, defaultButton);
            }
            else if(lastActive != null)
                return MessageBox.Show(lastActive, message, caption, buttons, icon, defaultButton);
            // When No windows exist yet..
            else return
                MessageBox.Show(message, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// Execute the given method on the GUI thread.
        /// </summary>
        public override Object Invoke(Delegate method, params Object[] parameters)
        {
            Object result;
            // Runs on lastActive's thread when the caller is elsewhere, otherwise directly on the
            // calling thread. Exceptions thrown by the method come wrapped in
            // TargetInvocationException when called through DynamicInvoke.
            if(lastActive != null && lastActive.InvokeRequired)
                result = lastActive.Invoke(method, parameters);
            else
                result = method.DynamicInvoke(parameters);
            return result;
        }

        public override string AskString(string prompt)
        {
            InputBox box = new InputBox(prompt);
            DialogResult result = box.ShowDialog();
            // Any result other than OK, including closing the box, gives null.
            string reply = result == DialogResult.OK ? box.Result : null;
            box.Dispose();
            return reply;
        }

        public override object ChooseOne(string message, ICollection collection)
        {
            ChoiceDialogue dialog = new ChoiceDialogue(this, message, collection);
            // A dialog that is already disposed after construction is never shown, and null is
            // returned.
            if(dialog.IsDisposed)
                return null;
            dialog.MultiSelect = false;
            // Takes its styling from the last active window when one exists.
            if(lastActive != null)
                dialog.ApplyLayoutStyle(lastActive.LayoutStyle);
            DialogResult result = dialog.ShowDialog();
            object reply = result == DialogResult.OK ? dialog.ChosenObject : null;
            dialog.Dispose();
            return reply;
        }

        public override List<object> ChooseSeveral(string message, ICollection collection)
        {
            List<object> result = null;
            ChoiceDialogue dialog = new ChoiceDialogue(this, message, collection);
            if(dialog.IsDisposed)
                return null;
            dialog.MultiSelect = true;
            if(lastActive != null)
                dialog.ApplyLayoutStyle(lastActive.LayoutStyle);
            if(dialog.ShowDialog() == DialogResult.OK) {
                result = dialog.ChosenObjects;
                // Cancelling and confirming with nothing chosen both give null, so callers never
                // get an empty list.
                if(result.Count == 0)
                    result = null;
            }
            dialog.Dispose();
            return result;
        }

        public override List<Persistent> SelectObjects(String message, ObjectClass requiredClass, IClassified selectionRoot, bool diverseSelection, bool multipleSelection)
        {
            ObjectSelectionBox box = new ObjectSelectionBox(requiredClass, diverseSelection, multipleSelection);
            ContainerProperties prop = new ContainerProperties(message);
            // The selection box is the form shown in a button dialog, with selectionRoot as its
            // content.
            ModalResult result = ShowModalButtons(selectionRoot, box, prop, "+Ok", "-Cancel");
            // Read before the box is disposed. An Empty result with a selection still returns the
            // selection; only a negative result or no objects gives null.
            List<Persistent> selection = box.SelectedObjects;
            box.Dispose();
            if (selection.Count == 0 || result.IsNegative)
                selection = null;
            return selection;
        }

        public override string GetTextFile(String prompt, String fileFilter, Encoding encoding)
        {
            // Defaults to UTF-8. A StreamReader built this way still honours a byte order mark at
            // the start of the file.
            if(encoding == null)
                encoding = new UTF8Encoding();
            if (String.IsNullOrEmpty(fileFilter))
                fileFilter = "All files (*.*)|*.*";

            OpenFileDialog box = new OpenFileDialog();
            box.Title = prompt;
            box.Filter = fileFilter;
            box.AutoUpgradeEnabled= true;
            DialogResult result = box.ShowDialog();
            string text = null;
            if (result == DialogResult.OK) {
                try {
                    using(Stream stream = box.OpenFile()) {
                        using(StreamReader reader = new StreamReader(stream,encoding)) {
                            text = reader.ReadToEnd();
                        }
                    }
                } catch(Exception e) {
                    ReportError("A problem occurred trying to read the file", Utl.ExceptionText(e, true));
                }
            }
            box.Dispose();
            return text;
        }

        public override byte[] GetFile(String prompt, String fileFilter)
        {
            if (String.IsNullOrEmpty(fileFilter))
                fileFilter = "All files (*.*)|*.*";

            OpenFileDialog box = new OpenFileDialog();
            box.Title = prompt;
            box.Filter = fileFilter;
            box.AutoUpgradeEnabled = true;
            DialogResult result = box.ShowDialog();
            byte[] bytes = null;
            if (result == DialogResult.OK) {
                try {
                    using(Stream stream = box.OpenFile()) {
                        using(BinaryReader reader = new BinaryReader(stream)) {
                            // The whole stream length is read in a single call, as an int.
                            bytes = reader.ReadBytes((int)reader.BaseStream.Length);
                        }
                    }
                } catch(Exception e) {
                    ReportError("A problem occurred trying to read the file", Utl.ExceptionText(e, true));
                }
            }
            box.Dispose();
            return bytes;
        }

        public override void Beep()
        {
            // Plays the system beep sound, with no window involved.
            System.Media.SystemSounds.Beep.Play();
        }

        #endregion

        #region Overrides of UserInterface: Layout & Style

        public static Padding ControlMargin(CaptionPosition captionPosition, LayoutStyle style)
        {
            // Half of each separation goes to each side. With horizontal 10 and vertical 6, left
            // and right are 5 and top and bottom 3. Integer division makes an odd separation of 7
            // give 3 per side.
            int h = style.ControlHorizontalSeparation / 2;
            int left=h, right=h;
            int v = style.ControlVerticalSeparation / 2;
            int top=v, bottom=v;
            // A caption above or below adds the text height plus the caption distance to that side
            // only. With text height 13 and distance 2, a caption Above makes top 3 + 15 = 18.
            // Other positions leave the margin unchanged.
            switch(captionPosition) {
            case CaptionPosition.Above: top += style.FormTextStyle.TextHeight() + style.DefaultCaptionDistance; break;
            case CaptionPosition.Below: bottom += style.FormTextStyle.TextHeight() + style.DefaultCaptionDistance; break;
            }
            return new Padding(left, top, right, bottom);
        }

        internal static void ApplyToButtonBase(ButtonBase button, LayoutStyle style)
        {
            button.FlatStyle = ToFlatStyle(style.ButtonFlatStyle);
            button.ForeColor = (Color) style.FormTextStyle.ForegroundColour;
            // Buttons have no caption, so only the separations count towards their margin.
            button.Margin = ControlMargin(CaptionPosition._undefined_, style);
            button.Font = (Font) style.FormTextStyle.Font;
            // When AutoSize is set, the height follows the preferred height and the width is the
            // larger of preferred and minimum width.
            if(button.AutoSize) {
                Size preferredSize = button.PreferredSize;
                button.Height = preferredSize.Height;
                button.Width = Math.Max(preferredSize.Width, button.MinimumSize.Width);
            }
        }

        #endregion

        #region Private Helpers

        private static ModalResult ResultFor(DialogResult dialogResult)
        {
            // Retry, Ignore and None are not listed and map to Empty, which counts as neither
            // positive nor negative.
            switch (dialogResult) {
                case DialogResult.OK :     // Fall through
                case DialogResult.Yes :    return ModalResult.Positive;
                case DialogResult.Cancel : // Fall through
                case DialogResult.Abort :  // Fall through
                case DialogResult.No :     return ModalResult.Negative;
                default : return ModalResult.Empty;
            }
        }

        public static System.Windows.Forms.FlatStyle ToFlatStyle(Ixdevex.FlatStyle style)
        {
            // Any style value not listed falls back to Standard.
            switch (style) {
                case Ixdevex.FlatStyle.Flat:     return System.Windows.Forms.FlatStyle.Flat;
                case Ixdevex.FlatStyle.Popup:    return System.Windows.Forms.FlatStyle.Popup;
                case Ixdevex.FlatStyle.Standard: return System.Windows.Forms.FlatStyle.Standard;
                case Ixdevex.FlatStyle.System:   return System.Windows.Forms.FlatStyle.System;
                default:                            return System.Windows.Forms.FlatStyle.Standard;
            }
        }
        #endregion
    }
}
