using System;
using System.Collections.Generic;
using Ixdevex.Language;

namespace Ixdevex
{
    public partial class Pane
    {
        #region Internal

        // Run-time only, not persisted: what the pane shows, and the objects and collections that
        // its controls show.
        private IClassified content = null;
        private readonly List<IClassified> visibles = new List<IClassified>();

        /// <summary>
        /// A copy of this pane and its child panes that is not persisted.  The content is copied
        /// too; the visibles are not (the controls register them again).
        /// </summary>
        internal Pane DeepClone()
        {
            Pane clone = new Pane(false, false);
            clone.name = name;
            clone.paneType = paneType;
            clone.paneSize = paneSize;
            clone.sizeIsPercent = sizeIsPercent;
            clone.fixedSize = fixedSize;
            clone.horizontal = horizontal;
            clone.splittable = splittable;
            clone.closable = closable;
            clone.declared = declared;
            clone.showsType = showsType;
            clone.layoutType = layoutType;
            clone.layout = layout;
            clone.content = content;
            foreach (Pane child in Panes)
                clone.Panes.Add(child.DeepClone());
            return clone;
        }

        // The child pane of the given split position, or null.
        private Pane ChildAt(int first, int second)
        {
            foreach (Pane child in Panes)
                if (child.PaneType == first || child.PaneType == second)
                    return child;
            return null;
        }

        #endregion

        #region Public

        public Pane(IClassified content, Layout layout) : this()
        {
            this.content = content;
            this.layout = layout;
        }

        /// <summary>
        /// The object or collection the pane shows.
        /// </summary>
        public IClassified Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// The objects and collections that the pane's controls show.
        /// </summary>
        public List<IClassified> Visibles
        {
            get { return visibles; }
        }

        public Pane TopOrLeftChild
        {
            get { return ChildAt(PaneType.Left, PaneType.Above); }
        }

        public Pane CentreChild
        {
            get { return ChildAt(PaneType.Centre, PaneType.Centre); }
        }

        public Pane BottomOrRightChild
        {
            get { return ChildAt(PaneType.Right, PaneType.Below); }
        }

        /// <summary>
        /// True for a pane that shows nothing and has no child panes.
        /// </summary>
        public bool PaneIsEmpty
        {
            get { return PanesCount == 0 && content == null; }
        }

        /// <summary>
        /// True for a pane whose child panes are tabs.
        /// </summary>
        public bool ContainsTabs
        {
            get
            {
                foreach (Pane child in Panes)
                    if (child.PaneType == PaneType.Tab)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// The size of the pane in pixels within the given full distance of its split: 0 when the
        /// pane has no size of its own and shares the space left.
        /// </summary>
        public int SizeIn(int fullDistance)
        {
            if (paneSize <= 0) return 0;
            return sizeIsPercent ? fullDistance * paneSize / 100 : paneSize;
        }

        /// <summary>
        /// How well the pane suits showing an item in a layout, from 5 (best) to 0; -1 when it
        /// cannot show it: a pane with child panes, or a declared pane meant for other classes or
        /// layout types.
        /// 5: the pane shows that layout already; 4: it is meant for that class and layout type;
        /// 3: for that class or that layout type; 2: for anything and empty; 1: for anything;
        /// 0: a pane made at run time that is meant for something else.
        /// </summary>
        public int Compatibility(IClassified toShow, Layout layout)
        {
            if (PanesCount > 0) return -1;

            bool classFits = ShowsType == null;
            for (ObjectClass oc = toShow == null ? null : toShow.Class; oc != null && !classFits; oc = oc.BaseObjectClass)
                classFits = oc == ShowsType;
            bool layoutTypeFits = layoutType == LayoutType.Empty
                || (layout != null && (layoutType & layout.LayoutType) != 0);
            if (!classFits || !layoutTypeFits) return declared ? -1 : 0;

            if (layout != null && ReferenceEquals(Layout, layout)) return 5;
            if (ShowsType != null && layoutType != LayoutType.Empty) return 4;
            if (ShowsType != null || layoutType != LayoutType.Empty) return 3;
            return content == null ? 2 : 1;
        }

        /// <summary>
        /// Updates the child panes from the panes of a workspace in a definition file: each Pane
        /// token holds its name and, as given, its size (negative: a percentage), qualifiers
        /// (fixed, splittable, closable, horizontal), position, content (the class it shows and the
        /// layout types it shows it in) and child panes.  A child pane keeps its object while its
        /// name stays; the panes no longer defined are removed.
        /// </summary>
        public ErrorToken UpdatePanesFrom(ProductionToken panesToken, List<Package> scopePackages)
        {
            ErrorToken errors = new ErrorToken();
            List<Pane> defined = new List<Pane>();
            foreach (ProductionToken paneToken in panesToken)
            {
                string paneName = (string)paneToken.GeneratedValue(0);
                Pane pane = Panes[paneName];
                bool added = pane == null;
                if (added)
                {
                    pane = new Pane();
                    pane.Name = paneName;
                }
                defined.Add(pane);

                int size = 0;
                bool isFixed = false, splittable = false, closable = false, horizontal = false;
                PaneType paneType = PaneType._undefined_;
                ObjectClass showsType = null;
                LayoutType layoutType = LayoutType.Empty;
                ProductionToken childPanes = null;
                for (int i = 1; i < paneToken.Count; i++)
                {
                    GeneratedToken generated = paneToken[i] as GeneratedToken;
                    ProductionToken production = paneToken[i] as ProductionToken;
                    if (generated != null && generated.ProductionName == "PaneSize")
                        size = (int)generated.Generated;
                    else if (generated != null && generated.ProductionName == "PanePosition")
                        paneType = (PaneType)generated.Generated;
                    else if (generated != null && generated.ProductionName == "PaneQualifiers")
                        foreach (string qualifier in (List<string>)generated.Generated)
                        {
                            if (qualifier == "fixed")
                                isFixed = true;
                            else if (qualifier == "splittable")
                                splittable = true;
                            else if (qualifier == "closable")
                                closable = true;
                            else if (qualifier == "horizontal")
                                horizontal = true;
                            else
                                errors.Add(generated.Section, "A pane qualifier is 'fixed', 'splittable', 'closable' or 'horizontal'");
                        }
                    else if (production != null && production.Production.Name == "PaneContent")
                        foreach (GeneratedToken content in production)
                        {
                            if (content.ProductionName == "PaneLayoutTypes")
                                layoutType = (LayoutType)content.Generated;
                            else
                            {
                                showsType = Package.FindClassInScope((string)content.Generated, scopePackages, false) as ObjectClass;
                                if (showsType == null)
                                    errors.Add(content.Section, "The class shown in the pane is not defined");
                            }
                        }
                    else if (production != null && production.Production.Name == "Panes")
                        childPanes = production;
                }

                if (pane.PaneSize != Math.Abs(size))
                    pane.PaneSize = Math.Abs(size);
                if (pane.SizeIsPercent != size < 0)
                    pane.SizeIsPercent = size < 0;
                if (pane.FixedSize != isFixed)
                    pane.FixedSize = isFixed;
                if (pane.Splittable != splittable)
                    pane.Splittable = splittable;
                if (pane.Closable != closable)
                    pane.Closable = closable;
                if (pane.Horizontal != horizontal)
                    pane.Horizontal = horizontal;
                if (pane.PaneType != paneType)
                    pane.PaneType = paneType;
                if (pane.ShowsType != showsType)
                    pane.ShowsType = showsType;
                if (pane.LayoutType != layoutType)
                    pane.LayoutType = layoutType;
                if (!pane.Declared)
                    pane.Declared = true;
                if (added)
                    Panes.Add(pane);

                if (childPanes != null)
                {
                    ErrorToken childErrors = pane.UpdatePanesFrom(childPanes, scopePackages);
                    if (childErrors != null)
                        errors.AddFrom(childErrors);
                }
                else
                    for (int i = pane.PanesCount - 1; i >= 0; i--)
                        pane.Panes.RemoveAt(i);
            }
            for (int i = PanesCount - 1; i >= 0; i--)
                if (!defined.Contains(Panes[i]))
                    Panes.RemoveAt(i);
            return errors.Count > 0 ? errors : null;
        }

        #endregion
    }
}
