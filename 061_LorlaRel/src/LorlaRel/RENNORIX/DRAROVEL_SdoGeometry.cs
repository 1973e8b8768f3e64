/*
 * Holds one geometry as plain public fields: a type code, a reference id, an optional single point
 * marked by HasPoint, and element-info and coordinate arrays, each with its own length field.
 */
using System.Windows.Forms;
using System.IO;             // StreamReader, StreamWriter
using System.Drawing;
using System.Runtime.Remoting;
using System.Security.Cryptography;

using LorlaRel.RTL;
using LorlaRel.Internal;

namespace LorlaRel.RENNORIX
{
	#region DRAROVEL_SdoGeometry


	/// <summary>
	///   Geometry in Oracle Spatial SDO_GEOMETRY form
	/// </summary>
	public class DRAROVEL_SdoGeometry
	{
		public int GType;
		public int Srid;
		public DRAROVEL_Point3D Point;
		public bool HasPoint;
		public int[] ElemInfo;
		public int ElemInfoLen;
		public double[] Coords;
		public int CoordsLen;
	}
	#endregion

}
