// ReSharper disable CheckNamespace
namespace Ixdevex.Language
// ReSharper restore CheckNamespace
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// A syntax production of the language
    /// </summary>
    public class Production : IProduction, IEnumerable<Element>
    {
        private int ruleIndex;
        private Element lhs;
        private List<Element> rhs;
        private SyntaxParser parser;
        /// <summary>
        /// Counter used to name the sub-rules made by Repeat, Option and Choice. It is incremented
        /// before use, so a production's first sub-rule gets the suffix 1.
        /// </summary>
        private int subRuleIndex;
        /// <summary>
        /// Left null by the constructor until a caller assigns a generator.
        /// </summary>
        private CodeGenerator generateCode;

        internal Production(int ntIndex, int ruleIndex, SyntaxParser parser)
        {
            this.lhs = new Element(ntIndex, false);
            this.ruleIndex = ruleIndex;
            this.parser = parser;
            this.rhs = new List<Element>();
            this.subRuleIndex = 0;
        }

        public int Count
        {
            get { return this.rhs.Count; }
        }

        public string Name
        {
            get { return this.parser.NtName(this.lhs.NonTerminalIndex); }
        }

        public Element Lhs
        {
            get { return this.lhs; }
        }

        public Element this[int index]
        {
            get { return this.rhs[index]; }
        }

        public int RuleIndex
        {
            get { return this.ruleIndex; }
        }

        public SyntaxParser Parser
        {
            get { return this.parser; }
        }

        public CodeGenerator GenerateCode
        {
            get { return this.generateCode; }
            set { this.generateCode = value; }
        }

        /// <summary>
        /// Appends to the right-hand side in argument order. Element values go in unchanged, and
        /// nested object arrays (Element arrays included) are flattened recursively. Anything else
        /// is converted through the Element(object, parser) constructor. Example: Add("(", new
        /// object[] { a, b }, ")") appends "(", a, b, ")".
        /// </summary>
        public void Add(params object[] addedElements)
        {
            foreach (object element in addedElements)
            {
                if (element is Element)
                {
                    this.rhs.Add((Element)element);
                }
                else if (element is object[])
                {
                    this.Add((object[])element);
                }
                else
                {
                    this.rhs.Add(new Element(element, this.parser));
                }
            }
        }

        public Element Repeat(params object[] repeatedElements)
        {
            // Creates two productions under one new non-terminal named after this one, such as
            // SyntaxRepeat1. The first holds the repeated elements followed by the repeat
            // production itself, and the second holds only the empty element. So the returned
            // element matches zero or more repetitions.
            string subNonTerminal = string.Concat(this.Name, "Repeat", ++this.subRuleIndex);
            Production repeatProduction = this.parser.CreateProduction(subNonTerminal);
            repeatProduction.Add(repeatedElements, repeatProduction);
            repeatProduction = this.parser.CreateProduction(subNonTerminal);
            repeatProduction.Add(Element.Empty);
            return new Element(repeatProduction, this.parser);
        }

        public Element Option(params object[] optionalElements)
        {
            // Works like Repeat but without the self reference. The new non-terminal, such as
            // SyntaxOption2, derives either the given elements or the empty element.
            string subNonTerminal = string.Concat(this.Name, "Option", ++this.subRuleIndex);
            Production optionProduction = this.parser.CreateProduction(subNonTerminal);
            optionProduction.Add(optionalElements);
            optionProduction = this.parser.CreateProduction(subNonTerminal);
            optionProduction.Add(Element.Empty);
            return new Element(optionProduction, this.parser);
        }

        public Element Choice(params object[] choices)
        {
            // Each argument becomes one alternative production under a single new non-terminal. An
            // argument that is an array is flattened by Add into one multi-element alternative.
            // The returned element is built from the last production created.
            string subNonTerminal = string.Concat(this.Name, "Choice", ++this.subRuleIndex);
            Production choiceProduction = null;
            foreach (object choice in choices)
            {
                choiceProduction = this.parser.CreateProduction(subNonTerminal);
                choiceProduction.Add(choice);
            }

            return new Element(choiceProduction, this.parser);
        }

        public override string ToString()
        {
            // Produces text such as "Rule 3 (Expr): a, b, ", with a separator after every element.
            StringBuilder s = new StringBuilder(string.Format("Rule {0} ({1}): ", this.ruleIndex, this.Name));
            foreach (Element element in this.rhs)
            {
                s.Append(element.ToString());
                s.Append(", ");
            }

            return s.ToString();
        }

        public void AppendString(StringBuilder builder)
        {
            // Writes one grammar line in the form "Expr -> " followed by each element and a space,
            // ending with a line break.
            builder.Append(this.Name);
            builder.Append(" -> ");
            foreach (Element element in this.rhs)
            {
                element.AppendString(builder, null, this.parser);
                builder.Append(" ");
            }

            builder.AppendLine();
        }

        public IEnumerator<Element> GetEnumerator()
        {
            return this.rhs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.rhs.GetEnumerator();
        }

        public IEnumerable<Element> ElementsFrom(int index)
        {
            // Copies the right-hand side from index to the end into a new array. Example: for a,
            // b, c with index 1 the result is b, c, and an index equal to Count gives an empty
            // array.
            Element[] elements = new Element[this.rhs.Count - index];
            for (int i = index, j = 0; i < this.Count; i++, j++)
            {
                elements[j] = this.rhs[i];
            }

            return elements;
        }
    }
}
