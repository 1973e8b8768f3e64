/*
 * A named collection of Tag items with typed add and remove, and access by position or by name.
 */
namespace C1.TalreNex
{
	internal class TagCollection: NamedCollection
	{
		#region Constructors

		public TagCollection(ICollectionOwner owner) : base(owner)
		{
		}

		#endregion

		#region Public members

		public int Add(Tag tag)
		{
			return base.AddItem(tag);
		}
		
		public void Remove(Tag tag)
		{
			base.RemoveItem(tag);
		}
		
		public int IndexByName(string name)
		{		
			return base.IndexOfName(name);
		}
		
		#endregion

		#region Public properties

		public Tag this[int index]
		{
            get{ return (Tag)InnerList[index]; }
            set{ InnerList[index] = value; }
		}

		public Tag this[string tagName]
		{
			get
			{
				// A name that IndexOfName does not find yields null rather than an exception.
				int index = IndexOfName(tagName);
				if (index != -1)
					return this[index];
				return null;
			}
		}

		#endregion
	}
}
