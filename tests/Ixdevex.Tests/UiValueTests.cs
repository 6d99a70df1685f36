/*
 * Unit tests for the UI value wrappers: colours stored as a long, fonts stored as
 * semicolon-separated text, keyboard shortcuts parsed from words by a one-rule grammar, and a
 * fitted panel's docking after a resize. Each test builds a value, converts it to its stored form
 * or generated expression, and checks that the value converts back unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.Language;
using Ixdevex.UI;
using Xunit;

namespace Ixdevex.Tests
{
    public class PColorTests
    {
        [Fact]
        public void ArgbColourRoundTripsThroughLong()
        {
            PColor colour = Color.FromArgb(128, 10, 20, 30);

            long stored = colour.ToLong();
            Color restored = new PColor(stored);

            // The long packs alpha 128 (0x80), red 10 (0x0A), green 20 (0x14) and blue 30 (0x1E)
            // into one value, with alpha in the top byte.
            Assert.Equal(0x800A141EL, stored);
            Assert.Equal(Color.FromArgb(128, 10, 20, 30).ToArgb(), restored.ToArgb());
            // Alpha survives the long round trip, but the expected expression carries only red,
            // green and blue.
            Assert.Equal("System.Drawing.Color.FromArgb(10, 20, 30)", colour.ColorExpression);
            // PColor.Empty must still read as empty after a round trip through its long form.
            Assert.True(new PColor(PColor.Empty.ToLong()).IsEmpty);
        }
    }

    public class PFontTests
    {
        [Fact]
        public void FontDataRoundTripsThroughString()
        {
            string family = FontFamily.GenericSansSerif.Name;
            // The data format is family;size;unit;style. The size goes through the same string
            // concatenation as the expected values, so the test does not depend on the culture's
            // decimal separator.
            string data = family + ";" + 10.5f + ";Point;Bold";

            var font = new PFont(data);
            Font systemFont = font;

            Assert.Equal(data, font.ToString());
            Assert.True(systemFont.Bold);
            Assert.Equal(10.5f, font.FontSize);
            // Building from an existing font with a new style replaces only the style field of the
            // data string.
            Assert.Equal(family + ";" + 10.5f + ";Point;BoldItalic", new PFont(font, PFontStyle.BoldItalic).ToString());
        }

        [Fact]
        public void ACombinedStyleIsAnExpressionOfItsStyles()
        {
            PFont font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold | FontStyle.Italic);

            // Only the second flag in the expected expression is qualified; the first appears
            // bare.
            Assert.Equal("Bold | System.Drawing.FontStyle.Italic", font.FontStyleExpression);
        }
    }

    /// <summary>Turns a shortcut written as words, such as "control shift F5", into PKeys.</summary>
    public class ShortcutGenerator : IGeneratorClass
    {
        public int CurrentPass { get; set; }
        public int NumberOfPasses { get { return 1; } }
        /// <summary>
        /// Passes the matched production to PKeys.CreateKeysToken, which returns a GeneratedToken
        /// holding PKeys or an ErrorToken, as the tests below check.
        /// </summary>
        public Token Shortcut(ProductionToken productionToken) { return PKeys.CreateKeysToken(productionToken); }
    }

    public class PKeysTests
    {
        static Token ParseShortcut(string text)
        {
            SyntaxParser parser;
            ErrorToken errors;
            // The grammar accepts one or more symbols, so a shortcut can be any number of words.
            Assert.True(SyntaxParser.GenerateParser("Definition = Shortcut ;\nShortcut = <symbol> { <symbol> } ;",
                new ShortcutGenerator(), out parser, out errors));
            // With \w+ as the symbol pattern, mixed words such as F5 match as one symbol.
            parser.SymbolPattern = @"\w+";
            return parser.GenerateCode(Assert.IsType<ProductionToken>(parser.Parse(text, "")));
        }

        [Fact]
        public void ShortcutWordsBecomeKeys()
        {
            var keys = (PKeys)Assert.IsType<GeneratedToken>(ParseShortcut("control shift F5")).Generated;

            Assert.Equal(Keys.Control | Keys.Shift | Keys.F5, keys.KeysValue);
            Assert.Equal("System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F5",
                keys.ShortcutKeyExpression(" | "));
        }

        [Fact]
        public void UnknownShortcutWordIsAnError()
        {
            var error = Assert.IsType<ErrorToken>(ParseShortcut("alt Bogus"));

            Assert.Equal("Shortcut key not recognised", error.Value);
            // The error section starts at offset 4, where "Bogus" begins in "alt Bogus".
            Assert.Equal(4, error.Section.Start);
        }
    }

    public class PLayoutEngineTests
    {
        [Fact]
        public void AControlDockedAtTheBottomKeepsToTheBottomBelowOneDockedAtTheTop()
        {
            using (Ixdevex.UI.Desktop.PFittedPanel panel = new Ixdevex.UI.Desktop.PFittedPanel { Size = new Size(100, 100) })
            {
                Panel top = new Panel { Bounds = new Rectangle(0, 0, 100, 20), Dock = DockStyle.Top };
                Panel bottom = new Panel { Bounds = new Rectangle(0, 80, 100, 20), Dock = DockStyle.Bottom };
                // Layout is suspended while both panels are added, so docking is applied once on
                // ResumeLayout.
                panel.SuspendLayout();
                panel.Controls.Add(top);
                panel.Controls.Add(bottom);
                panel.ResumeLayout();

                // Doubling the height from 100 to 200 should move the bottom-docked panel down
                // with the client area's bottom edge.
                panel.Height = 200;

                Assert.Equal(panel.ClientRectangle.Bottom, bottom.Bottom);
            }
        }
    }
}
