using System;
using System.Collections.Generic;
using Ixdevex.Language;

namespace Ixdevex
{
    public partial class ViewClass
    {
        #region Internal

        /// <summary>
        /// Numbers the aliases of the link table in the view's joins.
        /// </summary>
        private int linkAliasCount;

        internal ViewClass(string name) : this()
        {
            SetNames(name);
        }

        /// <summary>
        /// A new alias for the link table, one for each join through it in the view.
        /// </summary>
        internal string LinkAlias()
        {
            return "link" + (++linkAliasCount);
        }

        /// <summary>
        /// The parameters of the generated selection method, the values passed to the view's
        /// query and their comments. The model keeps no filter parameters of a view class, so
        /// all are empty.
        /// </summary>
        internal string SelectMethodParameters(TargetLanguage lang)
        {
            return string.Empty;
        }

        internal string GetSelectedParameters(TargetLanguage lang)
        {
            return string.Empty;
        }

        internal string SelectParameterComments(TargetLanguage lang)
        {
            return string.Empty;
        }

        /// <summary>
        /// The words of a view member's name: those given, else those of its traverse.
        /// </summary>
        internal static string ViewMemberWords(ProductionToken memberToken)
        {
            string name = (string)memberToken.GeneratedValue(0);
            return name != null ? name : TraverseText(memberToken.ProdToken(2));
        }

        private static string TraverseText(ProductionToken traverseToken)
        {
            List<string> words = new List<string>();
            for (int i = 0; i < traverseToken.Count; i++)
                words.Add(traverseToken.SymbolValue(i));
            return string.Join(" ", words.ToArray());
        }

        /// <summary>
        /// A view member from its tokens ([0] its name or null, [1] its aggregate, [2] its
        /// traverse, [3] null, [4] its ordinal): its node, found or made from the traverse below
        /// the root view node, gives its class.
        /// </summary>
        internal void UpdateViewMember(ViewMember member, ProductionToken memberToken, ErrorToken errors)
        {
            ProductionToken traverseToken = memberToken.ProdToken(2);
            ViewNode node = null;
            try
            {
                node = RootViewNode.ParseTraverse(traverseToken, 0, errors);
            }
            catch (IxdevexGenerationException e)
            {
                errors.Add(traverseToken.Section, e.Message);
            }
            if (node == null)
                return;

            PersistentClass memberClass = node.NodeClass();
            AggregateFunction aggregate = (AggregateFunction)memberToken.GeneratedValue(1);
            int ordinal = (int)memberToken.GeneratedValue(4);
            string traverse = TraverseText(traverseToken);
            if (member.ActualQuantity != ItemQuantity.One)
                member.ActualQuantity = ItemQuantity.One;
            if (member.MemberClass != memberClass)
                member.MemberClass = memberClass;
            if (member.Traverse != traverse)
                member.Traverse = traverse;
            if (member.Aggregate != aggregate)
                member.Aggregate = aggregate;
            if (member.Ordinal != ordinal)
                member.Ordinal = ordinal;
        }

        #endregion

        #region Public

        /// <summary>
        /// Pass 1 of a view class's definition ([0] the view class, [1] the words naming its
        /// category and base class): a view class has no parent and no functions of its own, so
        /// its flags are those of its category.
        /// </summary>
        public override ErrorToken SetClassInfo(ProductionToken productionToken, List<Package> scopePackages)
        {
            ErrorToken error = SetCategoryAndBase(productionToken.GeneratedToken(1), scopePackages);
            if (error != null)
                return error;
            FlagSet flags = ClassCategory == null ? (FlagSet)0 : ClassCategory.FlagSet;
            if (ClassFlagSet != flags)
                ClassFlagSet = flags;
            return null;
        }

        /// <summary>
        /// Pass 2 of a view class's definition: [2] the class that the view is of (Bases; when
        /// none, its base class) becomes that of the root view node, then the view members from
        /// [3] on; the nodes that no member uses any more are removed.
        /// </summary>
        public override ErrorToken UpdateFromToken(ProductionToken productionToken, List<Package> scopePackages)
        {
            ObjectClass rootClass = BaseObjectClass;
            ProductionToken basesToken = productionToken[2] as ProductionToken;
            if (basesToken != null)
            {
                rootClass = Package.FindClassInScope((string)basesToken.GeneratedValue(0), scopePackages, false) as ObjectClass;
                if (rootClass == null)
                    return new ErrorToken(basesToken.Section, "The class of the view is not defined");
            }
            if (RootViewNode == null || RootViewNode.ObjectClass != rootClass)
                RootViewNode = new ViewNode(NodeType.Root, rootClass);
            RootViewNode.ClearIndicators();

            List<ProductionToken> memberTokens = new List<ProductionToken>();
            for (int i = 3; i < productionToken.Count; i++)
                memberTokens.Add(productionToken.ProdToken(i));
            ErrorToken errors = UpdateMembers(memberTokens, scopePackages);
            RootViewNode.PurgeUnusedNodes();
            return errors;
        }

        #endregion
    }
}
