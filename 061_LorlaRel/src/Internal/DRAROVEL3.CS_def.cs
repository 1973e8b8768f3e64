/*
 * Stores an EPSG code and projection parameters beside the base name, where the constructor passes
 * -1 to the base and Assign copies both fields from another RPM.
 */
namespace Internal
{
    internal class RPM : LorlaRel.RENNORIX.DRAROVEL_CSAbstract
    {
            internal int FEPSG ;
internal LorlaRel.RENNORIX.DRAROVEL_CSProjParametersInternal FParameters ;
            public RPM(string _wktname, int _EPSG, LorlaRel.RENNORIX.DRAROVEL_CSProjParameters _parameters)
				: base(-1, _wktname)
			{
                
FParameters.All = _parameters ;
        FEPSG = _EPSG ;

}
            public override void Assign(object _source)
			{
				base.Assign(_source) ;

FParameters = (_source as RPM).FParameters ;
        FEPSG = (_source as RPM).FEPSG ;

			}
	
    }
}
