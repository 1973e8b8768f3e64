/*
 * Fills the scroll box with read-only rows for a shape. It adds every field with flag bit 8 that
 * its rule does not hide, then the join table's accepted columns, then the virtual area and length
 * fields when the parent shows them. All values use read-only text boxes, and bReadOnly makes
 * UpdateLayout leave extra space below the last row.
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
		public void InitiateFieldsForViewing( DRAROVEL_LayerVector _layer, DRAROVEL_Shape _shape, int _scaleFactor )
		{
			int order = 0;
			int i;
			DRAROVEL_FieldInfo fld;
			DRAROVEL_FieldRule rule;
			bool bool0;
			System.Data.DataTable oTable;
			DRAROVEL_ControlAttributes parent = Parent as DRAROVEL_ControlAttributes;

			if ( _layer.Viewer != null )
				oViewer = _layer.Viewer.Ref;
			else
				oViewer = null;

			oLayer      = _layer;
			oLayerName  = _layer.Name;
			oShape      = _shape;
			eLayout     = parent.LayoutType;
			bReadOnly   = true ;
			scaleFactor = _scaleFactor;

			SuspendLayout();

			addHeader();

			order = 0;
			for ( i = 0; i<=oLayer.Fields.Count-1 ; i++ )
			{
				fld = oLayer.FieldInfo(i);

				if ( ( fld.Flags & 8 ) == 0 )
					continue;

				rule = fld.Rules as DRAROVEL_FieldRule;

				if ( !parent.IgnoreFldxDefinition && ( rule != null ) )
				{
					// Only the MultiLine and Hidden modes matter here: MultiLine gives a tall box,
					// and Hidden drops the field.
					if ( ( rule.Values.Mode == DRAROVEL_FieldValuesMode.MultiLine ) )
						addTextBoxStd(i, fld, rule, true, ref order);
					else if ( rule.Values.Mode != DRAROVEL_FieldValuesMode.Hidden )
						addTextBoxStd(i, fld, rule, false, ref order);
				}
				else
				{
					rule = null;
					addTextBoxStd(i, fld, rule, false, ref order);
				}
			}
			bool0 = false;
			if ( !(bool0) && ( oLayer.JoinNET != null ) )
			{
				bool0 = true;

				oTable = (System.Data.DataTable) oLayer.JoinNET;
				for ( i = 0; i<=oTable.Columns.Count-1 ; i++ )
				{
					// Only columns whose data type JoinFieldInfo accepts get a row.
					if ( LorlaRel.RENNORIX.__Global.JoinFieldInfo(oTable.Columns[i].DataType) )
						addJoinNET(i, ref order);
				}
			}
			if ( parent.ShowVirtualFields )
			{
				addPredefined("GIS_AREA", ref order);
				addPredefined("GIS_LENGTH", ref order);
			}

			ResumeLayout(false);
		}
	}
}
#pragma warning restore 1591
