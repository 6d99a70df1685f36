/*
 * Processes the definition language and the Ixdevex package's own definition into new packages, in
 * a session without a database. Each test makes a fresh package named Ixdevex and runs
 * DefinitionProcessor on the embedded Ixdevex.per, on that text with one line added, or on a short
 * text of its own. The processor's ErrorToken results are then checked, or the built package is
 * inspected. The inspection covers qualified names, from clauses and panes, grammar generation,
 * and the binding of every object class to its model type, slot by slot.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ixdevex.Language;
using Xunit;

namespace Ixdevex.Tests
{
    /// <summary>
    /// The definition language (Ixdevex.ebnf) and the Ixdevex package's own definition
    /// (Ixdevex.per), processed as at start-up: in memory, into a package named Ixdevex, in a
    /// session without a database.
    /// </summary>
    public class DefinitionTests
    {
        /// <summary>
        /// This assembly holds the embedded Ixdevex.per and Ixdevex.ebnf and the types the classes
        /// are bound to.
        /// </summary>
        static readonly Assembly ModelAssembly = typeof(Persistent).Assembly;

        static Package NewIxdevexPackage()
        {
            // An existing active session is reused, so the tests in this class share one session.
            if (Session.ActiveSession == null)
                new DbaSession().InitialiseSession(null, new LoggingUserInterface());
            Package package = new Package();
            package.Name = "Ixdevex";
            package.FriendlyName = "ixdevex";
            package.Model.Name = "Ixdevex";
            return package;
        }

        static Package ProcessIxdevexDefinition()
        {
            Package package = NewIxdevexPackage();
            string definitions = Utl.ReadEmbeddedTextResource(ModelAssembly, "Ixdevex.per");
            ErrorToken errors = new DefinitionProcessor(package, null).ProcessDefinitions(definitions);
            // The message is built only when there are errors, because the assertion's argument is
            // evaluated before the check. Each error is prefixed "line N: " when its section is
            // not empty.
            Assert.True(errors == null, errors == null ? null : string.Join("\n", errors.Select(e =>
                (e.Section.IsEmpty ? "" : "line " + e.Section.LineNumberIn(definitions) + ": ") + e.Value)));
            return package;
        }

        [Fact]
        public void AViewThatTraversesPastADataMemberIsADefinitionError()
        {
            string definitions = Utl.ReadEmbeddedTextResource(ModelAssembly, "Ixdevex.per")
                + "\nview class names is a plain persistent of package with the n is name persistent classes .\n";

            ErrorToken errors = new DefinitionProcessor(NewIxdevexPackage(), null).ProcessDefinitions(definitions);

            Assert.Contains("Invalid section following a data member", errors.Select(e => e.Value));
        }

        [Fact]
        public void ARealBoundIsReadWithAPointUnderACommaCulture()
        {
            string definitions = Utl.ReadEmbeddedTextResource(ModelAssembly, "Ixdevex.per")
                + "\nratio is a double float between 0.5 and 1.5.\n";
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the comma is the decimal separator, yet 0.5 and 1.5 must still be read
            // with a point. The finally block restores the thread's culture for later tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Package package = NewIxdevexPackage();
                Assert.Null(new DefinitionProcessor(package, null).ProcessDefinitions(definitions));

                // The class defined as "ratio" is found under "Ratio".
                DataClass ratio = (DataClass)package.PersistentClasses["Ratio"];
                Assert.Equal(0.5, ratio.LowFloating);
                Assert.Equal(1.5, ratio.HighFloating);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void GrammarGeneratesWithoutConflicts()
        {
            string grammar = Utl.ReadEmbeddedTextResource(ModelAssembly, "Ixdevex.ebnf");
            SyntaxParser parser;
            ErrorToken errors;

            // Success here means GenerateParser returns true and reports no errors.
            bool generated = SyntaxParser.GenerateParser(grammar, new IxdevexGenerator(NewIxdevexPackage(), null), false, out parser, out errors);

            Assert.True(generated);
            Assert.Null(errors);
        }

        [Fact]
        public void IxdevexDefinitionGeneratesTheMetamodel()
        {
            Package package = ProcessIxdevexDefinition();

            ObjectClass persistent = (ObjectClass)package.PersistentClasses["Persistent"];
            // These lookups check that the definition yields nested operation groups with dotted
            // full names, a from clause with its source member on Domain, and a pane tree under
            // the workspace.
            OperationGroup addPane = ((OperationGroup)persistent.Members["View"]).OperationGroups["AddPane"];
            Assert.Equal("Ixdevex.Persistent.View.AddPane.ToLeft", addPane.Operations["ToLeft"].FullyQualifiedName);
            Property holdingDatabase = (Property)((ObjectClass)package.PersistentClasses["Package"]).Members["HoldingDatabase"];
            Assert.Equal("The.Domain.Databases", holdingDatabase.FromClauseAccessString);
            Assert.Same(((ObjectClass)package.PersistentClasses["Domain"]).Members["Databases"], holdingDatabase.FromClauseSourceMember);
            Pane navigation = package.FindWorkspace("ixdevex").RootPane.Panes["main"].Panes["navigation"];
            Assert.Equal(PaneType.Left, (int)navigation.PaneType);
            Assert.Equal(LayoutType.Tree, (int)navigation.LayoutType);
        }

        // A value of the type that no member has by default, or null where none is made here.
        static object DistinctValue(Type type, int slot)
        {
            if (type == typeof(string)) return "value " + slot;
            if (type == typeof(int)) return 1000 + slot;
            if (type == typeof(long)) return 1000L + slot;
            if (type == typeof(double)) return slot + 0.5;
            if (type == typeof(decimal)) return slot + 0.25m;
            if (type == typeof(DateTime)) return new DateTime(2000, 1, 1).AddDays(slot);
            if (type == typeof(byte[])) return new byte[] { (byte)slot };
            if (typeof(IMultiValue).IsAssignableFrom(type)) return Activator.CreateInstance(type, 1);
            if (typeof(Persistent).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            return null;
        }

        [Fact]
        public void BoundClassesAnswerTheirMembersInTheirSlots()
        {
            Package package = ProcessIxdevexDefinition();
            package.SetPackageMetaData(ModelAssembly);

            int checkedMembers = 0;
            foreach (ObjectClass oc in package.PersistentClasses.OfType<ObjectClass>())
            {
                Assert.True(oc.TargetType != null, oc.Name + " is bound to no type");
                // The true argument allows a constructor that is not public.
                Persistent instance = (Persistent)Activator.CreateInstance(oc.TargetType, true);
                Assert.True((int)instance.ClassFlags == (int)oc.ClassFlagSet, oc.Name + ": class flags");
                foreach (Property property in oc.Members.OfType<Property>())
                {
                    string what = oc.Name + "." + property.Name + " in slot " + property.Slot;
                    PropertyInfo clr = oc.TargetType.GetProperty(property.Name);
                    Assert.True(clr != null, what + ": no such property");
                    if (property.IsCalculated)
                        continue;
                    if (property.ActualQuantity.IsCollection)
                    {
                        // a collection knows its slot and has the member's collection flags, but for
                        // the link table of a collection that isn't associated, which the definition
                        // language has no word for
                        IIxdevexList list = instance.GetMemberValue(property.Slot) as IIxdevexList;
                        Assert.True(list != null && list.Slot == property.Slot, what);
                        // For a collection that is not associated, the link table bit is masked
                        // off on both sides. For an associated one the mask is 0, and all
                        // collection flags must match.
                        int linkTable = property.IsAssociated ? 0 : FlagSet.UseLinkTable;
                        Assert.True(((int)list.Flags & ~linkTable) == (property.FlagSet & FlagSet.CollectionFlags & ~linkTable), what + ": flags");
                    }
                    else
                    {
                        // a member without a setter is read only; a value set in the member's
                        // slot is the property's value
                        Assert.True(clr.CanWrite != property.IsReadOnly, what + ": read only");
                        if (!clr.CanWrite)
                            continue;
                        // For a bool the current value is negated, which is sure to differ from
                        // the default.
                        object value = clr.PropertyType == typeof(bool) ? !(bool)clr.GetValue(instance, null)
                            : DistinctValue(clr.PropertyType, property.Slot);
                        if (value == null)
                            continue;
                        // Writing through the slot and reading through the CLR property shows that
                        // the property reads from that very slot.
                        instance.SetFieldValue(property.Slot, value);
                        object read = clr.GetValue(instance, null);
                        // Byte arrays are compared by content, because Equals on arrays compares
                        // references.
                        Assert.True(value is byte[] ? ((byte[])value).SequenceEqual((byte[])read) : value.Equals(read), what);
                    }
                    checkedMembers++;
                }
            }
            // The count guards against the loop passing because most members were skipped.
            Assert.True(checkedMembers > 250);
        }

        [Fact]
        public void SemanticErrorComesBackWithItsLine()
        {
            const string definitions =
                "category plain is empty.\n" +
                "a persistent is a plain.\n" +
                "an order is a plain purchase with\n" +
                "   a number as integer.\n";

            ErrorToken errors = new DefinitionProcessor(NewIxdevexPackage(), null).ProcessDefinitions(definitions);

            ErrorToken error = Assert.Single(errors);
            Assert.Equal("The base class is not defined", error.Value);
            Assert.Equal(3, error.Section.LineNumberIn(definitions));
        }
    }
}
