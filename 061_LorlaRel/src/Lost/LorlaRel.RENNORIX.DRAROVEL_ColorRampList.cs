using System;
using System.Collections.Generic;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// List of the registered color ramps (__Global.GisColorRampList), read by name or index by the
	/// classifications, the vector layer's default styles and the ramp combo boxes.
	/// </summary>
	/// <remarks>
	/// The built-in ramp definitions behind the names in DRAROVEL_ColorRampNames are not in the tree;
	/// Init therefore registers none, and the list holds only what Add puts in.
	/// </remarks>
	public class DRAROVEL_ColorRampList : DRAROVEL_ThreadClass
	{
		internal List<DRAROVEL_GradientMap> ramps;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DRAROVEL_ColorRampList()
		{
			ramps = new List<DRAROVEL_GradientMap>();
		}

		/// <summary>
		/// Fill the list with the built-in ramps (none are in the tree).
		/// </summary>
		public void Init()
		{
		}

		/// <summary>
		/// Add a ramp.
		/// </summary>
		/// <param name="_ramp">ramp to be added</param>
		public void Add( DRAROVEL_GradientMap _ramp )
		{
			LockThread();
			try
			{
				ramps.Add( _ramp ) ;
			}
			finally
			{
				UnlockThread();
			}
		}

		/// <summary>
		/// Find a ramp by its name; names are matched without regard to case.
		/// </summary>
		/// <param name="_name">ramp name</param>
		/// <returns>ramp or null if not found</returns>
		public DRAROVEL_GradientMap ByName( string _name )
		{
			LockThread();
			try
			{
				foreach ( DRAROVEL_GradientMap ramp in ramps )
				{
					if ( string.Equals( ramp.Name, _name, StringComparison.OrdinalIgnoreCase ) )
						return ramp ;
				}
				return null ;
			}
			finally
			{
				UnlockThread();
			}
		}

		/// <summary>
		/// Number of ramps.
		/// </summary>
		public int Count
		{
			get
			{
				return ramps.Count ;
			}
		}

		/// <summary>
		/// Ramp at a given index.
		/// </summary>
		public DRAROVEL_GradientMap this[ int _index ]
		{
			get
			{
				return ramps[ _index ] ;
			}
		}
	}
}
