using System;
using System.Collections;
using System.Xml;

namespace C1.Win.GaldaTia.Util.Xml.Serialization
{
	/// <summary>
	///		Stack operations on an ArrayList, automatically growing...
	/// </summary>
	public class C1Stack:ArrayList
	{
   		public void Push(Object o)
   		{
			Add(o);
		} // Push()
			 
		/// <summary>
		/// Throws if the stack is empty; use Peek or IsEmpty first when the stack may have no
		/// items.
		/// </summary>
		public Object Pop()
		{
			int lastPos = this.Count-1;
			Object ret = this[lastPos];
			RemoveAt(lastPos);
			return ret;
		} // Pop()
   
		/// <summary>
		/// Returns null on an empty stack, which looks the same as a null item that was pushed.
		/// </summary>
		public Object Peek()
		{
			int lastPos = this.Count-1;
			if (lastPos >= 0)
				return this[lastPos];
			else
				return null;
		} // Peek()

		public Object Top
		{
			get { return Peek();}
		} // Top

		public int Length
		{
			get { return this.Count;}
		} // Length

		public bool IsEmpty
		{
			get { return this.Count == 0;}
		} // IsEmpty
		
		public bool IsIndexInBounds( int idx )
		{
			return ( idx >= 0 && idx < this.Count );
		} // IsIndexInBounds

	} // class C1Stack

} // namespace
