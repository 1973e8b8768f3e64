using System;
using System.Reflection;

namespace C1.Win.GaldaTia.Util.Xml.Serialization
{
	/// <summary>
	///		Pair class for storing Property related pairs, like:
	///		FieldInfo + EnumName or
	///		PropertyDescriptor + AttributeCollection or
	///		etc.
	///	</summary>
	public class Pair
	{
		private object v1;
		public object First
		{
			set { this.v1 = value; }
			get { return this.v1; }
		} // First

		private object v2;
		public object Second
		{
			set { this.v2 = value; }
			get { return this.v2; }
		} // Second

		public Pair()
		{
			v1 = null;
			v2 = null;
		} // Pair

		public Pair( object first, object second )
		{
			this.v1 = first;
			this.v2 = second;
		} // Pair
	} // class Pair


	/// <summary>
	///		Helper class for bidirectional lookups between a type and its
	///		identifier string.
	///	</summary>
	public class MemberTypeEncoderHelper : IMemberTypeEncoder
	{
		// two-dimensional array:
		// for each type we have a .NET type (instance of Type)
		//		and an identifier for the type (string used in XML)
		private object[,] namedTypes;

		/// <summary>
		/// Expects rows of the form [Type, string], for example { typeof(int), "i" }. The array is
		/// kept by reference rather than copied.
		/// </summary>
		public MemberTypeEncoderHelper( object[,] namedTypes )
		{
			this.namedTypes = namedTypes;
		} // MemberTypeEncoderHelper

		#region interface IMemberTypeEncoder
		/// <summary>
		/// Uses exact type equality, so a subclass has no match and gets null. The argument must
		/// not be null.
		/// </summary>
		public string TypeToString( object o )
		{
			for ( int i = this.namedTypes.GetLowerBound( 0 ) ; i <= this.namedTypes.GetUpperBound( 0 ) ; i++ )
				if ( (Type)this.namedTypes[ i, 0 ] == o.GetType() )
					return (string)this.namedTypes[ i, 1 ];

			return null;
		} // TypeToString

		/// <summary>
		/// Comparison is ordinal and case-sensitive. With duplicate identifiers, the first row
		/// wins.
		/// </summary>
		public Type StringToType( string str )
		{
			for ( int i = this.namedTypes.GetLowerBound( 0 ) ; i <= this.namedTypes.GetUpperBound( 0 ) ; i++ )
				if ( (string)this.namedTypes[ i, 1 ] == str )
					return (Type)this.namedTypes[ i, 0 ];

			return null;
		} // StringToType
		#endregion
	} // class MemberTypeEncoderHelper
} // namespace
