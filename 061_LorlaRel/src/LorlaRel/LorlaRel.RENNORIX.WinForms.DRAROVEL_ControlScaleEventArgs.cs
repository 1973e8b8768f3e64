/*
 * Packages two DRAROVEL_Point values, a distance and a units string as event data: the constructor
 * stores them in fields and read-only properties return them unchanged.
 */
namespace LorlaRel
{
	namespace RENNORIX
	{
		namespace WinForms
		{
			using System;
			using System.Collections.Concurrent;
			using System.ComponentModel.Design;
			using System.ComponentModel.Design.Serialization;
			using System.Resources;
			using System.Windows.Interop;
			using System.Runtime.Serialization.Formatters.Binary;
			using System.Drawing.Drawing2D;
			using System.Drawing.Imaging;
			using System.Drawing.Design;
			using System.Windows.Forms;
			using System.Windows.Forms.Integration;
			using System.Windows.Forms.Design;
			#pragma warning disable 1591

				public class DRAROVEL_ControlScaleEventArgs : EventArgs
				{
			/// <summary>
			/// The fields are internal, so code in the same assembly can change them after
			/// construction, and the public properties then return the changed values.
			/// </summary>
			internal DRAROVEL_Point ptA;
			internal DRAROVEL_Point ptB;
			internal double distance;
			internal string units;
			/// <summary>
			/// Stores every argument as given with no checks, so a null units string or a negative
			/// distance reaches handlers unchanged.
			/// </summary>
			public DRAROVEL_ControlScaleEventArgs (
				DRAROVEL_Point _ptA,
				DRAROVEL_Point _ptB,
				double _distance,
				string _units
			)
			{
				ptA = _ptA;
				ptB = _ptB;
				distance = _distance;
				units = _units;
			}
			public DRAROVEL_Point PointA
			{
				get
				{
					return ptA;
				}
			}
			public DRAROVEL_Point PointB
			{
				get
				{
					return ptB;
				}
			}
			public double Distance
			{
				get
				{
					return distance;
				}
			}
			public string Units
			{
				get
				{
					return units;
				}
			}
				}

			#pragma warning restore 1591
		}
	}
}
