namespace LorlaRel.RENNORIX
{
	using System;

	internal partial class T_wmsCapabilities
	{
		/// <summary>
		/// Feature-info format given by the INFO_FORMAT parameter of the service path, or an empty
		/// string when the path names none.
		/// </summary>
		internal String PredefinedInfoFormat()
		{
			return __Global.URLGetParameterValue( sPath, "INFO_FORMAT" ) ;
		}
	}
}
