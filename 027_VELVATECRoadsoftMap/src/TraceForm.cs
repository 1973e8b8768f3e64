/*
 * Shows the process-wide Trace output as a list inside a dockable console form. When the form is
 * shown, a nested TraceListener is added to Trace.Listeners. Every write is funnelled into a
 * single WriteLine, which passes the text to the UI thread and appends it to the list box. The
 * form closes itself when its ViewManager is disposed. Dispose removes and disposes the listener
 * and drops the ViewManager subscription.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map.Properties;
using VELVATEC.Roadsoft.Shared;
using System.Diagnostics;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Extensions;

#endregion

namespace VELVATEC.Roadsoft.Map
{
	public class TraceForm : RSLDCBaseDockableForm
	{
        /// <summary>
        /// All Write and WriteLine overloads end in WriteLine(message, category), so a plain Write
        /// still adds a whole new list item.
        /// </summary>
        private class TraceFormTraceListener : TimestampableTextWriterTraceListener
        {
            private TraceForm _ParentForm;

            public TraceFormTraceListener( TraceForm parentForm )
            {
                this._ParentForm = parentForm;
            }

			/// <summary>
			/// A null object is ignored here, before the UI marshalling is reached.
			/// </summary>
			public override void Write(object o)                            { if (o != null) this.WriteLine( o.ToString() ); }
			public override void Write(object o, string category)           { if (o != null) this.WriteLine( o.ToString(), category ); }
			public override void Write(string message)                      { this.WriteLine( message ); }
			public override void Write(string message, string category)     { this.WriteLine( message, category ); }
			public override void WriteLine(object o)                        { if (o != null) this.WriteLine( o.ToString() ); }
			public override void WriteLine(object o, string category)       { if (o != null) this.WriteLine( o.ToString(), category ); }
			public override void WriteLine(string message)                  { this.WriteLine( message, string.Empty ); }
			/// <summary>
			/// Trace can call this from any thread, so the list box is touched only inside the
			/// delegate given to DoOnUIThread. A category found in IgnoredCategories is dropped. An
			/// empty category shows the message alone; otherwise the line reads, for example,
			/// "MapForm : loaded". The last item is selected after each add, which keeps the newest
			/// line in view.
			/// </summary>
			public override void WriteLine(string message, string category)
			{
                this._ParentForm.DoOnUIThread(new MethodInvoker(() =>
                {
                    try
                    {
                        if (!this.IgnoredCategories.Contains(category))
                        {
                            var txt = string.IsNullOrEmpty(category) ? message : category + " : " + message;
                            this._ParentForm._TraceListbox.Items.Add(txt);
                            this._ParentForm._TraceListbox.SelectedIndex = this._ParentForm._TraceListbox.Items.Count - 1;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are reported to the user rather than rethrown, so a failed
                        // display does not escape back into the Trace call.
                        CommonUtils.DisplayException(ex, this._ParentForm);
                    }
                }), false);
			}
        }

		public TraceForm(ViewManager viewManager)
		{
			InitializeComponent();
		    _ViewManager = viewManager;

			// This subscription ties the form's lifetime to the view manager; Dispose removes it.
			_ViewManager.Disposed += _ViewManager_Disposed;
		}

		/// <summary>
		/// The listener is registered only once the form is shown. AutoFlush is a global Trace
		/// setting and stays on after this form closes.
		/// </summary>
		private void TraceForm_Shown(object sender, EventArgs e)
		{
			try
			{
				_Listener = new TraceFormTraceListener(this);
				Trace.AutoFlush = true;
				Trace.Listeners.Add(_Listener);
				// The form's Name is passed as the category, so this line appears as "TraceForm :
				// *** Trace Window Opened ... ***".
				Trace.WriteLine(
					"*** Trace Window Opened " + DateTime.Now.ToString() + " ***",
					this.Name
				);
			}
			catch (Exception ex)
			{ CommonUtils.DisplayException(ex, this); }
		}

		void _ViewManager_Disposed(object sender, EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch( Exception ex )
			{
				Trace.WriteLine(
					"Swallowed exception (" + ex.GetType().Name + ") trying to close this form: " + ex.ToString(),
					this.Name
				);
			}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The listener is removed before it is flushed and disposed, so the
                // swallowed-exception traces below go only to the remaining listeners. Each step
                // has its own try block, so one failure does not skip the steps after it.
                if( this._Listener != null )
				{
					try
					{
						Trace.Listeners.Remove(this._Listener);
					}
					catch( Exception ex )
					{
						Trace.WriteLine(
							"Swallowed exception (" + ex.GetType().Name + ") trying to Trace.Listeners.Remove(_Listener): " + ex.ToHumanReadableString(),
							typeof(TraceForm).Name
						);
					}

					try
					{
						this._Listener.Flush();
					}
					catch (Exception ex)
					{
						Trace.WriteLine(
							"Swallowed exception (" + ex.GetType().Name + ") trying to _Listener.Flush(): " + ex.ToHumanReadableString(),
							typeof(TraceForm).Name
						);
					}

					try
					{
						this._Listener.Dispose();
					}
					catch (Exception ex)
					{
						Trace.WriteLine(
							"Swallowed exception (" + ex.GetType().Name + ") trying to _Listener.Dispose(): " + ex.ToHumanReadableString(),
							typeof(TraceForm).Name
						);
					}
				}
				// Cleared even when any of the steps above failed.
				this._Listener = null;

                if (this._ViewManager != null)
                {
                    try
                    {
						this._ViewManager.Disposed -= _ViewManager_Disposed;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(
							"Swallowed exception (" + ex.GetType().Name + ") disconnecting from ViewManager.Disposed: " + ex.ToHumanReadableString(),
							typeof(TraceForm).Name
						);
                    }
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
			this._TraceListbox = new System.Windows.Forms.ListBox();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._TableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TraceListbox
			// 
			this._TraceListbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
			this._TraceListbox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TraceListbox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._TraceListbox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this._TraceListbox.HorizontalScrollbar = true;
			this._TraceListbox.ItemHeight = 14;
			this._TraceListbox.Location = new System.Drawing.Point(3, 3);
			this._TraceListbox.Name = "_TraceListbox";
			this._TraceListbox.Size = new System.Drawing.Size(663, 228);
			this._TraceListbox.TabIndex = 0;
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 1;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.Controls.Add(this._TraceListbox, 0, 0);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 2;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.Size = new System.Drawing.Size(669, 262);
			this._TableLayoutPanel.TabIndex = 1;
			// 
			// TraceForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(669, 262);
			this.Controls.Add(this._TableLayoutPanel);
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
			this.Icon = Resources.bug_icon;
			this.Name = "TraceForm";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
			this.Text = "Console";
			this.Shown += new System.EventHandler(this.TraceForm_Shown);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

        /// <summary>
        /// Owned through Dispose, which removes it from Trace.Listeners before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components;
		private TraceFormTraceListener _Listener;
		private ListBox _TraceListbox;
		private ViewManager _ViewManager;
		private TableLayoutPanel _TableLayoutPanel;
	}
}
