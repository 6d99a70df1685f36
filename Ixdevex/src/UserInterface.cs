/*
 * Defines the abstract contract a Session uses to talk to its user. It covers connection setup,
 * windows, panes, modal dialogs, status, messages, prompts, choices and file requests. Concrete
 * subclasses supply every abstract member. The base class itself only holds the Session and its
 * Connection, which are stored together by SetSession. It also adds convenience overloads that
 * fill in a null Layout, a null pane name, a ContainerProperties built from a title, or a fixed
 * pair of OK and Cancel button texts. It then forwards to the abstract versions, so a subclass
 * overrides only the full-argument forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Ixdevex.Language;

namespace Ixdevex {

	/// <summary>
	/// Abstract base for the user interfaces a Session can be given.
	/// </summary>
	public abstract class UserInterface {

		/// <summary>
		/// Null until SetSession is called; there is no other setter in this class.
		/// </summary>
		Session session;
		/// <summary>
		/// Holds whatever session.Connection returned when SetSession ran; it is not re-read if the
		/// session later returns a different connection.
		/// </summary>
		Connection connection;

		#region public abstract Methods
		public abstract InitialisationType AskConnectionDetails(ConnectParameterSet cps);

		public abstract void Exit(string exitText);

		public abstract IPWindow CreateWindow(string workspaceName);

		public abstract IPWindow CreateWindow(string workspaceName, string title);

		public abstract void ShowWindow(IPWindow window);

		public abstract void ShowWindow(IPWindow window, string title);

		public abstract ModalResult ShowWindowModal(IPWindow window, string title);

		public abstract void HideWindow(IPWindow window);

		public abstract void CloseWindow(IPWindow window);

		public abstract ICollection<IPWindow> Windows { get; }

		public abstract IPWindow MainWindow { get; }

		public abstract int WindowNumber(IPWindow window);

		public abstract IPWindow GetWindow(int windowNumber);

		public abstract void Show(IClassified toShow, Layout layout, string paneName);

		public abstract ModalResult ShowModal(IClassified toShow, Layout layout, ContainerProperties properties);

		public abstract ModalResult ShowModalButtons(IClassified toShow, Layout layout, ContainerProperties properties, params string[] buttonTexts);

		public abstract bool SetFocusTo(Persistent toFocus);

		public abstract bool SetFocusTo(Persistent toFocus, IIxdevexList inCollection);

		public abstract void SetStatus(string message, float percentComplete);

		public abstract string GetStatus();

		public abstract void RefreshAllPanes();

		public abstract void Inform(string message, params object[] parameters);

		public abstract void Warn(string message, params object[] parameters);

		public abstract void ReportError(string simpleMessage, string detailMessage);

		public abstract bool UserConfirms(string message, params object[] parameters);

		public abstract bool AskRetry(string message, params object[] parameters);

		public abstract object Invoke(Delegate method, params object[] parameters);

		public abstract string AskString(string prompt);

		public abstract object ChooseOne(string message, ICollection collection);

		public abstract List<object> ChooseSeveral(string message, ICollection collection);

		public abstract List<Persistent> SelectObjects(string message, ObjectClass requiredClass, IClassified selectionRoot, bool diverseSelection, bool multipleSelection);

		public abstract string GetTextFile(string prompt, string fileFilter, Encoding encoding);

		public abstract byte[] GetFile(string prompt, string fileFilter);

		public abstract void Beep();
		#endregion

		#region Properties
		internal Connection Connection {
			get { return connection; }
		}


		public Session Session {
			get { return session; }
		}
		#endregion

		#region internal Methods
		/// <summary>
		/// Must be called before Session or Connection are read, or both return null. A null
		/// session throws NullReferenceException when its Connection is read, after the session
		/// field has already been set.
		/// </summary>
		internal void SetSession(Session session) {
			this.session = session;
			connection = session.Connection;
		}


		/// <summary>
		/// Writes the number of windows, followed by the visible items of each window's
		/// workspace, to the message.  Only valid in a viewer.
		/// </summary>
		internal void AddVisiblesTo(Message message) {
			// The viewer check comes first, so outside a viewer nothing is appended and the
			// message is left unchanged.
			if (!ExecutionContext.IsViewer)
				throw new InvalidOperationException("AddVisiblesTo only in viewer");
			// The count goes in first so a reader knows how many workspace blocks follow. Windows
			// is enumerated a second time below, so it should return the same windows in the same
			// order both times.
			message.Append(Windows.Count);
			foreach (IPWindow window in Windows)
				window.Workspace.AddVisiblesTo(message);
		}
		#endregion

		#region public Methods
		/// <summary>
		/// These overloads pass null for whichever of layout and pane name is omitted. It is up to
		/// the subclass's three-argument Show to treat null as its default.
		/// </summary>
		public void Show(IClassified toShow) {
			Show(toShow, (Layout)null, (string)null);
		}


		public void Show(IClassified toShow, Layout layout) {
			Show(toShow, layout, (string)null);
		}


		public void Show(IClassified toShow, string paneName) {
			Show(toShow, (Layout)null, paneName);
		}


		public ModalResult ShowModal(IClassified toShow, ContainerProperties properties) {
			return ShowModal(toShow, (Layout)null, properties);
		}


		/// <summary>
		/// A title alone is wrapped in a new ContainerProperties; no other property is set here.
		/// </summary>
		public ModalResult ShowModal(IClassified toShow, string title) {
			ContainerProperties properties = new ContainerProperties(title);
			return ShowModal(toShow, (Layout)null, properties);
		}


		public ModalResult ShowModal(IClassified toShow, Layout layout, string title) {
			ContainerProperties properties = new ContainerProperties(title);
			return ShowModal(toShow, layout, properties);
		}


		public ModalResult ShowModalOkCancel(IClassified toShow, string title) {
			ContainerProperties properties = new ContainerProperties(title);
			// The same two button texts appear in all four ShowModalOkCancel overloads, so a
			// change to them must be made in each one.
			return ShowModalButtons(toShow, (Layout)null, properties, "+&Ok", "-&Cancel");
		}


		public ModalResult ShowModalOkCancel(IClassified toShow, Layout layout, string title) {
			ContainerProperties properties = new ContainerProperties(title);
			return ShowModalButtons(toShow, layout, properties, "+&Ok", "-&Cancel");
		}


		public ModalResult ShowModalOkCancel(IClassified toShow, ContainerProperties properties) {
			return ShowModalButtons(toShow, (Layout)null, properties, "+&Ok", "-&Cancel");
		}


		public ModalResult ShowModalOkCancel(IClassified toShow, Layout layout, ContainerProperties properties) {
			return ShowModalButtons(toShow, layout, properties, "+&Ok", "-&Cancel");
		}


		/// <summary>
		/// buttonTexts is forwarded as the same array. A call with no button texts passes an empty
		/// array on to the abstract ShowModalButtons.
		/// </summary>
		public ModalResult ShowModalButtons(IClassified toShow, string title, params string[] buttonTexts) {
			ContainerProperties properties = new ContainerProperties(title);
			return ShowModalButtons(toShow, (Layout)null, properties, buttonTexts);
		}


		public ModalResult ShowModalButtons(IClassified toShow, Layout layout, string title, params string[] buttonTexts) {
			ContainerProperties properties = new ContainerProperties(title);
			return ShowModalButtons(toShow, layout, properties, buttonTexts);
		}


		public ModalResult ShowModalButtons(IClassified toShow, ContainerProperties properties, params string[] buttonTexts) {
			return ShowModalButtons(toShow, (Layout)null, properties, buttonTexts);
		}
		#endregion
	}
}
