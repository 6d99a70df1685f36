// ReSharper disable CheckNamespace
namespace Ixdevex.Language
// ReSharper restore CheckNamespace
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// One state of the parser's transition table, held as a list of configurations. Equality and
    /// hashing follow the order of that list, so every way of building a finished state sorts it
    /// once all configurations are in.
    /// </summary>
    internal class ParseState : IEnumerable<Configuration>, System.IEquatable<ParseState>
    {
        /// <summary>
        /// Supplies the productions used to expand the closure and the transition table that
        /// assigns state indexes. Two states built from different parsers never compare equal.
        /// </summary>
        private SyntaxParser parser;

        /// <summary>
        /// Sorted after construction and after Goto, so two states holding the same configurations
        /// compare equal item by item.
        /// </summary>
        private List<Configuration> configurations;

        private ParseState(SyntaxParser parser)
        {
            this.parser = parser;
            this.configurations = new List<Configuration>();
        }

        internal ParseState(SyntaxParser parser, Configuration configuration)
            : this(parser)
        {
            this.Add(configuration);
            // Adding runs the closure, which may append more configurations, so the sort waits
            // until all of them are present.
            this.configurations.Sort();
        }

        internal void Add(Configuration configuration)
        {
            // A configuration whose next element is the empty element is advanced past it at once,
            // so the state never waits on an empty element. Only one empty element is skipped per
            // add.
            if (!configuration.IsMatched && configuration.NextElement.IsEmpty)
            {
                configuration = configuration.Shift();
            }

            this.configurations.Add(configuration);
            this.Closure(configuration);
        }

        internal void AddIfAbsent(Configuration configuration)
        {
            // This is the same empty-element shift as in Add, written as its negation. A duplicate
            // is neither appended nor expanded again, so a left-recursive rule (A = A ...) ends.
            if (!(configuration.IsMatched || !configuration.NextElement.IsEmpty))
            {
                configuration = configuration.Shift();
            }

            if (!this.configurations.Contains(configuration))
            {
                this.configurations.Add(configuration);
                this.Closure(configuration);
            }
        }

        internal Configuration this[int i]
        {
            get { return this.configurations[i]; }
        }

        internal int Count
        {
            get { return this.configurations.Count; }
        }

        internal int StateIndex
        {
            // The index comes from the parser's transition table, so it only has meaning once the
            // table holds this state.
            get { return this.parser.TransitionTable.StateIndex(this); }
        }

        internal void Closure()
        {
            foreach (Configuration configuration in this.configurations)
            {
                this.Closure(configuration);
            }
        }

        /// <summary>
        /// Expands a configuration whose next element is a non-terminal. Every production with that
        /// non-terminal as its left-hand side is added at position zero through AddIfAbsent, which
        /// expands each new configuration in turn. Example: a configuration waiting on AnElement
        /// brings in every AnElement production with nothing matched yet.
        /// </summary>
        private void Closure(Configuration configuration)
        {
            if (configuration.IsMatched) return;
            Element nextElement = configuration.NextElement;
            if (nextElement.IsNonTerminal)
            {
                foreach (Production production in this.parser.Productions)
                {
                    if (production.Lhs == nextElement)
                    {
                        this.AddIfAbsent(new Configuration(production, 0));
                    }
                }
            }
        }

        /// <summary>
        /// Builds the state reached on the given element. Each configuration waiting on that
        /// element is shifted one position and added with its closure. The new state is not
        /// registered in the transition table here.
        /// </summary>
        internal ParseState Goto(Element element)
        {
            ParseState other = new ParseState(this.parser);
            foreach (Configuration configuration in this.configurations)
            {
                if (!configuration.IsMatched && configuration.NextElement == element)
                {
                    other.Add(configuration.Shift());
                }
            }

            other.configurations.Sort();
            return other;
        }

        /// <summary>
        /// Matched configurations contribute nothing. Each distinct element appears once, in order
        /// of first appearance.
        /// </summary>
        internal List<Element> UniqueNextElements()
        {
            List<Element> uniqueNextElements = new List<Element>();
            foreach (Configuration configuration in this.configurations)
            {
                if (!configuration.IsMatched)
                {
                    Element element = configuration.NextElement;
                    if (!uniqueNextElements.Contains(element)) uniqueNextElements.Add(element);
                }
            }

            return uniqueNextElements;
        }

        /// <summary>
        /// Builds the state graph depth first, starting from this state.
        /// </summary>
        internal void CreateFollowingStates()
        {
            foreach (Element element in this.UniqueNextElements())
            {
                ParseState toState = this.Goto(element);
                // The membership test runs before the transition is stored. So only a state the
                // table did not already hold is expanded recursively, and meeting a state that was
                // already there ends that branch.
                bool contains = this.parser.TransitionTable.Contains(toState);
                this.parser.TransitionTable[this, element] = toState;
                if (!contains)
                {
                    toState.CreateFollowingStates();
                }
            }
        }

        public IEnumerator<Configuration> GetEnumerator()
        {
            return this.configurations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.configurations.GetEnumerator();
        }

        /// <summary>
        /// Compares the parser and then the configurations position by position, so it depends on
        /// both lists being sorted.
        /// </summary>
        public static bool operator ==(ParseState a, ParseState b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            int count = a.Count;
            if (a.parser != b.parser || count != b.Count) return false;
            for (int i = 0; i < count; i++)
            {
                if (a[i] != b[i]) return false;
            }

            return true;
        }

        public static bool operator !=(ParseState a, ParseState b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is ParseState && (ParseState)other == this;
        }

        public override int GetHashCode()
        {
            // Folds in each configuration hash in list order, shifting the running value left
            // three bits each time; bits pushed past the top are dropped. Example: parser hash p
            // with configurations c1, c2 gives ((p << 3) ^ c1) << 3 ^ c2.
            var h = this.parser.GetHashCode();
            foreach (Configuration item in this.configurations)
            {
                h = (h << 3) ^ item.GetHashCode();
            }

            return h;
        }

        public bool Equals(ParseState other)
        {
            return this == other;
        }

        public override string ToString()
        {
            // Produces text such as "s4 [c1, c2]": the letter s, the state index, then the
            // configurations in brackets. An empty state falls back to the type name.
            if (this.Count == 0) return base.ToString();
            StringBuilder builder = new StringBuilder();
            builder.Append('s');
            builder.Append(this.StateIndex);
            builder.Append(" [");
            builder.Append(this.configurations[0].ToString());
            for (int i = 1; i < this.Count; i++)
            {
                builder.Append(", ");
                builder.Append(this.configurations[i].ToString());
            }

            builder.Append(']');
            return builder.ToString();
        }

        internal void AppendString(StringBuilder builder)
        {
            // Writes the state index on its own line, then each configuration rendered with the
            // parser's names.
            builder.AppendLine(this.StateIndex.ToString());
            foreach (Configuration configuration in this.configurations)
            {
                configuration.AppendString(builder, this.parser);
            }
        }
    }
}
