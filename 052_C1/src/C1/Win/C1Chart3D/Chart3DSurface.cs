using System.ComponentModel;
using System.Xml.Serialization;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Wraps up all the surface properties of a group.
	/// </summary> 
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Chart3DSurface
	{
        /// <summary>
        /// Surface mesh settings of one group. Changes notify the owning group when one is set;
        /// without a group they only store values.
        /// </summary>
        internal static float DefaultCellSize = 8;
		internal int columnMeshFilterValue;
		internal int rowMeshFilterValue;
        internal Chart3DGroup group;
		
		internal Chart3DGroup Group
		{
            set
            {
                group = value;
            }
		}

		internal bool rowMeshShowing = true;
		internal bool columnMeshShowing = true;
		
		/// <summary>
		/// Constructs a Chart3DSurface object.
		/// </summary>
		internal Chart3DSurface()
		{
		}

		/// <summary>
		/// Constructs a Chart3DSurface object.
		/// </summary>
		internal Chart3DSurface(Chart3DGroup owningGroup)
		{
            this.group = owningGroup;
		}

		/// <summary>
		/// Constructs a Chart3DSurface object.
		/// </summary>
		internal Chart3DSurface(int rowMeshFilter, int colMeshFilter)
		{
			this.columnMeshFilterValue = colMeshFilter;
			this.rowMeshFilterValue = rowMeshFilter;
		}

		/// <summary>
		/// Gets or sets the frequency with which column mesh lines are drawn in this group. 
		/// </summary>
		/// <remarks>If the property is set to a value less than 0 the property remains unchanged.</remarks>
		[XmlAttribute()]
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[LocalizedDescription("Gets or sets the frequency with which column mesh lines are drawn.")]
		public int ColumnMeshFilter
		{
			get { return this.columnMeshFilterValue; }
			set
			{
				// Negative values are ignored. Nothing happens when the value is unchanged, so no
				// needless redraw.
				if (value >= 0)
				{
					if (this.columnMeshFilterValue != value)
					{
						this.columnMeshFilterValue = value;
						if ( this.group != null )
							this.group.InvalidateView();
                        setRepaint();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the frequency with which row mesh lines are drawn in this group. 
		/// </summary>
		/// <remarks>If the property is set to a value less than 0 the property remains unchanged.</remarks>
		[XmlAttribute()]
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[LocalizedDescription("Gets or sets the frequency with which row mesh lines are drawn.")]
		public int RowMeshFilter
		{
			get { return this.rowMeshFilterValue; }
			set
			{
				if (value >= 0)
				{
					if (this.rowMeshFilterValue != value)
					{
						this.rowMeshFilterValue = value;
						if ( this.group != null )
							this.group.InvalidateView();
                        setRepaint();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the row mesh lines are to appear.
		/// </summary>
		/// <remarks>Determines whether the mesh is shown from row to row for a given group.</remarks>
		[XmlAttribute()]
		[DefaultValue(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[LocalizedDescription("Gets or sets whether the row mesh lines are to appear.")]
		public bool IsRowMeshShowing
		{
			get { return this.rowMeshShowing; }
			set
			{
				this.rowMeshShowing = value;
                setRepaint();
			}
		}

		/// <summary>
		/// Gets or sets whether the column mesh lines are to appear.
		/// </summary>
		/// <remarks>Determines whether the mesh is shown from column to column for a given group.</remarks>
		[XmlAttribute()]
		[DefaultValue(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[LocalizedDescription("Gets or sets whether the column mesh lines are to appear.")]
		public bool IsColumnMeshShowing
		{
			get { return this.columnMeshShowing; }
			set
			{
				this.columnMeshShowing = value;
                setRepaint();
			}
		}

		private void setRepaint()
		{
            if (this.group != null)
                this.group.NotifyChanges();
		}

		/// <summary>
		/// True only when both filters are 0 and both meshes are shown, which matches every default
		/// value.
		/// </summary>
		internal bool HasNoMesh()
		{
			if((this.rowMeshFilterValue != 0) || (this.columnMeshFilterValue != 0) || (!this.rowMeshShowing) || (!this.columnMeshShowing))
			{
				return false;
			}
			return true;
		}
	}
}
