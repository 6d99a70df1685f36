/*
 * Builds the Ixdevex package's metamodel in memory once per test class and checks the framework's
 * core on objects that live only in memory. BoundMetamodel starts a session without a database if
 * none is active, processes the embedded Ixdevex.per, numbers and binds its object classes, and
 * marks the tree provisional. xUnit builds it before the first CoreTests test runs. The tests then
 * make Layouts with their Placements and check keyed lookup, renumbering, a round trip through a
 * Message, reading variants, view node relationships, the parsing and printing of FlagSet and
 * ModuleType, and Utl's English plurals, ordinals and rounding.
 */
using System;
using System.Linq;
using Xunit;

namespace Ixdevex.Tests
{
    /// <summary>
    /// The Ixdevex package's metamodel read from its own definition and bound to the model classes,
    /// in memory as at start-up, so that new objects are numbered by their classes.
    /// </summary>
    public class BoundMetamodel
    {
        public BoundMetamodel()
        {
            // An active session is kept, so a session another test class in the process has
            // started is reused rather than replaced.
            if (Session.ActiveSession == null)
                new DbaSession().InitialiseSession(null, new LoggingUserInterface());
            Package ixdevex = new Package { Name = "Ixdevex", FriendlyName = "Ixdevex" };
            ixdevex.Model.Name = "Ixdevex";
            Assert.Null(new DefinitionProcessor(ixdevex, null).ProcessDefinitions(
                Utl.ReadEmbeddedTextResource(typeof(Persistent).Assembly, "Ixdevex.per")));
            // Only ObjectClass entries are counted, from 1 in the order the package lists them:
            // the third object class gets Order 3. Other persistent classes get no number.
            int order = 0;
            foreach (ObjectClass oc in ixdevex.PersistentClasses.OfType<ObjectClass>())
                oc.Order = ++order;
            // Binding happens after the numbering, so each class already has its Order when it is
            // bound.
            ixdevex.SetPackageMetaData(typeof(Persistent).Assembly);
            // the classes were made before their own class was bound: number them now, as a read
            // tree is numbered, so that messages can name them
            ixdevex.SetTreeProvisional(true);
        }
    }

    /// <summary>
    /// The framework's core without a database: references, collections, messages, the
    /// enum-like structs and the English rules of Utl.
    /// </summary>
    public class CoreTests : IClassFixture<BoundMetamodel>
    {
        /// <summary>
        /// Placements are added in caption order and the collection numbers them from 0, so ("a",
        /// "b", "c") gives orders 0, 1 and 2.
        /// </summary>
        static Layout NewLayout(string friendlyName, string name, params string[] captions)
        {
            Layout layout = new Layout { FriendlyName = friendlyName, Name = name, LayoutType = LayoutType.Form };
            foreach (string caption in captions)
                layout.Placements.Add(new Placement { Caption = caption });
            return layout;
        }

        static string Captions(Layout layout)
        {
            // Each placement is written as order:caption, as in "0:b 1:a 2:c", so one string
            // checks both the sequence and the renumbering.
            return string.Join(" ", layout.Placements.Select(p => p.Order + ":" + p.Caption));
        }

        [Fact]
        public void IndexedListFindsByEachKeyAndByANewKeyAfterReindex()
        {
            IndexedList<Layout> layouts = Layout.Collection();
            Layout grid = NewLayout("Server grid", "ServerGrid");
            Layout form = NewLayout("Server form", "ServerForm");
            layouts.Add(grid);
            layouts.Add(form);

            Assert.Same(form, layouts["Server form"]);
            Assert.Same(grid, layouts[Layout.NameKey, "ServerGrid"]);
            Assert.Null(layouts["ServerGrid"]);

            // Changing the Name leaves the index stale until Reindex runs. After it, the new name
            // is found and the old one is gone.
            form.Name = "ServerEdit";
            Assert.True(layouts.Reindex(form));
            Assert.Same(form, layouts[Layout.NameKey, "ServerEdit"]);
            Assert.Null(layouts[Layout.NameKey, "ServerForm"]);
            // Asking for key number 2 on this collection throws rather than returning null.
            Assert.Throws<ArgumentOutOfRangeException>(() => layouts[2, "ServerGrid"]);
        }

        [Fact]
        public void OrderedListMovesAndRenumbersItsElements()
        {
            Layout layout = NewLayout("Server form", "ServerForm", "a", "b", "c");
            IndexedList<Placement> placements = layout.Placements;

            // MoveDown swaps the element with the next one and renumbers both. At either end the
            // move is refused and returns false, leaving the order unchanged.
            Assert.True(placements.MoveDown(placements[0]));
            Assert.Equal("0:b 1:a 2:c", Captions(layout));
            Assert.False(placements.MoveDown(placements[2]));
            Assert.False(placements.MoveUp(placements[0]));

            // Insert, RemoveAt and Exclude each renumber from 0. Inserting "d" at 1 shifts a and c
            // to 2 and 3.
            placements.Insert(1, new Placement { Caption = "d" });
            Assert.Equal("0:b 1:d 2:a 3:c", Captions(layout));
            placements.RemoveAt(0);
            Assert.Equal("0:d 1:a 2:c", Captions(layout));
            placements.Exclude(placements[0], false);
            Assert.Equal("0:a 1:c", Captions(layout));
            Assert.True(placements.Remove(placements[1]));
            // A placement not in the list is rejected with ArgumentException even though its Order
            // of 1 is in range.
            Assert.Throws<ArgumentException>(() => placements.MoveUp(new Placement { Order = 1 }));
        }

        [Fact]
        public void LayoutWithItsPlacementsIsWrittenToAMessageAndReadBack()
        {
            Layout layout = NewLayout("Server form", "ServerForm", "Host name", "Service state");
            layout.DefaultWidth = 640;
            layout.UseForNew = true;
            layout.Placements[1].ReadOnly = true;

            Message message = TreeSerialiser.Serialise(layout, null);
            // read as in a process that does not hold the objects
            ProvisionalPool.RemoveIfPresent(layout);
            foreach (Placement placement in layout.Placements)
                ProvisionalPool.RemoveIfPresent(placement);
            // The message is switched to readable before it is read.
            message.Readable = true;
            Layout read = (Layout)TreeDeserialiser.Deserialise(message);

            Assert.NotSame(layout, read);
            // The layout type prints as "form", and DefaultForType comes back as its unset false.
            Assert.Equal("Server form/ServerForm/form/640/True/False",
                string.Join("/", read.FriendlyName, read.Name, read.LayoutType, read.DefaultWidth, read.UseForNew, read.DefaultForType));
            Assert.Equal("0:Host name 1:Service state", Captions(read));
            Assert.All(read.Placements, p => Assert.Same(read, p.ParentLayout));
            Assert.Equal(new[] { false, true }, read.Placements.Select(p => p.ReadOnly));
            Assert.True(read.IsProvisional);
        }

        [Fact]
        public void AVariantIsReadBackOnlyAsAValueType()
        {
            Message message = new Message(MessageType.ObjectValue);
            // The enum is read back as written. The list, which is not a value type, makes the
            // second read throw.
            message.AppendVariant(DayOfWeek.Friday);
            message.AppendVariant(new System.Collections.Generic.List<int> { 1 });
            message.Readable = true;

            Assert.Equal(DayOfWeek.Friday, message.ReadVariant());
            Assert.Throws<IxdevexNetException>(() => message.ReadVariant());
        }

        [Fact]
        public void TwoViewNodesUnderTheRootAreUnrelated()
        {
            ViewClass view = new ViewClass { RootViewNode = new ViewNode(NodeType.Root, Layout.ItsObjectClass) };
            ViewNode layouts = new ViewNode(NodeType.Parent, Layout.ItsObjectClass);
            ViewNode placements = new ViewNode(NodeType.Parent, Placement.ItsObjectClass);
            view.RootViewNode.NextViewNodes.Add(layouts);
            view.RootViewNode.NextViewNodes.Add(placements);

            // Sibling Parent nodes under the same root have no relationship.
            Assert.Equal(ViewNodeRelationship.None, layouts.RelationshipWith(placements));
        }

        [Fact]
        public void EnumLikeStructsParseAndPrintTheirText()
        {
            FlagSet flags = FlagSet.Parse("Ordered | associated, use cache");
            ModuleType module = ModuleType.Parse(" Desktop UI ");

            Assert.Equal(FlagSet.Associated | FlagSet.Ordered | FlagSet.UseCache, (int)flags);
            Assert.Equal("associated, ordered, use cache", flags.ToString());
            Assert.Equal(flags, FlagSet.Parse(flags.ToString()));
            Assert.Equal(ModuleType.DesktopUi, (int)module);
            Assert.Equal("desktop ui", module.ToString());
            Assert.Equal(0, (int)ModuleType.Parse("desktop"));
            Assert.Equal(FlagSet.Ordered, (int)FlagSet.Parse("ordered, bogus"));
        }

        [Fact]
        public void PluralsFollowTheIrregularTableThenTheEndingRules()
        {
            // The nouns cover the irregular forms (Child, Index) and the endings s, x, ch, th, y
            // after a vowel, y after a consonant, and f. The case of the first letter is kept.
            string[] nouns = { "object class", "Child", "data Index", "status", "box", "branch", "month", "key", "property", "shelf" };

            string plurals = string.Join(", ", nouns.Select(Utl.PluralOf));

            Assert.Equal("object classes, Children, data Indices, statuses, boxes, branches, months, keys, properties, shelves", plurals);
        }

        [Fact]
        public void OrdinalsAreWrittenAndReadInWords()
        {
            // Ordinals are written as words up to 99, and 100 gives null. Parsing an unknown word
            // or a cardinal such as "twenty" gives 0.
            int[] numbers = { 1, 2, 12, 19, 20, 21, 40, 99 };

            string[] words = numbers.Select(Utl.FormatTextOrdinal).ToArray();

            Assert.Equal(new[] { "first", "second", "twelfth", "nineteenth", "twentieth", "twenty-first", "fortieth", "ninety-ninth" }, words);
            Assert.Equal(numbers, words.Select(Utl.ParseTextOrdinal));
            Assert.Null(Utl.FormatTextOrdinal(100));
            Assert.Equal(0, Utl.ParseTextOrdinal("umpteenth"));
            Assert.Equal(0, Utl.ParseTextOrdinal("twenty"));
        }

        [Fact]
        public void NumbersRoundToTheNearestMultiple()
        {
            // Each value goes to its nearest multiple: 7 is 2 from 5 and 3 from 10, so it gives 5.
            // 6 lies midway between 4 and 8 and goes up to 8.
            Assert.Equal(new[] { 5, 10, 8 }, new[] { Utl.RoundToMultipleOf(7, 5), Utl.RoundToMultipleOf(8, 5), Utl.RoundToMultipleOf(6, 4) });
        }
    }
}
