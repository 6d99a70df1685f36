using System;
using System.Collections.Generic;

namespace Ixdevex
{
    /// <summary>
    /// The history of what a window's panes showed, for going back to an item that a new item
    /// replaced, and forward again.  The window pushes a pane just before its content changes.
    /// </summary>
    public class BackStack
    {
        #region Internal

        // What a pane showed: the pane by name (panes are replaced when split), its item and layout.
        private class Entry
        {
            internal readonly string PaneName;
            internal readonly IClassified Content;
            internal readonly Layout Layout;

            internal Entry(Pane pane)
            {
                PaneName = pane.Name;
                Content = pane.Content;
                Layout = pane.Layout;
            }
        }

        private readonly IPWindow window;
        private readonly object locker = new object();
        private readonly Stack<Entry> backEntries = new Stack<Entry>();
        private readonly Stack<Entry> forwardEntries = new Stack<Entry>();
        private volatile bool moving = false;

        // Shows the most recent entry of 'from' that can still be shown, after remembering in 'to'
        // what its pane shows now.  The window is not called under the lock: it pushes from its
        // own thread while showing.
        private void Move(Stack<Entry> from, Stack<Entry> to)
        {
            Entry entry = null;
            lock (locker)
            {
                while (entry == null && from.Count > 0)
                {
                    Entry candidate = from.Pop();
                    Pane pane = window.GetPane(candidate.PaneName);
                    if (pane == null || pane.PanesCount > 0) continue;
                    entry = candidate;
                    if (pane.Content != null) to.Push(new Entry(pane));
                }
                if (entry == null) return;
                moving = true;
            }
            try
            {
                window.Show(entry.Content, entry.Layout, entry.PaneName);
            }
            finally
            {
                moving = false;
            }
        }

        #endregion

        #region Public

        public BackStack(IPWindow window)
        {
            this.window = window;
        }

        /// <summary>
        /// Remembers what the pane shows, before it shows something else.  Nothing is remembered
        /// of an empty pane, nor while going back or forward.
        /// </summary>
        public void Push(Pane pane)
        {
            lock (locker)
            {
                if (moving || pane == null || pane.Content == null) return;
                backEntries.Push(new Entry(pane));
                forwardEntries.Clear();
            }
        }

        /// <summary>
        /// Shows again the item most recently replaced by a new item.
        /// </summary>
        public void Back()
        {
            Move(backEntries, forwardEntries);
        }

        /// <summary>
        /// Shows again the item most recently replaced by going back.
        /// </summary>
        public void Forward()
        {
            Move(forwardEntries, backEntries);
        }

        public bool CanGoBack
        {
            get { lock (locker) { return backEntries.Count > 0; } }
        }

        public bool CanGoForward
        {
            get { lock (locker) { return forwardEntries.Count > 0; } }
        }

        #endregion
    }
}
