/*
 * Static forwarders call the fset_GroundIfNotDefault and fset_BasementIfNotDefault setters on the
 * DRAROVEL_ParamsSectionVector given as self.
 */
using System.Windows.Forms;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	internal class T_ParamsSectionVectorHelper
	{
		public static void SetGroundIfNotDefault( DRAROVEL_ParamsSectionVector self, DRAROVEL_3DGroundType _value ) { self.fset_GroundIfNotDefault( _value ); }
		public static void SetBasementIfNotDefault( DRAROVEL_ParamsSectionVector self, DRAROVEL_3DBasementType _value ) { self.fset_BasementIfNotDefault( _value ); }
	}
}
