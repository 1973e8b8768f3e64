namespace LorlaRel.RENNORIX
{
	using System;
	
	/// <summary>
	/// Class representing an entry of an SDTS Catalog/Directory file
	/// </summary>
	public class DRAROVEL_SDTS_CATDEntry
	{
		/// <summary>
		/// Public constructor. Create an instance of the object
		/// </summary>
		public DRAROVEL_SDTS_CATDEntry()
			{
				GisWindowsFormsUtils.Initialize();
				RENNORIXUtils.GlobalInitialize();
			}

		/// <summary>
		///  CATD.MODN : SDTS TVP Module id.
		/// </summary>
		public string sModule;

		/// <summary>
		///  CATD.TYPE : Entry Type Description
		///
		///  FIELDS:
		///  SPATIAL              - Spatial Object
		///  IDENTIFICATION       - Identification Object
		///  CARTOGRAPHIC SPATIAL OBJECT - Cartographic Spatial Object
		///  ARC                  - Spatial arc object (e.g. boundary or
		///line)
		///  ATTRIBUTE PRIMARY    - Primary attribute file
		///  ATTRIBUTE SECONDARY  - Secondary attribute file
		///  ENTITY lEVEL MODULE  - Entity level module
		///  POINT-NODE           - Spatial point-node object
		///  POLYGON              - Spatial polygon object
		///  RASTER               - Spatial raster object
		///  CHAIN-NODE           - Spatial chain-node object
		/// </summary>
		public string sType;

		/// <summary>
		/// CATD.FILE : Name of file in read/write directory.
		/// </summary>
		public string sFileName;

		/// <summary>
		///  CATD.EXTR : External file destination flag.
		/// </summary>
		public string sExternalFlag;      
		/// <summary>
		/// Set by DRAROVEL_SDTS_CATD.Read as the catalog directory followed by sFileName.
		/// </summary>
		public string sFullPath;
	}
}
