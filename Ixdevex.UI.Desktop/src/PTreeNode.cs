using System;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
	/// <summary>
	/// A node of a PTreeView bound to an object or a collection. Its child nodes are made by
	/// CheckChildNodes: an object's owned object members, or a collection's objects.
	/// </summary>
	public class PTreeNode : TreeNode
	{
		private IClassified boundItem;
		private bool childNodesChecked;

		/// <summary>
		/// A node for the item; a node that may have children gets a placeholder child so that it
		/// can be expanded.
		/// </summary>
		internal PTreeNode(IClassified boundItem, string text, bool mayHaveChildren)
			: base(text)
		{
			this.boundItem = boundItem;
			if (mayHaveChildren) Nodes.Add(new TreeNode());
		}

		/// <summary>
		/// The object or collection shown by this node.
		/// </summary>
		public IClassified BoundItem
		{
			get { return boundItem; }
		}

		internal bool ChildNodesChecked
		{
			get { return childNodesChecked; }
		}

		/// <summary>
		/// Rebuilds the child nodes from the bound item as it is now.
		/// </summary>
		public void CheckChildNodes()
		{
			PTreeView treeView = TreeView as PTreeView;
			childNodesChecked = true;
			Nodes.Clear();
			if (treeView == null || boundItem == null) return;

			IIxdevexList list = boundItem as IIxdevexList;
			if (list != null)
			{
				foreach (Persistent item in list)
					if (item != null && !treeView.IsIgnored(item.Class))
						Nodes.Add(new PTreeNode(item, item.NominativeText, true));
				return;
			}

			Persistent persistent = boundItem as Persistent;
			if (persistent == null) return;
			for (ObjectClass objectClass = persistent.Class; objectClass != null && !objectClass.IsRootClass; objectClass = objectClass.BaseObjectClass)
				foreach (Member member in objectClass.Members)
				{
					if (!member.IsObjectMember || member.IsAssociated || member.IsCalculated || treeView.IsIgnored(member.MemberObjectClass))
						continue;
					IClassified value = member.GetMemberValueFor(persistent) as IClassified;
					IIxdevexList childList = value as IIxdevexList;
					if (childList != null)
					{
						bool expandable = treeView.ExpandManyCollections || childList.Flags.AllClear(FlagSet.MultipleMany);
						Nodes.Add(new PTreeNode(childList, Utl.TitleCase(member.FriendlyName), expandable));
					}
					else if (value != null)
						Nodes.Add(new PTreeNode(value, Utl.TitleCase(member.FriendlyName) + ": " + value.NominativeText, true));
				}
		}

		/// <summary>
		/// Shows the bound object or collection through the Show operation.
		/// </summary>
		/// <returns>False when no object is bound to this node.</returns>
		public bool ShowBoundObject()
		{
			if (boundItem == null) return false;
			ExecutionResultHandler handler = TreeView == null ? null : PWindow.FindHandler(TreeView);
			if (boundItem is Persistent)
				Operation.Show.Execute(handler, (Persistent)boundItem, null);
			else
				Operation.Show.Execute(handler, null, boundItem as IIxdevexList);
			return true;
		}
	}
}
