using System.Collections.Generic;

namespace Ixdevex
{
	/// <summary>
	/// Handles mutation propagation messages; tells Session essential information about mutations to objects.
	/// </summary>
	internal static class MutationMonitor
	{
		internal static Message HandleMessage(Session session, Message message)
		{
			if (message.MessageType != MessageType.Propagation)
				return null;

			GetMutationsFrom(message);

			//Reply to the Propagation message even on the serverside.
			return new Message(MessageType.CallReturn);
		}

		internal static void GetMutationsFrom(Message message)
		{
			//The procedure here needs to be closely synchronised with what goes into Persistent.MergeToMessage([false]).

			int mutationCount = message.ReadInt32();
			Reference sourceRef, resultRef;
			Persistent obj;

			//Fist read all the id mutation explicilty sent in the source, result reference pairs to the message.
			for (int i = 0; i < mutationCount; i++)
			{
				sourceRef = message.ReadIReference();
				resultRef = message.ReadIReference();

				//Remap this code to the assigned new locally unique reference value.
				obj = ProvisionalPool.DeReference(sourceRef, false);
				if (obj != null)
				{
					ProvisionalPool.Remove(sourceRef);
					obj.SetReference(resultRef);
					if(obj.ClassFlags.AllSet(FlagSet.UseCache))	//Is the twin pair now in a stale state?
						ObjectCache.Add(obj);
				}
			}

			//Now read objects that have been sent to make the local image valid.
			int objectCount = message.ReadInt32();
			Dictionary<Reference, Persistent> newObjects = new Dictionary<Reference, Persistent>();

			for (int i = 0; i < objectCount; i++)
			{
				obj = message.ReadObject();
				newObjects.Add(obj.ToReference(), obj);
			}
			
			//Now read each liniked list node entry and add it to the relevant container.
			int linkCount = message.ReadInt32();
			for (int i = 0; i < linkCount; i++)
			{
				LinkageEventArgs e = LinkageEventArgs.CreateFromMessage(message, newObjects);
				IIxdevexList collection = e.Collection;
				Persistent containee = e.Containee;
				switch (e.Reason)
				{
					case LinkageEventArgs.EventReason.LinkCreation:
						collection.Include(containee, true);
						break;
					case LinkageEventArgs.EventReason.LinkDeletion:
						collection.Exclude(containee, true);
						break;
					case LinkageEventArgs.EventReason.LinkRefresh:
						int refreshCount = message.ReadInt32();
						collection.Clear();
						for (int j = 0; j < refreshCount; j++)
						{
							Reference refRef = message.ReadIReference();
							if (!newObjects.TryGetValue(refRef, out obj))
								obj = refRef.DeReference(null);
							collection.Include(obj, j == refreshCount - 1);
						}
						break;
				}
			}
		}
	}
}
