/*
 * Carries tile setup values in a mutable event argument: bitmap width and height, a grid flag, the
 * Z range, the no-data value and an extent. Each property reads and writes its backing field
 * directly, with no checks, so handlers can set the values themselves.
 */
using System;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   <para>Event fired when tile size is changed.</para>
	/// </summary>
	public class DRAROVEL_SetUpEventArgs : EventArgs
	{
		public DRAROVEL_SetUpEventArgs()
		{
			this.FBitHeight = 0;
			this.FBitWidth = 0;
			this.FIsGridImage = false;
			this.FMinZ = 0f;
			this.FMaxZ = 0f;
			this.FNoDataValue = 0f;
			// The extent starts from GisNoWorld rather than being left unset. Every other field
			// starts at zero or false.
			this.FExtent = __Global.GisNoWorld();
		}

		public int BitHeight
		{
			get
			{
				return this.FBitHeight;
			}
			set
			{
				this.FBitHeight = value;
			}
		}

		public int BitWidth
		{
			get
			{
				return this.FBitWidth;
			}
			set
			{
				this.FBitWidth = value;
			}
		}

		public bool IsGridImage
		{
			get
			{
				return this.FIsGridImage;
			}
			set
			{
				this.FIsGridImage = value;
			}
		}

		public float MinZ
		{
			get
			{
				return this.FMinZ;
			}
			set
			{
				this.FMinZ = value;
			}
		}

		public float MaxZ
		{
			get
			{
				return this.FMaxZ;
			}
			set
			{
				this.FMaxZ = value;
			}
		}

		public float NoDataValue
		{
			get
			{
				return this.FNoDataValue;
			}
			set
			{
				this.FNoDataValue = value;
			}
		}

		public DRAROVEL_Extent Extent
		{
			get
			{
				return this.FExtent;
			}
			set
			{
				this.FExtent = value;
			}
		}

		internal int FBitHeight;

		internal int FBitWidth;

		internal bool FIsGridImage;

		internal float FMinZ;

		internal float FMaxZ;

		internal float FNoDataValue;

		internal DRAROVEL_Extent FExtent;
	}
}
