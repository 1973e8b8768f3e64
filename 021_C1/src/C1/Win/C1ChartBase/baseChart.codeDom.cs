/*
 * Provides design-time code generation and a margin type for baseChart. The serializer hands both
 * serializing and deserializing to the serializer registered for Control, and for baseChart values
 * it makes sure the result is a statement collection. baseChartMargin holds four side values,
 * where a negative number means unset. Each property setter reports the change to the owning
 * baseChartRect, and the margin can be overlaid with or copied from another margin.
 */
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace C1.Win.C1ChartBase
{
	internal class baseChartCodeDomSerializer : CodeDomSerializer
	{
		public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
		{
			return GetBaseSerializer(manager).Deserialize(manager, codeObject);
		}

		/// <summary>
		/// Looks up the serializer the design manager uses for Control and casts it to
		/// CodeDomSerializer.
		/// </summary>
		private CodeDomSerializer GetBaseSerializer(IDesignerSerializationManager manager)
		{
			return (CodeDomSerializer)manager.GetSerializer(typeof(System.Windows.Forms.Control), typeof(CodeDomSerializer));
		}

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			baseChart chart = null;
			if (value is baseChart)
				chart = (baseChart)value;

			object statements = GetBaseSerializer(manager).Serialize(manager, value);

			// For a baseChart, a lone CodeStatement is wrapped as is, and a lone CodeExpression is
			// first wrapped in a CodeExpressionStatement, so the caller receives a one-item
			// collection. Any other result, including null, passes through unchanged.
			if (chart != null)
			{
				CodeStatementCollection col = null;
				if (statements is CodeStatementCollection)
					col = (CodeStatementCollection)statements;
				
				if (col == null)
				{
					if (statements is CodeExpression || statements is CodeStatement)
					{
						col = new CodeStatementCollection();
						CodeStatement statement = null;
						if (statements is CodeStatement)
							statement = (CodeStatement)statements;
                        if (statement == null)
                            statement = new CodeExpressionStatement((CodeExpression)statements);
						col.Add(statement);
						statements = col;
					}
				}
			}
			return statements;
		}
	}

	[TypeConverter(typeof(c1ChartTypeConverter))]
	internal class baseChartMargin
	{
        /// <summary>
        /// Leaves every side at -1 (unset) and no owner.
        /// </summary>
        public baseChartMargin()
        {
        }
		internal baseChartMargin(baseChartRect owner)
		{
			this._owner = owner;
		}
		/// <summary>
		/// Sets all four sides to the same value.
		/// </summary>
		public baseChartMargin(int value)
		{
			this._top = value;
			this._left = value;
			this._bottom = value;
			this._right = value;
		}
		/// <summary>
		/// The arguments run in the order top, left, bottom, right.
		/// </summary>
		public baseChartMargin(int vTop, int hLeft, int vBottom, int hRight)
		{
			this._top = vTop;
			this._left = hLeft;
			this._bottom = vBottom;
			this._right = hRight;
		}

		internal void SetOwner(baseChartRect owner)
		{
			this._owner = owner;
		}

		/// <summary>
		/// Receives NotifyChanges calls; when it is null, changes are not reported anywhere.
		/// </summary>
		private baseChartRect _owner;

		private int _top = -1;
		private int _left = -1;
		private int _bottom = -1;
		private int _right = -1;

		[System.Xml.Serialization.XmlAttribute()]
		[DefaultValue(-1)]
		public int Top
		{
			get { return this._top; }
			set
			{
				this._top = value;
				this.NotifyChanges();
			}
		}
		[System.Xml.Serialization.XmlAttribute()]
		[DefaultValue(-1)]
		public int Left
		{
			get { return this._left; }
			set
			{
				this._left = value;
				this.NotifyChanges();
			}
		}
		[System.Xml.Serialization.XmlAttribute()]
		[DefaultValue(-1)]
		public int Bottom
		{
			get { return this._bottom; }
			set
			{
				this._bottom = value;
				this.NotifyChanges();
			}
		}
		[System.Xml.Serialization.XmlAttribute()]
		[DefaultValue(-1)]
		public int Right
		{
			get { return this._right; }
			set
			{
				this._right = value;
				this.NotifyChanges();
			}
		}

		/// <summary>
		/// True only when every side is negative, meaning no side has been set.
		/// </summary>
		public bool isDefault
		{
			get
			{
				return this._top < 0 && this._bottom < 0 && this._left < 0 && this._right < 0;
			}
		}

		/// <summary>
		/// Overlays only the sides of value that are set (zero or more) and keeps this margin's
		/// other sides. For this as top 5 with the rest -1, and value as left 3 with the rest -1,
		/// the result is top 5 and left 3. Neither this method nor Apply calls NotifyChanges.
		/// </summary>
		public void Compose(baseChartMargin value)
		{
			if (value._top >= 0)
				this._top = value._top;
			if (value._bottom >= 0)
				this._bottom = value._bottom;
			if (value._left >= 0)
				this._left = value._left;
			if (value._right >= 0)
				this._right = value._right;
		}
		/// <summary>
		/// Copies all four sides, unset ones included, so any -1 side in value overwrites a set
		/// side here.
		/// </summary>
		public void Apply(baseChartMargin value)
		{
			this._top = value._top;
			this._left = value._left;
			this._bottom = value._bottom;
			this._right = value._right;
		}

		/// <summary>
		/// Forwards to the owner when one is set; otherwise does nothing.
		/// </summary>
		public void NotifyChanges()
		{
			if (this._owner != null)
            {
                this._owner.NotifyChanges();
            }
		}
	}
}
