namespace Ixdevex
{
	/// <summary>
	/// The kind of a node of a view class's tree: the root class, a member of its parent node's
	/// class, the parent of its parent node's class, or a class derived from it.
	/// </summary>
	public enum NodeType
	{
		Root,
		Member,
		Parent,
		Descendant
	}
}
