/*
 * Wraps one DRAROVEL_FileGDAL field so it can travel as a struct.
 */
using System.IO;
using LorlaRel.RENNORIX;

namespace Internal {
	internal struct GdalFileHolder
	{
		internal LorlaRel.RENNORIX.DRAROVEL_FileGDAL File ;
	}
}
