using System;
using System.Collections.Generic;

namespace Ixdevex {
	/// <summary>
	/// Class that holds the various parameters for an association, and can
	/// be used to make commands from it.  Also used for deleting.
	/// </summary>
	class LinkAction {
		
		#region Fields
		IReference parent;
		IReference child;
		IIxdevexList list;
		int slot;
		LinkActionType actionType;
		#endregion
		
		#region Constructors
		LinkAction(IIxdevexList list, IReference child, LinkActionType actionType) {
			this.parent = list.Parent;
			this.child = child;
			this.list = list;
			this.slot = list.Slot;
			this.actionType = actionType;
		}
				
		
		LinkAction(IReference parent, IReference child, int slot, LinkActionType actionType) {
			this.parent = parent;
			this.child = child;
			this.slot = slot;
			this.list = null;
			this.actionType = actionType;
		}
		#endregion
		
		#region staatic Methods

		/// <summary>
		/// Used by CollectionLink to add a collection LinkAction for batch processing during
		/// Commit.
		/// </summary>
		/// <param name="list"></param>
		/// <param name="child"></param>
		/// <param name="actionType"></param>
		internal static void Create(IIxdevexList list, IReference child, LinkActionType actionType) {
			Session.ActiveExecution.AddLink(new LinkAction(list, child, actionType));
		}
		

		/// <summary>
		/// Used by ScalarLink to add a scalar LinkAction for batch processing during Commit.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="child"></param>
		/// <param name="slot"></param>
		/// <param name="actionType"></param>
		internal static void Create(IReference parent, IReference child, int slot, LinkActionType actionType) {
			Session.ActiveExecution.AddLink(new LinkAction(parent, child, slot, actionType));
		}


		/// <summary>
		/// Produces Link commands from the accumulated list of link actions and
		/// adds them to the list of commands in the set.
		/// </summary>
		/// <remarks>
		/// This is done as part of the preparation of the commands in the set for
		/// transmission to the server (at Commit time).
		/// </remarks>
		internal static void PerformLinkActions(List<LinkAction> linkObjects, Execution execution) {
			foreach (LinkAction link in linkObjects) {
				link.AddLinkCommand(execution);
			}
		}
		

		/// <summary>
		/// Undoes accumulated linkages in the event of a Rollback.
		/// </summary>
		internal static void UndoLinkActions(List<LinkAction> linkObjects) {
			for (int i = linkObjects.Count - 1; i >= 0; i--) {
				linkObjects[i].UndoAction();
			}
			linkObjects.Clear();
		}
			
		
		/// <summary>
		/// Remove any actions for scalar link actions to a specific parent object
		/// </summary>
		/// <param name="parent"></param>
		internal static void RemoveScalarActions(IReference parent, List<LinkAction> linkObjects) {
			for (int i = linkObjects.Count-1; i >= 0; i--) {
				LinkAction action = linkObjects[i];
				if (action.parent.ToReference() == parent.ToReference() && (action.actionType == LinkActionType.AddScalarLink || action.actionType == LinkActionType.RemoveScalarLink))
					linkObjects.RemoveAt(i);
			}
		}
		
		
		#endregion
		
		
		/// <summary>
		/// This may be used to provide a human-readable form for the action being represented,
		/// for debugging purposes.
		/// </summary>
		/// <returns></returns>
		public override string ToString () {
			return string.Format("{0}: {1}({2}) -> {3}", actionType, parent.ToReference(), slot, child.ToReference());
		}


		/// <summary>
		/// Used to add LinkCommands to the indicated Execution in preparation for Commit-ing.
		/// Note that Commands are not added for LinkActions in Container objects, which are
		/// not handled on the Server.
		/// </summary>
		/// <remarks>
		/// This method is to be used only by Connection objects.  Note that the only reason for
		/// taking the Execution as an argument is that Link actions can be added as a result
		/// of the Commit operation, which adds commands to unreleased executions.
		/// </remarks>
		void AddLinkCommand(Execution execution) {
			// provisional links are pretty much worse-than-useless (they may lead the server to
			// "see" a new object when there is, in fact, no file availanble.)  We just don't
			// transmit information containing provisionals to the server.
			
			if (parent.IsProvisional || child.IsProvisional)
				return;
			Database parentDb = parent.Database;
			Database childDb = child.Database;
			Reference parentRef = parent.ToReference();
			Reference childRef = child.ToReference();
			bool linkDemanded = false;
			switch (actionType) {
				case LinkActionType.AddCollectionLink:
				case LinkActionType.RemoveCollectionLink:
					linkDemanded = list.Flags.AllSet(FlagSet.UseLinkTable);
					break;
					
				case LinkActionType.AddScalarLink:
				case LinkActionType.RemoveScalarLink:
					linkDemanded = child.Class.ClassFlagSet.AllSet(FlagSet.LogAssociations);
					break;
			}
			if (linkDemanded) {	
				switch (actionType) {
					case LinkActionType.AddCollectionLink:
					case LinkActionType.AddScalarLink:
						parentDb.AddLinkCommand(true, parentRef, childRef, slot, execution);
						if ((object)childDb != (object)parentDb)
							childDb.AddLinkCommand(true, parentRef, childRef, slot, execution);
						break;
					case LinkActionType.RemoveCollectionLink:
					case LinkActionType.RemoveScalarLink:
						parentDb.AddLinkCommand(false, parentRef, childRef, slot, execution);
						if ((object)childDb != (object)parentDb)
							childDb.AddLinkCommand(false, parentRef, childRef, slot, execution);
						break;
				}
			}
		}
		
		
		/// <summary>
		/// Reverses the effects of the association when the transaction is rolled back.
		/// Only undoes actions that were originally database commits - not those that
		/// were added during commit or rollback processing.
		/// </summary>
		internal void UndoAction() {
			Persistent childObj = child.DeReference(null);
			switch (actionType) {
			case LinkActionType.AddCollectionLink:
				list.Remove(childObj);
				break;
			case LinkActionType.RemoveCollectionLink:
				// If the object has been deleted or demolished, adding to the collection would 
				// be pointless.
				//
				// Note that we do NOT undo serialised deletion, or Changedness, because rolling back
				// deletes is not supported on the server.
				if (!childObj.IsInvalid)
					list.Add(childObj);
				break;
			}			
		}			
	}
}
