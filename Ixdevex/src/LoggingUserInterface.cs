/*
 * Gives a session a user interface that needs no person at the screen. Informational, warning,
 * error, status and beep calls are turned into Logger entries. Connection-detail requests are
 * answered automatically from a call counter, and delegates passed to Invoke run straight away on
 * the calling thread. Every window, dialog, prompt, selection and file request throws
 * NotSupportedException with the shared NotSupported message. This means any code path that needs
 * real user interaction fails at once instead of waiting for input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Timers;

using Ixdevex.Language;

namespace Ixdevex {
	/// <summary>
	/// This <see cref="UserInterface"/> subclass is used to provide a basic UserInterface
	/// for use by the Server.
	/// </summary>
	/// <remarks>
	/// In particular, it logs alert calls using Logger, and provides behaviour for
	/// ConnectionInformation requests.
	/// </remarks>
	class LoggingUserInterface : UserInterface {

		/// <summary>
		/// Number of AskConnectionDetails calls that get InitSystem before every later call gets
		/// CancelInit.
		/// </summary>
		const int MaxAskConnectionCount = 1;
		const string NotSupported = "User interface functionality is not supported in Server";

		/// <summary>
		/// Per-instance count of AskConnectionDetails calls, including those already answered with
		/// CancelInit.
		/// </summary>
		int askConnectionCount = 0;

		#region public Methods
		/// <summary>
		/// The post-increment compares the old count. The first call sees 0 &gt;= 1 as false and
		/// returns InitSystem. The second call sees 1 &gt;= 1 as true and returns CancelInit, as
		/// does every call after it. The parameter set is never read.
		/// </summary>
		public override InitialisationType AskConnectionDetails(ConnectParameterSet cps) {
			if (askConnectionCount++ >= MaxAskConnectionCount)
				return InitialisationType.CancelInit;
			return InitialisationType.InitSystem;
		}


		public override void Exit(string exitText) {
			Logger.LogInfo("UI Exited.  {0}", exitText);
		}


		public override IPWindow CreateWindow(string workspaceName) {
			// Each unsupported member throws this same exception type and message, so callers
			// cannot tell which call failed from the message alone.
			throw new NotSupportedException(NotSupported);
		}


		public override IPWindow CreateWindow(string workspaceName, string title) {
			throw new NotSupportedException(NotSupported);
		}


		public override void ShowWindow(IPWindow window) {
			throw new NotSupportedException(NotSupported);
		}


		public override void ShowWindow(IPWindow window, string title) {
			throw new NotSupportedException(NotSupported);
		}

		
		public override ModalResult ShowWindowModal(IPWindow window, string title) {
			throw new NotSupportedException(NotSupported);
		}
		

		public override void HideWindow(IPWindow window) {
			throw new NotSupportedException(NotSupported);
		}


		public override void CloseWindow(IPWindow window) {
			throw new NotSupportedException(NotSupported);
		}
		

		public override ICollection<IPWindow> Windows {
			get { throw new NotSupportedException(NotSupported); }
		}
		

		public override IPWindow MainWindow {
			get { throw new NotSupportedException(NotSupported); }
		}
		

		public override int WindowNumber(IPWindow window) {
			throw new NotSupportedException(NotSupported);
		}


		public override IPWindow GetWindow(int windowNumber) {
			throw new NotSupportedException(NotSupported);
		}


		public override void Show(IClassified toShow, Layout layout, string paneName) {
			throw new NotSupportedException(NotSupported);
		}


		public override ModalResult ShowModal(IClassified toShow, Layout layout, ContainerProperties properties) {
			throw new NotSupportedException(NotSupported);
		}


		public override ModalResult ShowModalButtons(IClassified toShow, Layout layout, ContainerProperties properties, params string[] buttonTexts) {
			throw new NotSupportedException(NotSupported);
		}


		public override bool SetFocusTo(Persistent toFocus) {
			throw new NotSupportedException(NotSupported);
		}


		public override bool SetFocusTo(Persistent toFocus, IIxdevexList inCollection) {
			throw new NotSupportedException(NotSupported);
		}


		/// <summary>
		/// percentComplete is logged exactly as given, with no rounding or range check.
		/// </summary>
		public override void SetStatus(string message, float percentComplete) {
			Logger.LogInfo("Status:  {0}: {1}% complete", message, percentComplete);
		}
		

		/// <summary>
		/// This is not paired with SetStatus: the logged status is not kept, so it cannot be read
		/// back.
		/// </summary>
		public override string GetStatus() {
			throw new NotSupportedException(NotSupported);
		}
		

		/// <summary>
		/// Deliberately empty: there are no panes to refresh, and refreshing must not fail the way
		/// window calls do.
		/// </summary>
		public override void RefreshAllPanes() {
		}


		public override void Inform(string message, params object[] parameters) {
			// The prefix is joined onto message before formatting, so any {n} placeholders in
			// message still pick from parameters.
			Logger.LogInfo("Information:  " + message, parameters);
		}


		public override void Warn(string message, params object[] parameters) {
			Logger.LogWarning("Warning:  " + message, parameters);
		}


		public override void ReportError(string simpleMessage, string detailMessage) {
			// The two messages are joined by a blank line into a single error entry.
			Logger.LogError("Error:  {0}\n\n{1}", simpleMessage, detailMessage);
		}
		

		public override bool UserConfirms(string message, params object[] parameters) {
			throw new NotSupportedException(NotSupported);
		}


		public override bool AskRetry(string message, params object[] parameters) {
			throw new NotSupportedException(NotSupported);
		}


		public override object Invoke(Delegate method, params object[] parameters) {
			// DynamicInvoke runs the delegate synchronously on the caller's thread with no
			// marshalling. An exception thrown inside it arrives wrapped in a
			// TargetInvocationException.
			return method.DynamicInvoke(parameters);
		}


		public override string AskString(string prompt) {
			throw new NotSupportedException(NotSupported);
		}


		public override object ChooseOne(string message, ICollection collection) {
			throw new NotSupportedException(NotSupported);
		}


		public override List<object> ChooseSeveral(string message, ICollection collection) {
			throw new NotSupportedException(NotSupported);
		}


		public override List<Persistent> SelectObjects(string message, ObjectClass requiredClass, IClassified selectionRoot, bool diverseSelection, bool multipleSelection) {
			throw new NotSupportedException(NotSupported);
		}


		public override string GetTextFile(string prompt, string fileFilter, Encoding encoding) {
			throw new NotSupportedException(NotSupported);
		}


		public override byte[] GetFile(string prompt, string fileFilter) {
			throw new NotSupportedException(NotSupported);
		}


		public override void Beep() {
			Logger.LogInfo("Beep!");
		}
		#endregion
	}
}
