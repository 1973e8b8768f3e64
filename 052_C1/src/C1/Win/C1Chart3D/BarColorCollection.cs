/*
 * Typed wrapper for BarColor entries, where each member casts from or forwards to the inherited
 * List.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Contains the bar color collection
	/// </summary>
	[Editor(typeof(BarColorCollectionEditor), typeof(UITypeEditor))]
	public class BarColorCollection : NotifiersCollection
	{
		/// <summary>
		/// Created with a null base argument; Chart3DBar assigns Owner right after construction.
		/// </summary>
		internal BarColorCollection() : base(null)
		{
		}

		/// <summary>
		/// Returns a single bar color by its index
		/// </summary>
		public BarColor this [int index]
		{
			get
			{
				return (BarColor)List[index];
			}
		}
		/// <summary>
		/// Adds without checking for an entry with the same row and column; Chart3DBar.SetBarColor
		/// updates a matching entry instead of calling this.
		/// </summary>
		public int Add(BarColor bc)
		{
			return List.Add(bc);
		}
		public bool Contains(BarColor bc)
		{
			return List.Contains(bc);
		}
		public void CopyTo(BarColor[] array, int index)
		{
			List.CopyTo(array, index);
		}
		public int IndexOf(BarColor bc)
		{
			return List.IndexOf(bc);
		}
		public void Insert(int index, BarColor bc)
		{
			List.Insert(index, bc);
		}
		public void Remove(BarColor bc)
		{
			List.Remove(bc);
		}
	}
}
