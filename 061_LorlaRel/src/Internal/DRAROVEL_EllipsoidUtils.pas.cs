/*
 * Static helpers that pass a ground or basement type to a vector parameters section through its
 * fset_GroundIfNotDefault and fset_BasementIfNotDefault setters.
 */
namespace Internal
{
	#region .Internal
	internal class DRAROVEL_Params3DHelper
	{
		public static void SetGround(
            LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector _params, 
            LorlaRel.RENNORIX.DRAROVEL_3DGroundType _type)
		{
			_params.fset_GroundIfNotDefault(_type);
		}

		public static void SetBasement(
            LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector _params, 
            LorlaRel.RENNORIX.DRAROVEL_3DBasementType _type)
		{
			_params.fset_BasementIfNotDefault(_type);
		}
	}
	#endregion .Internal
}
