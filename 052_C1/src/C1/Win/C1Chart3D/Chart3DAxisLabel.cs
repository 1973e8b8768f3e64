/*
 * Holds one axis label as a text and a numeric axis position. Each setter stores its value and
 * then calls NotifyChanges from Notifier, which passes the change to the owner if one is set.
 * AxisValue and Value read and write the same field, so a change through either one shows in both.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;


namespace C1.Win.C1Chart3D
{
	/// <include file='doc\Chart3DAxisLabel.uex' path='docs/Chart3DAxisLabel.cs/class/*' />
	public class Chart3DAxisLabel : Notifier, ICloneable
	{
		double m_value;

		/// <summary>
		/// Copies only the text and the value. The copy is made with the parameterless constructor,
		/// so it has no owner and its later edits notify nobody until an owner is assigned.
		/// </summary>
		object ICloneable.Clone()
		{
			Chart3DAxisLabel lbl = new Chart3DAxisLabel();
			lbl.m_text = m_text;
			lbl.m_value = m_value;
			return lbl;
		}

		string m_text = "";

		public Chart3DAxisLabel()
		{
		}

		internal Chart3DAxisLabel(INotifyChanges owner) : base(owner)
		{
		}

		/// <summary>
		/// No owner is set here, so setters on a label built this way raise no notification until
		/// SetOwner is called.
		/// </summary>
		internal Chart3DAxisLabel(string text, double value)
		{
			m_text = text;
			m_value = value;
		}

		/// <include file='doc\Chart3DAxisLabel.uex' path='docs/Chart3DAxisLabel.Text/*' />
		[XmlAttribute]
		[LocalizedDescription("Label text")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				m_text = value;
				NotifyChanges();
			}
		}

		/// <exclude />
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute]
		[LocalizedDescription("Value on axis for this label")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public double AxisValue
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
				NotifyChanges();
			}
		}

        /// <summary>
        /// This property isn't relevant and exist here for backword capabilities only.
        /// Use <see cref="AxisValue"/> instead.
        /// 
        /// Gets or sets the label's axis value.
        /// </summary>
        [XmlAttribute]
        [LocalizedDescription("Value on axis for this label")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Value
        {
            // Shares m_value with AxisValue and is hidden from designer serialization, so the
            // value is written once, through AxisValue.
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
                NotifyChanges();
            }
        }

		/// <include file='doc\Chart3DAxisLabel.uex' path='docs/Chart3DAxisLabel.ToString/*' />
		public override string ToString()
		{
			// Value first, then text, joined by a comma. The value uses the current culture, so
			// 2.5 with text "High" gives "2.5,High" under a period-decimal culture and "2,5,High"
			// under a comma-decimal one.
			return m_value.ToString(CultureInfo.CurrentCulture) + "," + m_text;
		}
	}
}
