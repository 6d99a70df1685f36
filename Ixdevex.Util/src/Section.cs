using System;

namespace Ixdevex.Util
{
    /// <summary>
    /// A span of a source text by the indexes of its first and last characters, both inclusive.
    /// A section whose end lies before its start holds no text; Empty is such a section.
    /// </summary>
    [Serializable]
    public struct Section
    {
        private int start;
        private int end;

        public Section(int start, int end)
        {
            this.start = start;
            this.end = end;
        }

        public static readonly Section Empty = new Section(0, -1);

        public int Start { get { return start; } }
        public int End { get { return end; } }
        public bool IsEmpty { get { return end < start; } }

        /// <summary>The text of this section within the given source.</summary>
        public string From(string source)
        {
            if (IsEmpty || start >= source.Length)
                return string.Empty;
            return source.Substring(start, Math.Min(end, source.Length - 1) - start + 1);
        }

        /// <summary>Widens this section to take in another; an empty section adds nothing.</summary>
        public void Encompass(Section other)
        {
            if (other.IsEmpty)
                return;
            if (IsEmpty)
            {
                this = other;
                return;
            }
            start = Math.Min(start, other.start);
            end = Math.Max(end, other.end);
        }

        /// <summary>The section from the start of this one to the end of another.</summary>
        public Section UpTo(Section other)
        {
            if (IsEmpty)
                return other;
            if (other.IsEmpty)
                return this;
            return new Section(start, Math.Max(end, other.end));
        }

        /// <summary>The whole line of the source in which this section starts, without its line break.</summary>
        public Section ContainingLineIn(string source)
        {
            if (IsEmpty || start >= source.Length)
                return Empty;
            int lineStart = start > 0 ? source.LastIndexOf('\n', start - 1) + 1 : 0;
            int lineEnd = source.IndexOf('\n', start);
            if (lineEnd < 0)
                lineEnd = source.Length;
            if (lineEnd > lineStart && source[lineEnd - 1] == '\r')
                lineEnd--;
            return new Section(lineStart, lineEnd - 1);
        }

        /// <summary>The one-based number of the line of the source in which this section starts.</summary>
        public int LineNumberIn(string source)
        {
            int line = 1;
            int limit = Math.Min(start, source.Length);
            for (int i = 0; i < limit; i++)
                if (source[i] == '\n')
                    line++;
            return line;
        }

        public override string ToString()
        {
            return IsEmpty ? "[]" : "[" + start + ".." + end + "]";
        }
    }
}
