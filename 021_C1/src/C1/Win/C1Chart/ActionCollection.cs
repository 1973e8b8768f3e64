using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// The collection to store <see cref="Action"/> objects. 
	/// </summary>
	[Editor(typeof(ActionCollectionEditor), typeof(UITypeEditor))]
	public class ActionCollection : System.Collections.ReadOnlyCollectionBase
	{
		/// <summary>
		/// Instances are created only inside the assembly; items are added through the internal
		/// Add, so callers see a read-only list.
		/// </summary>
		internal ActionCollection() : base()
		{
		}

		/// <summary>
		/// Gets an <see cref="Action"/> by it's name. 
		/// </summary>
		public Action this[string name]
		{
			// Linear search with case-sensitive Equals; the first match wins when names repeat,
			// and null is returned when none matches. An action whose Name is null throws here.
			get
			{
				foreach (Action action in this.InnerList)
				{
					if (action.Name.Equals(name))
					{
						return action;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Gets an <see cref="Action"/> object by it's index. 
		/// </summary>
		public Action this[int i]
		{
			get
			{
				return (Action) this.InnerList[i];
			}
		}

		internal void Add(Action action)
		{
			this.InnerList.Add(action);
		}

		/// <summary>
		/// Actions run in insertion order and the first one returning a non-default result stops
		/// the loop, so later actions never run. An empty collection yields the default result.
		/// </summary>
		internal ActionResult Execute(EventArgs e)
		{
			foreach (Action action in this.InnerList)
			{
				ActionResult result = action.MatchAction(e);
				if (result != default(ActionResult))
				{
					return result;
				}
			}
			return default(ActionResult);
		}

		/// <summary>
		/// Checks if the collection contains the specified object. 
		/// </summary>
		/// <param name="action">The object to search. </param>
		public bool Contains(Action action)
		{
			return this.InnerList.Contains(action);
		}

		/// <summary>
		/// Copies the collection items to the given one-dimensional array. 
		/// </summary>
		/// <param name="array">The <see cref="Action"/> array.</param>
		/// <param name="index">Index in the destination array.</param>
		public void CopyTo(Action[] array, int index)
		{
			((ICollection)this.InnerList).CopyTo(array, index);
		}

		/// <summary>
		/// Gets index of the specified object in the collection. 
		/// </summary>
		/// <param name="action">The object to get the index of.</param>
		public int IndexOf(Action action)
		{
			return this.InnerList.IndexOf(action);
		}
	}
}
