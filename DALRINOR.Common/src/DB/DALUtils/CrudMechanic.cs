using System;
using System.Collections.Generic;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	/// <summary>
	/// The statement a customization applies to.
	/// </summary>
	public enum CrudOp
	{
		Create,
		Retrieve,
		Update,
		Delete,
		CREATE = Create,
		RETRIEVE = Retrieve,
		UPDATE = Update,
		DELETE = Delete
	}

	/// <summary>
	/// The point of the statement a customization works on: Primary is the whole retrieve with its
	/// WHERE clause, Segment the update's SET list with its parameters, End the finished delete.
	/// The upper-case names are the same points.
	/// </summary>
	public enum QueryTerm
	{
		Primary,
		Segment,
		End,
		WHERE = Primary,
		UPDATE = Segment,
		BASE = End
	}

	/// <summary>
	/// A rewrite a set applies to one of its statements before running it.
	/// </summary>
	public class CrudMechanic
	{
		public CrudMechanic(CrudOp op, QueryTerm term)
		{
			Op = op;
			Term = term;
		}

		public CrudOp Op { get; }

		public QueryTerm Term { get; }

		/// <summary>(initializer, language service, statement, where text) gives the new statement.</summary>
		public Func<IEntityDBInitializer, ISQLLanguageService, string, string, string> QueryCustomization { get; set; }

		/// <summary>(statement, parameter list) gives the new statement; it may add name and value pairs to the list.</summary>
		public Func<string, List<object>, string> UpdateCustomization { get; set; }
	}
}
