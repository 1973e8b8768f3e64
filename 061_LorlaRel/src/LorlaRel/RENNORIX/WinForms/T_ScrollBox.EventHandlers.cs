/*
 * Relays click, key and mouse events from the caption and value controls to the parent
 * DRAROVEL_ControlAttributes. It also builds the right-click menu and runs the add, modify and
 * delete field dialogs that the menu offers. doLabelMouseDown stores the clicked row's caption in
 * oField, and the modify and delete handlers pass that name to the layer. Each dialog handler
 * frees its form in finally and invalidates the parent after a confirmed change. validateTextBox
 * checks one control's text and colours the control by the result.
 */
#pragma warning disable 1591

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
	internal partial class T_ScrollBox : Panel
	{
		/// <summary>
		/// Each forwarder passes on the original control as the sender, tagged with the matching
		/// transferred event type.
		/// </summary>
		internal void doValueClick( object _sender, EventArgs _e )
		{
			( Parent as DRAROVEL_ControlAttributes ).raiseEvent( _sender, DRAROVEL_TransferredEventType.Click, _e );
		}

		internal void doValueKeyDown( object _sender, KeyEventArgs _e )
		{
			( Parent as DRAROVEL_ControlAttributes ).raiseEvent( _sender, DRAROVEL_TransferredEventType.KeyDown, _e );
		}

		internal void doValueKeyPress( object _sender, KeyPressEventArgs _e )
		{
			( Parent as DRAROVEL_ControlAttributes ).raiseEvent( _sender, DRAROVEL_TransferredEventType.KeyPress, _e );
		}

		internal void doValueKeyUp( object _sender, KeyEventArgs _e )
		{
			( Parent as DRAROVEL_ControlAttributes ).raiseEvent( _sender, DRAROVEL_TransferredEventType.KeyUp, _e );
		}

		internal void doLabelClick( object _sender, EventArgs _e )
		{
			( Parent as DRAROVEL_ControlAttributes ).raiseEvent( _sender, DRAROVEL_TransferredEventType.Click, _e );
		}

		internal void doLabelDoubleClick( object _sender, EventArgs _e )
		{
			( Parent as DRAROVEL_ControlAttributes ).raiseEvent( _sender, DRAROVEL_TransferredEventType.DoubleClick, _e );
		}

		/// <summary>
		/// Finds which row a right-click refers to. A label yields its own text. In the one-column
		/// layout, the header caption ("caption : number", or "number : caption" right-to-left) is
		/// reduced to the UID caption so callers can compare against it. For a click on a panel,
		/// rows are walked from the first field value down. With the first row at top 30 and
		/// heights of 23 and 23, Y 40 matches row 1 and Y 60 matches row 2. A click above the first
		/// row means the header; a click below all rows gives null.
		/// </summary>
		private String getClickedFieldName( object _sender, MouseEventArgs _e )
		{
			int i;
			int top;
			Label lbl;
			Control ctrl;
			String result = null;
			String uid = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_UID );

			if ( _sender is Label )
			{
				result = ( _sender as Label ).Text;

				if ( eLayout == DRAROVEL_LayoutType.OneColumn )
				{
					if ( this.RightToLeft == RightToLeft.Yes )
					{
						if ( result.Contains( " : " + uid ) )
							result = uid;
					}
					else if ( result.Contains( uid + " : " ) )
						result = uid;
				}
			}
			else
			{
				top = oPanelRight.Controls[1].Top;

				if ( _e.Y < top )
					result = uid;
				else
				{
					for ( i = 1; i <= oPanelLeft.Controls.Count - 1; i++ )
					{
						lbl  = oPanelLeft.Controls[i] as Label;
						ctrl = oPanelRight.Controls[i];

						if ( top + ctrl.Height >= _e.Y )
						{
							result = lbl.Text;
							break;
						}
						top += ctrl.Height;
					}
				}
			}

			return result;
		}

		internal void doLabelMouseDown( object _sender, MouseEventArgs _e )
		{
			DRAROVEL_ControlAttributes parent = Parent as DRAROVEL_ControlAttributes;
			String str;
			ToolStripMenuItem menuItem;

			// The event is forwarded first. oField is then cleared so that a name from an earlier
			// menu never reaches the modify or delete handlers.
			parent.raiseEvent( _sender, DRAROVEL_TransferredEventType.MouseDown, _e );

			oField = "";

			if ( _e.Button == MouseButtons.Right )
			{
				str = getClickedFieldName( _sender, _e );
				// The items are rebuilt on each right-click, because their handlers and enabled
				// state depend on the clicked row.
				oPopup.Items.Clear();

				// The restructure items appear only when the parent allows restructuring and is
				// not read-only, a shape is shown (not statistics), and the click was not on the
				// UID header.
				if ( parent.AllowRestructure && !parent.ReadOnly
				     && ( oShape != null )
				     && ( String.Compare( str,
				                          LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_UID ) ) != 0
				        )
				   )
				{
					oField = str;

					menuItem = new ToolStripMenuItem( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_MNUADD ) );
					oPopup.Items.Add( menuItem );
					menuItem.Click += new EventHandler( doAddField );

					menuItem = new ToolStripMenuItem( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_MNUMODIFY ) );
					oPopup.Items.Add( menuItem );
					// The virtual GIS_AREA and GIS_LENGTH rows cannot be modified or deleted;
					// their items stay disabled and get no handler.
					if ( isPredefined(str) )
						menuItem.Enabled = false;
					else
					{
						menuItem.Enabled = true;
						menuItem.Click += new EventHandler( doModifyField );
					}

					menuItem = new ToolStripMenuItem( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_MNUDELETE ) );
					oPopup.Items.Add( menuItem );
					if ( isPredefined(str) )
						menuItem.Enabled = false;
					else
					{
						menuItem.Enabled = true;
						menuItem.Click += new EventHandler( doDeleteField );
					}
					menuItem = new ToolStripMenuItem( "-" );
					oPopup.Items.Add( menuItem );
				}
				menuItem = new ToolStripMenuItem( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_MNUCOPYTOCLIPBOARD ) );
				oPopup.Items.Add( menuItem );
				menuItem.Click += new EventHandler( doCopyToClipboard );

				oPopup.Show( _sender as Control, new Point(_e.X, _e.Y) );
			}
		}

		internal void doLabelMouseMove( object _sender, MouseEventArgs _e )
		{
			( Parent as DRAROVEL_ControlAttributes ).raiseEvent( _sender, DRAROVEL_TransferredEventType.MouseMove, _e );
		}

		internal void doLabelMouseUp( object _sender, MouseEventArgs _e )
		{
			( Parent as DRAROVEL_ControlAttributes ).raiseEvent( _sender, DRAROVEL_TransferredEventType.MouseUp, _e );
		}

		/// <summary>
		/// Stores the caption column width in the parent as the inverse of UpdateLayout. A left
		/// panel 150 wide with a 3-pixel splitter gives 150 - 6 - (6 - 3) = 141.
		/// </summary>
		internal void doSplitterMoved( object _sender, EventArgs _e )
		{
			( Parent as DRAROVEL_ControlAttributes ).FieldNameColumnWidth = oPanelLeft.ClientRectangle.Width - 6 - (6 - oSplitter.Width);
		}

		/// <summary>
		/// Acts only when a shape is shown and restructuring is allowed. The form's XField carries
		/// the new name, type, width and decimals to AddField.
		/// </summary>
		internal void doAddField( object _sender, EventArgs _e )
		{
			DRAROVEL_ControlAttributesForm frm;
			object obj;

			if ( oShape == null )
				return;
			if ( !( Parent as DRAROVEL_ControlAttributes ).AllowRestructure )
				return;

			frm = new DRAROVEL_ControlAttributesForm();
			try
			{
				if ( frm.ShowAdd( oLayer, pOnHelp ) == DialogResult.OK )
				{
					oLayer.AddField( frm.XField.NewName, frm.XField.FieldType, frm.XField.NewWidth, frm.XField.NewDecimal );
					( Parent as DRAROVEL_ControlAttributes ).Invalidate();
				}
			}
			finally
			{
				obj = frm;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
			}
		}

		internal void doModifyField( object _sender, EventArgs _e )
		{
			DRAROVEL_ControlAttributesForm frm;
			object obj;

			if ( oShape == null )
				return;
			if ( !( Parent as DRAROVEL_ControlAttributes ).AllowRestructure )
				return;

			frm = new DRAROVEL_ControlAttributesForm();
			try
			{
				// oField holds the clicked label's text. addLabel takes that text from the rule
				// caption when one is set, otherwise from the field name.
				if ( frm.ShowModify( oLayer, oField, pOnHelp ) == DialogResult.OK )
				{
					oLayer.RenameField( oField, frm.XField.NewName, frm.XField.NewWidth, frm.XField.NewDecimal );
					( Parent as DRAROVEL_ControlAttributes ).Invalidate();
				}
			}
			finally
			{
				obj = frm;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
			}
		}

		internal void doDeleteField( object _sender, EventArgs _e )
		{
			DRAROVEL_ControlAttributesForm frm;
			object obj;

			if ( oShape == null )
				return;
			if ( !( Parent as DRAROVEL_ControlAttributes ).AllowRestructure )
				return;

			frm = new DRAROVEL_ControlAttributesForm();
			try
			{
				if ( frm.ShowDelete( oLayer, oField, pOnHelp ) == DialogResult.OK )
				{
					oLayer.DeleteField( oField );
					( Parent as DRAROVEL_ControlAttributes ).Invalidate();
				}
			}
			finally
			{
				obj = frm;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
			}
		}

		internal void doCopyToClipboard( object _sender, EventArgs _e )
		{
			CopyToClipboard();
		}

		/// <summary>
		/// Checks a control's text against the field's rule when the field has one and the parent
		/// does not ignore rules; otherwise it checks against the field type through checkValue.
		/// The background is painted with the valid or invalid colour, and on failure _msg receives
		/// the failing check's message.
		/// </summary>
		internal bool validateTextBox( Control _control, DRAROVEL_FieldValueCheckMode _mode, ref String _msg )
		{
			DRAROVEL_FieldInfo fld          ;
			DRAROVEL_FieldRule rule         ;
			bool     bool1              ;
			bool bool0 = true;
			bool1 = false;
			fld = oLayer.FieldInfo( getFieldId( _control.Name, ref bool1 ) );
			rule  = fld.Rules as DRAROVEL_FieldRule;
			if( (rule != null ) && (!( Parent as DRAROVEL_ControlAttributes ).IgnoreFldxDefinition ) )
			{
				if( !rule.Check( _control.Text, _mode, ref _msg ) )
					bool0 = false;
			}
			else
			{
				if (!checkValue(fld, _control.Text, _mode, ref _msg))
					bool0 = false;
			}
			if( bool0 == true )
				_control.BackColor = __Global.clValid();
			else
				_control.BackColor = __Global.clInvalid();

			return bool0;
		}
	}
}
#pragma warning restore 1591
