using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ixdevex.Language;

namespace Ixdevex.UI
{
    /// <summary>
    /// Represets Keys with platform indepency.
    /// </summary>
    public struct PKeys
    {
        /// <summary>
        /// Create with system keys.
        /// </summary>
        private PKeys(Keys systemKeys)
        {
            this.systemKeys = systemKeys;
        }
        /// <summary>
        /// Create with integer value of keys.
        /// </summary>
        public PKeys(int keysValue)
        {
            systemKeys = (Keys)keysValue;
        }
        /// <summary>
        /// Create PKeys from production.
        /// </summary>
        public static Token CreateKeysToken(ProductionToken productionToken)
        {
            var keys = Keys.None;
            foreach (var token in productionToken)
            {
                var symbol = (SymbolToken)token;
                var value = symbol.Value;
                switch (value)
                {
                    case "control":
                        keys |= Keys.Control;
                        break;
                    case "shift":
                        keys |= Keys.Shift;
                        break;
                    case "alt":
                        keys |= Keys.Alt;
                        break;
                    default:
                        try
                        {
                            keys |= (Keys)Enum.Parse(typeof(Keys), value, true);
                        }
                        catch (ArgumentException)
                        {
                            return new ErrorToken(symbol.Section, "Shortcut key not recognised");
                        }
                        break;
                }
            }
            return new GeneratedToken(productionToken, new PKeys(keys));
        }
        /// <summary>
        /// Enumerate an expression for dsplaying this shortcut key in text.
        /// </summary>
        public string ShortcutKeyExpression(string orOperator)
        {
            if (systemKeys == Keys.None)
                return "System.Windows.Forms.Keys.None";
            var result = new StringBuilder();
            if ((systemKeys & Keys.Alt) > 0)
                result.Append("System.Windows.Forms.Keys.Alt");
            if ((systemKeys & Keys.Control) > 0)
            {
                if (result.Length > 0)
                    result.Append(orOperator);
                result.Append("System.Windows.Forms.Keys.Control");
            }
            if ((systemKeys & Keys.Shift) > 0)
            {
                if (result.Length > 0)
                    result.Append(orOperator);
                result.Append("System.Windows.Forms.Keys.Shift");
            }
            if (result.Length > 0)
                result.Append(orOperator);
            result.Append("System.Windows.Forms.Keys." + Enum.GetName(typeof(Keys), systemKeys & Keys.KeyCode));
            return result.ToString();
        }
        /// <summary>
        /// The integer value of shortcut keys.
        /// </summary>
        public int IntValue { get { return (int)systemKeys; } }
        /// <summary>
        /// The Keys this PKeys is equal to.
        /// </summary>
        public Keys KeysValue { get { return systemKeys; } }
        /// <summary>
        /// Returns true if the shift key is pressed.
        /// </summary>
        public static bool IsShiftPressed
        {
            get { return (Control.ModifierKeys & Keys.Shift) == Keys.Shift; }
        }
        private Keys systemKeys;
    }
}
