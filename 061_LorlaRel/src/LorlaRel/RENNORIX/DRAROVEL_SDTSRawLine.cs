namespace LorlaRel.RENNORIX
{
	using System;
	
	using LorlaRel.RTL;	

	/// <summary>
	/// Raw Line Feature class. Represents chains separating polygons in area features and chains connecting 
	/// adjacent nodes in network features.
	/// </summary>
	public class DRAROVEL_SDTSRawLine: DRAROVEL_SDTSFeature
	{
		/// <summary>
		/// Number of vertices making up this line
		/// </summary>
		public int nVertices;

		/// <summary>
		/// X coordinates of the vertices on this line.
		/// </summary>
		public double[] padfX;

		/// <summary>
		/// Y coordinates of the vertices on this line.
		/// </summary>
		public double[] padfY;

		/// <summary>
		/// Z coordinates of the vertices on this line.
		/// </summary>
		public double[] padfZ;

		/// <summary>
		/// The polygon to the left of this line.
		/// </summary>
		public DRAROVEL_SDTSModId oLeftPoly;

		/// <summary>
		///  The polygon to the right of this line.
		/// </summary>
		public DRAROVEL_SDTSModId oRightPoly;

		/// <summary>
		/// Start node of this line
		/// </summary>
		public DRAROVEL_SDTSModId oStartNode;

		/// <summary>
		/// End node of this line
		/// </summary>
		public DRAROVEL_SDTSModId oEndNode;

		/// <summary>
		/// Destructor. Release all resources
		/// </summary>
		protected internal override void doDestroy()
		{
		  object X = oLeftPoly;
		  LorlaRel.RTL.__Global.FreeObject(ref X);
		  oLeftPoly = (DRAROVEL_SDTSModId)X;
		  
		  X = oRightPoly;
		  LorlaRel.RTL.__Global.FreeObject(ref X);
		  oRightPoly = (DRAROVEL_SDTSModId)X;
		  
		  X = oStartNode;
		  LorlaRel.RTL.__Global.FreeObject(ref X);
		  oStartNode = (DRAROVEL_SDTSModId)X;
		  
		  X = oEndNode;
		  LorlaRel.RTL.__Global.FreeObject(ref X);
		  oEndNode = (DRAROVEL_SDTSModId)X;
		  
				base.doDestroy();
		}

		/// <summary>
		/// Public constructor. Create an instance of the object
		/// </summary>
		public DRAROVEL_SDTSRawLine()
		{
				GisWindowsFormsUtils.Initialize();
				RENNORIXUtils.GlobalInitialize();
				nVertices = 0;
				padfX = null;
				padfY = null;
				padfZ = null;
				nAttributes = 0;
				oLeftPoly = new DRAROVEL_SDTSModId();
				oRightPoly = new DRAROVEL_SDTSModId();
				oStartNode = new DRAROVEL_SDTSModId();
				oEndNode = new DRAROVEL_SDTSModId();
			}

		/// <summary>
		/// Read a raw line feature.
		/// </summary>
		/// <param name="_poIREF">
		///  Reader with SADR information.
		/// </param>
		/// <param name="_record">
		///  DDFRecord to read feature from.
		/// </param>
		public bool Read(DRAROVEL_SDTS_IREF _poIREF, DRAROVEL_DDFRecord _record)
			{

				// Fields are dispatched by exact, case-sensitive name. Any other field is ignored.
				// Read always returns true.
				for (int iField = 0; iField < _record.FieldCount; iField++)
				{
				    DRAROVEL_DDFField poField = _record.GetField(iField);
				    string pszFieldName = poField.FieldDefn.Name;
				    if (pszFieldName == "LINE")
				    {
				      oModId.SetIt(poField, _record);
				    }
				    else if (pszFieldName == "ATID")
				    {
				      // ATID ids accumulate across repeated ATID fields in the record.
				      ApplyATID(poField, _record);
				    }
				    else if (pszFieldName == "PIDL")
				    {
				      oLeftPoly.SetIt(poField, _record);
				    }
				    else if (pszFieldName == "PIDR")
				    {
				      oRightPoly.SetIt(poField, _record);
				    }
				    else if (pszFieldName == "SNID")
				    {
				      oStartNode.SetIt(poField, _record);            
				    }
				    else if (pszFieldName == "ENID")
				    {
				      oEndNode.SetIt(poField, _record);              
				    }
				    else if (pszFieldName == "SADR")
				    {
				      // The arrays are sized to the SADR count before GetSADR, which writes
				      // exactly nVertices entries into each of them.
				      nVertices = _poIREF.GetSADRCount(poField);
				      System.Array.Resize<double>(ref padfX, nVertices);
				      System.Array.Resize<double>(ref padfY, nVertices);
				      System.Array.Resize<double>(ref padfZ, nVertices);
				      _poIREF.GetSADR(_record, poField, nVertices, padfX, padfY, padfZ);
				    }
				}
				
				return true;
			}
	}
}
