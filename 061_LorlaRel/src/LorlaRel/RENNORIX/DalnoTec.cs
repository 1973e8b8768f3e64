#region --- Implementation ---
namespace LorlaRel.RENNORIX
{
	#region ___mod_7b

    /// <summary>
	///   Vertex definition used in OSM processing.
    /// </summary>
	public class DRAROVEL_OSMNode
    {
        /// <summary>
		///   Node identifier.
        /// </summary>
		public long id;

		/// <summary>
		///   Node location.
		/// </summary>
		public DRAROVEL_Point ptg;

		/// <summary>
		///   Node attributes.
		/// </summary>
		public DRAROVEL_KeyValueList<string,string> attrs ;

		/// <summary>
		///   Public constructor..
		/// </summary>
		public DRAROVEL_OSMNode(
		)
		{
			// Tags start empty rather than null, so callers can add or read them without a null
			// check.
			attrs = new DRAROVEL_KeyValueList<string, string>() ;
		}
    }

	/// <summary>
	///   Path definition used in OSM processing.
	/// </summary>
	public class DRAROVEL_OSMWay
    {
       /// <summary>
		///   Way identifier.
        /// </summary>
		public long id;

		/// <summary>
		///   Way attributes.
		/// </summary>
		public DRAROVEL_KeyValueList<string,string> attrs ;

		/// <summary>
		///   Referenced node identifiers.
		/// </summary>
		public LorlaRel.RTL.TList<long> refs ;

		/// <summary>
		///   Public constructor..
		/// </summary>
		public DRAROVEL_OSMWay(
		)
		{
			attrs = new DRAROVEL_KeyValueList<string, string>() ;
			// Holds node identifiers rather than node objects, so building geometry needs a lookup
			// by id; the list starts empty.
			refs = new LorlaRel.RTL.TList<long>() ;
		}
    }

	/// <summary>
	///   Member definition for relation.
	/// </summary>
	public class DRAROVEL_OSMMember
    {
        /// <summary>
		///   Member identifier.
        /// </summary>
		public long id;

		/// <summary>
		///   Member type.
		/// </summary>
		public DRAROVEL_OSMMemberType mtype;

		/// <summary>
		///   Member role.
		/// </summary>
		public string role;

		/// <summary>
		///   Public constructor..
		/// </summary>
		public DRAROVEL_OSMMember(
		)
		{
		}

		/// <summary>
		///   Public constructor..
		/// </summary>
		public DRAROVEL_OSMMember(
			long _id,
			DRAROVEL_OSMMemberType _mtype,
			string _role
		)
		{
			// Values are kept exactly as passed, with no checks, so the role may be null or empty
			// and the id need not match any loaded item.
			id = _id ;
			mtype = _mtype ;
			role = _role ;
		}
   }

	/// <summary>
	///   Relation definition used in OSM processing.
	/// </summary>
	public class DRAROVEL_OSMRelation
    {

		/// <summary>
		///   Relation identifier.
		/// </summary>
		public long id;

		/// <summary>
		///   Relation attributes.
		/// </summary>
		public DRAROVEL_KeyValueList<string,string> attrs ;

        /// <summary>
		///   List of members.
        /// </summary>
		public LorlaRel.RTL.TList<DRAROVEL_OSMMember> members ;

		/// <summary>
		///   Public constructor..
		/// </summary>
		public DRAROVEL_OSMRelation(
		)
		{
			attrs = new DRAROVEL_KeyValueList<string, string>() ;
			// Starts empty, so a relation read without members keeps an empty list rather than
			// null.
			members = new LorlaRel.RTL.TList<DRAROVEL_OSMMember>() ;
		}
    }

    #endregion

}// namespace LorlaRel.RENNORIX

#endregion
