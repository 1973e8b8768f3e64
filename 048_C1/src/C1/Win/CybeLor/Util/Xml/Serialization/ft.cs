using System;
using System.Collections;
using System.Xml;

namespace C1.Win.CybeLor.Util.Xml.Serialization
{
	/// <summary>
	///  Event arguments for the long operation in progress event.
	/// </summary>
	public class LongOpInProgressArgs : EventArgs
	{
		/// <summary>
		/// Set by a handler to ask for cancellation; the operation may still finish.
		/// </summary>
		private bool _cancelIfPossible;

		/// <summary>
		/// Specifies whether the operation should be canceled if possible.
		/// </summary>
		public bool CancelIfPossible
		{ set { _cancelIfPossible = value; } get { return (_cancelIfPossible); } }
	}

	/// <summary>
	///  This class is a simple stack class. It's different in that it derives
	///  from the ArrayList (on which the stack is based) instead
	///  of holding it as a member.
	/// </summary>
	public class C1Stack : ArrayList
	{
		/// <summary>
		/// Pushes an object onto the stack.
		/// </summary>
		public void Push(object o) { Add(o); }

		/// <summary>
		/// Pops an object off the stack.
		/// </summary>
		/// <returns>Last object on the stack.</returns>
		public object Pop()
		{
			// Popping an empty stack throws ArgumentOutOfRangeException, unlike Peek, which
			// returns null.
			int n = this.Count - 1;

			object o = this[n];
			this.RemoveAt(n);
			return o;
		}

		/// <summary>
		/// Peeks at an object on the stack (top).
		/// It doesn't try to peek outside the bounds of the stack.
		/// </summary>
		/// <returns>Object on top of the stack, null if the stack is empty.</returns>
		public object Peek()
		{
			int n = this.Count - 1;

			return(n >= 0 ? this[n] : null);
		}

		/// <summary>
		/// Gets the object on the top of the stack, or null if the stack is empty.
		/// </summary>
		///<returns>The object currently on the top of the stack.</returns>
		public object Top { get { return Peek(); } }

		/// <summary>Returns the number of objects in the stack.</summary>
		public int Length { get { return Count; } }

		/// <summary>Returns true if the stack is empty.</summary>
		public bool IsEmpty { get { return Count == 0; } }

		/// <summary>Returns true if the index passed as a parameter is within allowable
		/// range of this stack's array indices.</summary>
		///<param name="idx">Index to be checked.</param>
		///<return>True if the index passed as a parameter is within allowable
		/// range of this stack's array indices.</return>
		public bool IsIndexInBounds(int idx) { return idx >= 0 && idx < Count; }
	}

	/// <summary>
	/// This class represents a pair of objects.
	/// </summary>
	public class Pair
	{
		object _first;
		object _second;

		/// <summary>
		/// Property implementation for the first property.
		/// </summary>
		public object First
		{
			get { return _first; }
			set { _first = value; }
		}
		/// <summary>
		/// Property implementation for the second property.
		/// </summary>
		public object Second
		{
			get { return _second; }
			set { _second = value; }
		}

		/// <summary>
		/// A default constructor.
		/// </summary>
		public Pair () 
		{ 
			_first = null;
			_second = null;
		}

		/// <summary>
		/// An initialization constructor.
		/// </summary>
		public Pair (object first, object second)
		{			
			_first = first;
			_second = second;
		}
	}

	/// <summary>
	///	Implements the IMemberTypeEncoder interface.
	/// </summary>
	/// <seealso cref="IMemberTypeEncoder"/>
	public class MemberTypeEncoderHelper : IMemberTypeEncoder
	{
		/// <summary>
		/// Rows of [Type, name]; both lookups scan the rows linearly and return the first match.
		/// </summary>
		object[,] typesArray;
        /// <summary>
		///  Default constructor.
		/// </summary>
		/// <param name="namedTypes">Array of types and their names.</param>
		public MemberTypeEncoderHelper(object[,] namedTypes)
		{
			typesArray = namedTypes;
			// The loop body is empty and changes nothing.
			for(int i = typesArray.GetLowerBound(0); i < typesArray.GetUpperBound(0); i++)
			{
			}
		}

		#region IMemberTypeEncoder methods
		/// <summary>
		/// Implementation of a IMemberTypeEncoder's TypeToString method.
		/// </summary>
		public string TypeToString(object o)
		{
			for(int i = typesArray.GetLowerBound(0); i <= typesArray.GetUpperBound(0); i++)
				if((Type)typesArray[i, 0] == o.GetType()) return (string)typesArray[i, 1];
			return null;
		}

		/// <summary>
		/// Implementation of a IMemberTypeEncoder's StringToType method.
		/// </summary>
		public Type StringToType(string str)
		{
			for(int i = typesArray.GetLowerBound(0); i <= typesArray.GetUpperBound(0); i++)
				if((string)typesArray[i, 1] == str) return (Type)typesArray[i, 0];
			return null;
		}
		#endregion
	}

	/// <summary>
	///	TypeSerializationAttribute is an attribute class.
	///	You can set serialization type set with this attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class TypeSerializationAttribute : System.Attribute
	{
		TypeSerialization _type;

		/// <summary>
		///	Constructor with a TypeSerialization enum parameter.
		/// </summary>
		public TypeSerializationAttribute(TypeSerialization ts)
		{
			_type = ts;
		}

		/// <summary>
		///	This member implements get flow for the TypeSerialization property.
		/// </summary>
		public TypeSerialization TypeSerialization
		{
			get { return (_type); }
		}

		/// <summary>
		/// Method to string.
		/// </summary>
		public override string ToString()
		{
			return (_type.ToString());
		}
	}

	/// <summary>
	///	This is an attribute class for collection element type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class CollectionElementTypeAttribute : System.Attribute
	{
		private Type _type;

		/// <summary>
		///	Constructor with a Type parameter.
		/// </summary>
		///<param name="type">Type which will be collection element.</param>
		public CollectionElementTypeAttribute(Type type)
		{
			_type = type;
		}

		///<summary>Collection element type.</summary>
		public Type CollectionElementType { get { return (_type); } }
	}
}
