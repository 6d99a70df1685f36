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
        /// Updates the child panes from the panes of a workspace in a definition file.
        /// </summary>
        public ErrorToken UpdatePanesFrom(ProductionToken panesToken, List<Package> scopePackages)
        {
            // TEMPORARY: the definition language of workspaces is open (issue 5).
            throw new NotImplementedException();
        }

        #endregion
    }
}
