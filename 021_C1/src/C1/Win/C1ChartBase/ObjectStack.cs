/*
 * Uses the end of the ArrayList as the top of a last-in, first-out stack, so all list members stay
 * usable.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace C1.Win.C1ChartBase
{
	internal class ObjectStack : ArrayList
	{
		public ObjectStack()
		{
		}

		public void Push(object item)
		{
			this.Add(item);
		}

		/// <summary>
		/// Pop needs a non-empty stack; on an empty one it indexes -1 and ArrayList throws, whereas
		/// Peek returns null.
		/// </summary>
		public object Pop()
		{
			int last = this.Count - 1;
			object item = this[last];

			this.RemoveAt(last);
			
			return item;
		}

		public object Peek()
		{
			int last = this.Count - 1;
			if (last >= 0)
			{
				return this[last];
			}

			return null;
		}

		public object Top
		{
			get
			{
				return this.Peek();
			}
		}

		public int Size
		{
			get
			{
				return this.Count;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return (this.Count == 0);
			}
		}

		public bool IsValidIndex(int index)
		{
			return (index >= 0) && (index < this.Count);
		}
	}
}
