/*
 * Shows summary statistics over the layer's selected shapes: average, minimum, maximum and sum for
 * numeric fields, average, minimum and maximum for dates, and the share of true values for
 * Booleans. A first pass creates or finds one read-only box per statistic and records a function
 * code for it. A second pass accumulates each selected shape's values into slots in that same
 * order, and a last pass formats each slot into its box. The slot order is the only link between
 * the passes, so a field's slots are advanced even when its value is null.
 */
#pragma warning disable 1591

using System;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
	internal partial class T_ScrollBox : Panel
	{
		/// <summary>
		/// With _init, a new caption and box are added. Otherwise the existing box is found by its
		/// name (of the form valavg3), giving null when no such box exists.
		/// </summary>
		private TextBox getStatTextBox( bool _init, int _idx, DRAROVEL_FieldInfo _fld, String _func, int _order )
		{
			int i;
			Control ctrl;
			TextBox result = null;

			if ( _init )
				result = addTextBoxStat( _idx, _fld, _func, ref _order );
			else
			{
				for ( i = 0; i <= oPanelRight.Controls.Count - 1; i++ )
				{
					ctrl = oPanelRight.Controls[i];

					if ( ( ctrl is TextBox ) && ( ctrl.Name == setFieldNameStat( _idx, _func ) ) )
					{
						result = ctrl as TextBox;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// _init true builds the controls; false refreshes the existing ones in place.
		/// </summary>
		public void InitiateStatistics( DRAROVEL_LayerVector _layer,
									    bool _init
									   )
		{
			DRAROVEL_ControlAttributes parent;
			int order, i, j, cnt, count;
			DRAROVEL_FieldInfo fld;
			int[] funcs = null;
			double[] values = null;
			TextBox[] boxes = null;
			String[] formats = null;
			bool first;
			DRAROVEL_Shape shp;
			object val;
			String fmt;
			double dval;
			int ival;

			parent = Parent as DRAROVEL_ControlAttributes;

			if ( _layer.Viewer != null )
				oViewer = _layer.Viewer.Ref;
			else
				oViewer = null;

			oLayer     = _layer;
			oLayerName = _layer.Name;
			oShape     = null;

			// With nothing selected, the method returns before touching the header or the boxes,
			// leaving their previous contents.
			if ( oLayer.SelectedList.Count == 0 )
				return;

			eLayout = parent.LayoutType;

			if ( _init )
				addHeader();
			else
				setHeader();

			order = 0;
			cnt   = 0;

			// Four slots per field is the most any field type uses, so these arrays cannot
			// overflow; they are trimmed to the real count afterwards.
			Array.Resize( ref funcs, oLayer.Fields.Count * 4 );
			Array.Resize( ref boxes, oLayer.Fields.Count * 4 );

			for ( i = 0; i <= oLayer.Fields.Count - 1; i++ )
			{
				fld = oLayer.FieldInfo(i);

				if ( ( fld.Flags & 8 ) == 0 )
					continue;

				switch ( fld.FieldType )
				{
					case DRAROVEL_FieldType.Number:
					case DRAROVEL_FieldType.Float:
						// In the function codes, value 1 means divide by the selection count at
						// the end (an average) and value 2 means turn the result back into a date.
						// So 1 is a numeric average, 0 a plain number, 3 a date average and 2 a
						// plain date.
						funcs[cnt] = 1;
						boxes[cnt] = getStatTextBox( _init, i, fld, "avg", order );
						cnt++;
						funcs[cnt] = 0;
						boxes[cnt] = getStatTextBox( _init, i, fld, "min", order );
						cnt++;
						funcs[cnt] = 0;
						boxes[cnt] = getStatTextBox( _init, i, fld, "max", order );
						cnt++;
						funcs[cnt] = 0;
						boxes[cnt] = getStatTextBox( _init, i, fld, "sum", order );
						cnt++;
						break;

					case DRAROVEL_FieldType.Date:
						funcs[cnt] = 3;
						boxes[cnt] = getStatTextBox( _init, i, fld, "avg", order );
						cnt++;
						funcs[cnt] = 2;
						boxes[cnt] = getStatTextBox( _init, i, fld, "min", order );
						cnt++;
						funcs[cnt] = 2;
						boxes[cnt] = getStatTextBox( _init, i, fld, "max", order );
						cnt++;
						break;

					case DRAROVEL_FieldType.Boolean:
						funcs[cnt] = 1;
						boxes[cnt] = getStatTextBox( _init, i, fld, "avg", order );
						cnt++;
						break;
				}
			}

			Array.Resize( ref funcs, cnt );
			Array.Resize( ref boxes, cnt );
			Array.Resize( ref values, cnt );
			Array.Resize( ref formats, cnt );
			// seeded records whether each min or max slot has received a value yet.
			bool[] seeded = new bool[cnt];

			first = true;

			for ( j = 0; j <= oLayer.SelectedList.Count - 1; j++ )
			{
				shp = oLayer.GetShape( oLayer.SelectedList[j] );

				// A shape missing from the layer is looked up in its parent vector layer; a shape
				// found in neither is skipped.
				if ( ( shp == null ) && ( oLayer.ParentLayer != null ) &&
				     ( oLayer.ParentLayer is DRAROVEL_LayerVector ) )
					shp = ( oLayer.ParentLayer as DRAROVEL_LayerVector ).GetShape( oLayer.SelectedList[j] );

				if ( shp == null )
					continue;

				try
				{
					cnt = 0;

					for ( i = 0; i <= oLayer.Fields.Count - 1; i++ )
					{
						fld = oLayer.FieldInfo(i);

						if ( ( fld.Flags & 8 ) == 0 )
							continue;

						val = shp.GetField( fld.NewName );

						if ( LorlaRel.RTL.__Global.VarIsNull( val ) )
						{
							// A null value skips past the field's slots, so the next field still
							// writes to its own slots.
							if ( ( fld.FieldType == DRAROVEL_FieldType.Number ) ||
							     ( fld.FieldType == DRAROVEL_FieldType.Float ) )
								cnt += 4;
							else if ( fld.FieldType == DRAROVEL_FieldType.Date )
								cnt += 3;
							else if ( fld.FieldType == DRAROVEL_FieldType.Boolean )
								cnt += 1;
							continue;
						}

						if ( fld.Rules != null )
							fmt = ( fld.Rules as DRAROVEL_FieldRule ).ValueFormat;
						else
							fmt = "";

						switch ( fld.FieldType )
						{
							case DRAROVEL_FieldType.Number:
							case DRAROVEL_FieldType.Float:
								dval = LorlaRel.RTL.__Global.VarToDouble( val );

								// first is cleared after the first shape, not the first non-null
								// value. A null in the first shape leaves its average and sum slots
								// at zero; min and max start from the first non-null value.
								values[cnt]  = first ? dval : values[cnt] + dval;
								formats[cnt] = fmt;
								cnt++;
								values[cnt]  = !seeded[cnt] ? dval : Math.Min( values[cnt], dval );
								seeded[cnt] = true;
								formats[cnt] = fmt;
								cnt++;
								values[cnt]  = !seeded[cnt] ? dval : Math.Max( values[cnt], dval );
								seeded[cnt] = true;
								formats[cnt] = fmt;
								cnt++;
								values[cnt]  = first ? dval : values[cnt] + dval;
								formats[cnt] = fmt;
								cnt++;
								break;

							case DRAROVEL_FieldType.Date:
								dval = LorlaRel.RTL.__Global.VarToDouble( val );

								values[cnt]  = first ? dval : values[cnt] + dval;
								formats[cnt] = fmt;
								cnt++;
								values[cnt]  = !seeded[cnt] ? dval : Math.Min( values[cnt], dval );
								seeded[cnt] = true;
								formats[cnt] = fmt;
								cnt++;
								values[cnt]  = !seeded[cnt] ? dval : Math.Max( values[cnt], dval );
								seeded[cnt] = true;
								formats[cnt] = fmt;
								cnt++;
								break;

							case DRAROVEL_FieldType.Boolean:
								// True counts as 1 and false as 0, so the average is the share of
								// true values: 3 true out of 4 selected gives 0.75.
								if ( LorlaRel.RTL.__Global.VarToBoolean( val ) )
									ival = 1;
								else
									ival = 0;

								values[cnt]  = first ? ival : values[cnt] + ival;
								formats[cnt] = fmt;
								cnt++;
								break;
						}
					}
				}
				finally
				{
					first = false;
				}
			}

			// The divisor is the full selection count, including shapes skipped above and shapes
			// whose value was null. For example, values 2, 5 and 8 over three shapes give avg 5,
			// min 2, max 8 and sum 15.
			count = oLayer.SelectedList.Count;

			for ( i = 0; i <= cnt - 1; i++ )
			{
				if ( ( funcs[i] & 2 ) == 0 )
				{
					if ( ( funcs[i] & 1 ) != 0 )
					{
						if ( formats[i] == "" )
							boxes[i].Text = LorlaRel.RTL.__Global.FloatToStr( values[i] / count );
						else
							boxes[i].Text = LorlaRel.RTL.__Global.Format( formats[i], new object[] { values[i] / count } );
					}
					else if ( formats[i] == "" )
						boxes[i].Text = LorlaRel.RTL.__Global.FloatToStr( values[i] );
					else
						boxes[i].Text = LorlaRel.RTL.__Global.Format( formats[i], new object[] { values[i] } );
				}
				else
				{
					// Dates were accumulated as doubles. DateTime.FromOADate turns the average or
					// the extreme back into a date, which is converted with type code 7 and shown
					// as a string.
					if ( ( funcs[i] & 1 ) != 0 )
						boxes[i].Text = LorlaRel.RTL.__Global.VarToString(
						                  LorlaRel.RTL.__Global.VarAsType( DateTime.FromOADate( values[i] / count ), 7 ) );
					else
						boxes[i].Text = LorlaRel.RTL.__Global.VarToString(
						                  LorlaRel.RTL.__Global.VarAsType( DateTime.FromOADate( values[i] ), 7 ) );
				}
			}
		}
	}
}
#pragma warning restore 1591
