using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
	/// <summary>
	/// A tree bound to an object through its containing IPContainer: the root node shows the
	/// object, each object node has a child for each of its owned object members (collections
	/// and single objects), and each collection node a child for each object in it. Children are
	/// filled when a node is first expanded. Classes to leave out are given by IgnoreClasses or by
	/// name in ClassesToIgnore. A click on a node's text raises NodeTextClick.
	/// </summary>
	public class PTreeView : TreeView, IPControl, IStyled
	{
		private string dataPropertyName;
		private ShouldResize shouldResize = ShouldResize.Both;
		private bool readOnly;
		private bool expandManyCollections;
		private List<ObjectClass> ignoreClasses;
		private string classesToIgnore;
		private List<string> ignoredNames = new List<string>();
		private LayoutStyle layoutStyle;
		private bool useAppliedStyles = true;

		/// <summary>
		/// Raised when the user clicks on the text of a node (not on its expansion glyph).
		/// </summary>
		[Category("Action"), Description("Occurs when the text of a node is clicked.")]
		public event TreeNodeMouseClickEventHandler NodeTextClick;

		public PTreeView()
		{
			HideSelection = false;
		}

		[Category("Layout"), Description("Indicates how this control should resize when its parent container size changes."), DefaultValue(ShouldResize.Both)]
		public ShouldResize ShouldResize
		{
			get { return shouldResize; }
			set { shouldResize = value; }
		}

		[Category("Data"), Description("The name of the public property bound to this control.  This should be a property of the object set into the containing IPContainer's DataSource; null binds the DataSource itself.")]
		public string DataPropertyName
		{
			get { return dataPropertyName; }
			set { dataPropertyName = value; }
		}

		[Category("Behavior"), Description("Whether the user is prevented from changing the tree."), DefaultValue(false)]
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		/// <summary>
		/// Whether the nodes of 'many' collections (those reached through a lookup) show the
		/// objects currently in them.
		/// </summary>
		[Category("Behavior"), Description("Whether the nodes of collections reached through a lookup show the objects currently in them."), DefaultValue(false)]
		public bool ExpandManyCollections
		{
			get { return expandManyCollections; }
			set { expandManyCollections = value; }
		}

		/// <summary>
		/// Classes whose members are left out of the tree.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<ObjectClass> IgnoreClasses
		{
			get { return ignoreClasses; }
			set { ignoreClasses = value; }
		}

		/// <summary>
		/// Comma separated names of classes whose members are left out of the tree, e.g. "EntryPoint, Module".
		/// </summary>
		[Category("Behavior"), Description("Comma separated names of the classes left out of the tree."), DefaultValue(null)]
		public string ClassesToIgnore
		{
			get { return classesToIgnore; }
			set
			{
				classesToIgnore = value;
				ignoredNames.Clear();
				if (!String.IsNullOrEmpty(value))
					foreach (string name in value.Split(','))
						if (name.Trim().Length > 0) ignoredNames.Add(name.Trim());
			}
		}

		internal bool IsIgnored(ObjectClass objectClass)
		{
			return objectClass != null &&
				((ignoreClasses != null && ignoreClasses.Contains(objectClass)) || ignoredNames.Contains(objectClass.Name));
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AttachedControlWidth
		{
			get { return 0; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LayoutStyle LayoutStyle
		{
			get { return layoutStyle == null ? PWindow.FindEffectiveStyle(this) : layoutStyle; }
			set { layoutStyle = value; ApplyLayoutStyle(); }
		}

		[Category("Layout"), Description("Indicates whether layout styles should be applied to this control at run time."), DefaultValue(true)]
		public bool UseAppliedStyles
		{
			get { return useAppliedStyles; }
			set { useAppliedStyles = value; }
		}

		public void ApplyLayoutStyle()
		{
			if (!useAppliedStyles) return;
			LayoutStyle style = LayoutStyle;
			if (style == null) return;
			TextStyle dataStyle = style.DataTextStyle;
			Font = (Font)dataStyle.Font;
			ForeColor = (Color)dataStyle.ForegroundColour;
			BackColor = (Color)dataStyle.BackgroundColour;
		}

		/// <summary>
		/// Rebuilds the tree from the container's DataSource (or its DataPropertyName property)
		/// and shows the first level.
		/// </summary>
		public void SetBindings(IPContainer pContainer)
		{
			if (pContainer == null) return;
			IClassified root = pContainer.DataSource;
			if (root != null && !String.IsNullOrEmpty(dataPropertyName))
				root = root.GetType().GetProperty(dataPropertyName).GetValue(root, null) as IClassified;

			BeginUpdate();
			Nodes.Clear();
			if (root != null)
			{
				PTreeNode rootNode = new PTreeNode(root, root.NominativeText, true);
				Nodes.Add(rootNode);
				rootNode.CheckChildNodes();
				rootNode.Expand();
			}
			EndUpdate();
		}

		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			PTreeNode node = e.Node as PTreeNode;
			if (node != null && !node.ChildNodesChecked) node.CheckChildNodes();
			base.OnBeforeExpand(e);
		}

		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseClick(e);
			if (NodeTextClick != null && e.Node.Bounds.Contains(e.Location))
			{
				SelectedNode = e.Node;
				NodeTextClick(this, e);
			}
		}
	}
}
