namespace LorlaRel.RENNORIX.PVL
{
	using System ;
	using System.Windows ;
	using LorlaRel.RTL ;

	using LorlaRel.RENNORIX;
		/// <summary>
		/// Object representing DRAROVEL_PvlModal class.
		/// </summary>
	public abstract class DRAROVEL_PvlModal : DRAROVEL_BaseObject
	{
		 internal DRAROVEL_PvlModal newFormInstance;
		 internal DRAROVEL_PvlModal masterInstance;
		 internal bool selfFormInstance;
		 internal System.Object content;
		 ///<summary>
		 ///  Platform form object.
		 ///</summary>
		 public System.Object oForm;
		 ///<summary>
		 ///  Result of the last modal display.
		 ///</summary>
		 public DRAROVEL_PvlModalResult oLastModalResult;

		 ///<summary>
		 ///  Create an instance together with its own form instance.
		 ///</summary>
		 /// <param name="_owner">
		 /// owner object of the form
		 ///</param>
		 public DRAROVEL_PvlModal( System.Object _owner )
		 {
		 	// The platform context builds the form object for this dialog. Every property and most
		 	// methods below forward to it, so it must exist before anything else in the
		 	// constructor runs.
		 	newFormInstance = DRAROVEL_PvlContext.MetaClass.Instance.InitializeForm( _owner, this );
		 	// This back-link lets the platform form reach the dialog that owns it. Only an owned
		 	// form gets a master; the borrowed form in the other constructor has it cleared.
		 	newFormInstance.masterInstance = this;
		 	// Marks the form as owned, which makes doDestroy free it.
		 	selfFormInstance = true;
		 	// The form's creation hook runs before this object's own DoCreate, so overrides of
		 	// DoCreate can already use FormInstance and its buttons.
		 	FormInstance.DoCreate();
		 	DoCreate();
		 }

		 ///<summary>
		 ///  Create an instance which uses the passed form instance.
		 ///</summary>
		 /// <param name="_owner">
		 /// owner object of the form
		 ///</param>
		 /// <param name="_self">
		 /// form instance to be used
		 ///</param>
		 public DRAROVEL_PvlModal( System.Object _owner, DRAROVEL_PvlModal _self )
		 {
		 	// The passed instance is used as is. A null _self throws NullReferenceException on the
		 	// next line.
		 	newFormInstance = _self;
		 	// A borrowed form has no master. MasterInstance returns null for it.
		 	newFormInstance.masterInstance = null;
		 	// Not owned, so doDestroy leaves the form alive. Unlike the one-argument constructor,
		 	// no DoCreate hook runs here.
		 	selfFormInstance = false;
		 }

		 ///<summary>
		 ///  Raised when OK button is pressed.<para></para>
		 ///  <para>Example.</para>
		 ///  The modal window shows 
		 ///  a tif file. Width Will be calculated by aspect ratio to height of the modal	  
		 /// 
		 ///  <code>
		 /// procedure cmdSelectOutImageClick( Sender    : TObject );
		 /// var
		 /// dlg : DRAROVEL_PvlModalSaveDialog ; 
		 /// begin
		 /// dlg := DRAROVEL_PvlModalSaveDialog.Create ;
		 /// dlg.Title      := 'Select image location';
		 /// dlg.Filter     := 'TIFF images|*.tif';
		 /// dlg.DefaultExt := '.tif';
		 /// dlg.OnAccept   := onSelectOutImageAccept;
		 /// dlg.ShowModal;
		 /// end;
		 /// 
		 /// procedure onSelectOutImageAccept( _sender : TObject; 
		 /// 					   _option : Integer );
		 /// var
		 /// s : String ;
		 /// begin
		 /// s := DRAROVEL_PvlModalSaveDialog(_sender).GetFirstResult;
		 /// //----------------set default values------------------
		 /// edOutImage.Text := s;
		 /// if picOutImage.Image = nil then
		 /// if s <> '' then
		 /// begin
		 /// //---------- View the selected image----------
		 /// picOutImage.Image.LoadFromFile( s );
		 /// picOutImage.Height := 308 ;
		 /// picOutImage.Width := Trunc(picOutImage.Height * (picOutImage.Image.Width /
		 /// picOutImage.Image.Height)) ; //AspectRatio
		 /// end   ;
		 /// end;
		 /// </code>		  		 
		 ///</summary>
		 public virtual void btnOKClick( object _sender )
		 {
		 }

		 ///<summary>
		 ///  Raised when Cancel button is pressed.<para></para>
		 ///  <para>Example.</para>
		 ///  
		 ///  <code>
		 /// procedure cancelBtnClick( Sender : TObject );
		 /// begin
		 /// // user has pressed the Cancel button
		 /// ModalResult := 0;
		 /// end;
		 /// </code>		  		 
		 ///</summary>
		 public virtual void btnCancelClick( object _sender )
		 {
		 }

		 ///<summary>
		 ///  Raised when Help button is pressed.<para></para>
		 ///</summary>
		 public virtual void btnHelpClick( object _sender )
		 {
		 }

		 #region fget / fset

		 ///<summary>
		 ///  Name of the component. <para></para>
		 ///  <para>Example.</para>
		 ///  <code>
		 /// DRAROVEL_PvlModal newForm = new DRAROVEL_PvlModal();
		 /// newForm.Caption = "This is example form";
		 /// newForm.ShowModal();
		 ///
		 /// string formName = newForm.Name; // formName hold name of form
		 /// // create form from .PRO file
		 /// DRAROVEL_PvlModal crtdForm = DRAROVEL_PvlModal.CreateFromDefinition(
		 /// "D:/demos/rennorix/cs/CreateFromDefinition/demo/viewerform.pro", null);
		 /// formName = crtdForm.Name; // formName hold name of form
		 ///
		 /// //(if the modal form component is not a visual control (e.g. DRAROVEL_PvlModal, DRAROVEL_PvlModalProgressDialog)
		 /// this attribute will be set to names from the .pro file))</code>
		 ///</summary>
		 protected internal virtual string fget_Name(
		 )
		 {
                 var self = this;
		 	// The name lives on the form, so a borrowed form shares its name with every dialog
		 	// that wraps it.
		 	return self.FormInstance.Name ;
		 }
		 protected internal virtual void fset_Name( string _value
		 )
		 {
                 var self = this ;
		 	// This writes through to the form. Any other wrapper of the same form sees the change.
		 	self.FormInstance.Name = _value;
		 }

		 ///<summary>
		 ///  Gets or sets current caption of the Modal component (form). <para></para>
		 ///  <para>Example.</para>
		 ///  <code>
		 /// // create modal form from form definition file
		 /// DRAROVEL_PvlModal crtdForm = DRAROVEL_PvlModal.CreateFromDefinition(
		 /// "D:/demos/rennorix/cs/CreateFromDefinition/demo/viewerform.pro", null);
		 ///
		 /// crtdForm.Caption = "This is example form";
		 /// crtdForm.ShowModal();</code>
		 ///</summary>
		 protected internal virtual string fget_Caption(
		 )
		 {
                 var self = this;
		 	// The caption is read from the form object, not cached here.
		 	return self.FormInstance.Caption;
		 }
		 protected internal virtual void fset_Caption( string _value
		 )
		 {
                 var self = this ;
		 	// The caption is written straight to the form.
		 	self.FormInstance.Caption = _value;
		 }

		 ///<summary>
		 ///  Gets or sets height of a client area. <para></para>
		 ///  <para>Example.</para>
		 ///  <code>
		 /// DRAROVEL_PvlModal newForm = new DRAROVEL_PvlModal();
		 /// newForm.Caption = "This is example form";     // sets caption of newForm
		 /// newForm.ClientHeight = 300;                    // sets height of client area to 300
		 /// newForm.ClientWidth = 200;                     // sets width of client area to 200
		 /// newForm.ShowModal();</code>
		 ///</summary>
		 protected internal virtual int fget_ClientHeight(
		 )
		 {
                 var self = this;
		 	// The client height is reported by the form, in the units the form uses.
		 	return self.FormInstance.ClientHeight;
		 }
		 protected internal virtual void fset_ClientHeight( int _value
		 )
		 {
                 var self = this ;
		 	// Set before ShowModal, this decides the initial client height, for example 300 in the
		 	// documented sample.
		 	self.FormInstance.ClientHeight = _value ;
		 }

		 ///<summary>
		 ///  Gets or sets width of a client area. <para></para>
		 ///  <para>Example.</para>
		 ///  <code>
		 /// DRAROVEL_PvlModal newForm = new DRAROVEL_PvlModal();
		 /// newForm.Caption = "This is example form";      // sets caption of newForm
		 /// newForm.ClientHeight = 300;                    // sets height of client area to 300
		 /// newForm.ClientWidth = 200;                     // sets width of client area to 200
		 /// newForm.ShowModal();</code>
		 ///</summary>
		 protected internal virtual int fget_ClientWidth(
		 )
		 {
                 var self = this;
		 	return self.FormInstance.ClientWidth;
		 }
		 protected internal virtual void fset_ClientWidth( int _value
		 )
		 {
                 var self = this ;
		 	// The sample pairs ClientWidth 200 with ClientHeight 300, giving a 200 by 300 client
		 	// area.
		 	self.FormInstance.ClientWidth = _value ;
		 }

		 ///<summary>
		 ///  Defines if window should be displayed right to left.
		 ///</summary>
		 protected internal virtual bool fget_RightToLeft(
		 )
		 {
                 var self = this;
		 	// This is read-only here. The layout direction is decided by the form.
		 	return self.FormInstance.RightToLeft;
		 }

		 ///<summary>
		 ///  Contain information about PPI (screen Pixels Per Inch) on which component is
		 ///  created.
		 ///</summary>
		 protected internal virtual int fget_PPI(
		 )
		 {
                 var self = this;
		 	// This is the PPI of the screen the form was created on, for example 96 at normal
		 	// scaling.
		 	return self.FormInstance.PPI;
		 }

		 ///<summary>
		 ///  Changed screen PPI to 96 (original) and return fixed value.
		 ///</summary>
		 protected internal virtual float fget_PPIFix(
		 )
		 {
                 var self = this;
		 	// The value is computed by the form relative to a 96 PPI base.
		 	return self.FormInstance.PPIFix;
		 }

		 ///<summary>
		 ///  Contain Dpi information of screen.
		 ///</summary>
		 protected internal virtual float fget_CanvasScale(
		 )
		 {
                 var self = this;
		 	// The scale is supplied by the form. Nothing here converts or caches it.
		 	return self.FormInstance.CanvasScale;
		 }

		 ///<summary>
		 ///  Returns OK button. <para></para>
		 ///  <para>Example.</para>
		 ///  To hide Ok button add the code below to FormShow event
		 /// 
		 ///  <code>
		 /// procedure FormShow( Sender : TObject );
		 /// begin
		 /// FormInstance.btnOK.Visible := False ;
		 /// end ;
		 /// </code>
		 /// To change caption of the button at the form creation:
		 ///  <code>
		 /// procedure FormCreate( Sender : TObject );
		 /// begin
		 /// FormInstance.btnOk.Caption := 'Confirm';
		 /// end;
		 /// </code>		  		 
		 ///</summary>
		 protected internal virtual DRAROVEL_PvlModalButton fget_btnOK(
		 )
		 {
                 var self = this;
		 	// This returns the form's own button object, so changing Visible or Caption on it
		 	// affects the shown dialog.
		 	return self.FormInstance.btnOK;
		 }

		 ///<summary>
		 ///  Returns CANCEL button. <para></para>
		 ///  <para>Example.</para>
		 ///  To hide Cancel button add the code below to FormShow event
		 /// 
		 ///  <code>
		 /// procedure FormShow( Sender : TObject );
		 /// begin
		 /// FormInstance.btnCancel.Visible := False;
		 /// end;
		 /// </code>
		 /// to change caption of the button at the form creation
		 ///  <code>
		 /// procedure FormCreate( Sender : TObject );
		 /// begin
		 /// FormInstance.btnCancel.Caption := 'Abort';
		 /// end;
		 /// </code>		  		 
		 ///</summary>
		 protected internal virtual DRAROVEL_PvlModalButton fget_btnCancel(
		 )
		 {
                 var self = this;
		 	// This is the same object the form shows, so changes to it appear in the dialog.
		 	return self.FormInstance.btnCancel;
		 }

		 ///<summary>
		 ///  Returns HELP button. <para></para>
		 ///  <para>Example.</para>
		 ///  To display Help button add the code below to FormShow event
		 /// 
		 ///  <code>
		 /// procedure FormShow( Sender : TObject );
		 /// begin
		 /// if FormInstance.btnHelp.Visible = False  then
		 /// FormInstance.btnHelp.Visible := True ;
		 /// end;
		 /// 
		 /// To change caption of the Help button add following code to FormCreate event:
		 /// 
		 /// procedure FormCreate( Sender : TObject );
		 /// begin
		 /// FormInstance.btnHelp.Caption := 'Explain';
		 /// end;
		 /// </code>		  		 
		 ///</summary>
		 protected internal virtual DRAROVEL_PvlModalButton fget_btnHelp(
		 )
		 {
                 var self = this;
		 	// The Help button may start hidden. The documented sample makes it visible in
		 	// FormShow.
		 	return self.FormInstance.btnHelp;
		 }

		 ///<summary>
		 ///  Allow registration of methods.
		 ///</summary>
		 protected internal virtual DRAROVEL_HelpEvent fget_evnOnHelp(
		 )
		 {
                 var self = this;
		 	// The help handler is stored on the form, so all wrappers of one form share it.
		 	return self.FormInstance.evnOnHelp;
		 }
		 protected internal virtual void fset_evnOnHelp( DRAROVEL_HelpEvent _value
		 )
		 {
                 var self = this ;
		 	// Assigning replaces the form's handler, and assigning null removes it.
		 	self.FormInstance.evnOnHelp = _value ;
		 }
		 #endregion fget/fset

		 ///<summary>
		 ///  Raised when OnInitForm virtual method or OnInitForm event called.
		 ///</summary>
		 public virtual void DoInitForm(
		 )
		 {
		 }

		 ///<summary>
		 ///  Raised when DoUpdateGUI virtual method or OnUpdateGUI event called.
		 ///</summary>
		 public virtual void DoUpdateGUI(
		 )
		 {
                 var self = this;
                 // Unlike the other Do* hooks, which are empty here, this one forwards to the
                 // form. An override that skips the base call stops the form's GUI update.
                 self.FormInstance.DoUpdateGUI();
		 }

		 ///<summary>
		 ///  Raised when DoInitButtons virtual method or OnInitButtons event called.
		 ///</summary>
		 public virtual void DoInitButtons(
		 )
		 {
		 }

		 ///<summary>
		 ///  Raised when DoInitControls virtual method or OnInitControls.
		 ///</summary>
		 public virtual void DoInitControls(
		 )
		 {
		 }

		 ///<summary>
		 ///  Raised when DoAfterPPIChanged virtual method or OnAfterPPIChanged event called.
		 ///</summary>
		 public virtual void DoAfterPPIChanged(
		 )
		 {
		 }

		 ///<summary>
		 ///  Raised "OnAfterShow" event  when FormInstance is shown.
		 ///</summary>
		 public virtual void DoShowForm(
		 )
		 {
		 }

		 /// <summary>
		 ///  Shows form. When the form is being closed invokes passed action.
		 /// </summary>
		 /// <param name="_proc">
		 /// called when user accepted the dialog, can be null
		 ///</param>
		 /// <param name="_free">
		 /// if true the instance of the dialog will be removed from the memory after _proc has
		 /// been called, otherwise it will stay in the memory
		 ///</param>
		 public virtual DRAROVEL_PvlModalResult DoShowModal(
			 System . Action<DRAROVEL_PvlModalResult> _proc ,
			 bool _free
		 )
		 {
                 var self = this;
		 	// Display and the result both come from the form. _proc may be null, and _free decides
		 	// whether the dialog is released after _proc has run.
		 	return self.FormInstance.DoShowModal(_proc, _free);
		 }

		 ///<summary>
		 ///  Raised "OnAfterCreate" event when FormInstance is created.
		 ///</summary>
		 public virtual void DoCreate(
		 )
		 {
		 }

		 ///<summary>
		 ///  Redraw a control.
		 ///</summary>
		 public virtual void DoRedraw(
		 )
		 {
		 }

		 ///<summary>
		 ///  Lock window.
		 ///</summary>
		 public virtual void LockWindow(
		 )
		 {
                 var self = this;
                 // Locking is done by the form. Each LockWindow call should be matched by an
                 // UnlockWindow call.
                 self.FormInstance.LockWindow();
		 }

		 ///<summary>
		 ///  Unlock window.
		 ///</summary>
		 public virtual void UnlockWindow(
		 )
		 {
                 var self = this;
                 // Counterpart of LockWindow. It forwards to the same form object.
                 self.FormInstance.UnlockWindow();
		 }

		 ///<summary>
		 ///  Modal Form instance.
		 ///</summary>
        public DRAROVEL_PvlModal FormInstance {
            get {
                // This is null only if the form factory returned null. In that case every
                // forwarding member throws NullReferenceException.
                return newFormInstance;
            }
        }

		 ///<summary>
		 ///  Master instance of the modal form.
		 ///</summary>
        public DRAROVEL_PvlModal MasterInstance {
            get {
                // This is the dialog that created this form, or null for a form passed in from
                // outside.
                return masterInstance;
            }
        }

		 ///<summary>
		 ///  Store content parsed from pvl/declarations and can be changed by the developer.
		 ///  <para></para>
		 ///  <para>Example.</para>
		 ///  <code>
		 /// DRAROVEL_PvlModal crtdForm = DRAROVEL_PvlModal.CreateFromDefinition(
		 /// "D:/demos/rennorix/cs/CreateFromDefinition/demo/viewerform.pro", null);
		 /// crtdForm.Content = "This is example form";  // the content is a string now
		 /// string content = (string)crtdForm.Content;  // cast content to string
		 /// crtdForm.ShowModal();</code>
		 ///</summary>
        public System . Object Content {
            get {
                return content;
            }
            set {
                // This value is stored here and not forwarded to the form. Any object is accepted,
                // and callers cast it back themselves.
                content = value;
            }
        }

		 ///<summary>
		 ///  Name of the component. <para></para>
		 ///  <para>Example.</para>
		 ///  <code>
		 /// DRAROVEL_PvlModal newForm = new DRAROVEL_PvlModal();
		 /// newForm.Caption = "This is example form";
		 /// newForm.ShowModal();
		 ///
		 /// string formName = newForm.Name; // formName hold name of form
		 /// // create form from .PRO file
		 /// DRAROVEL_PvlModal crtdForm = DRAROVEL_PvlModal.CreateFromDefinition(
		 /// "D:/demos/rennorix/cs/CreateFromDefinition/demo/viewerform.pro", null);
		 /// formName = crtdForm.Name; // formName hold name of form
		 ///
		 /// //(if the modal form component is not a visual control (e.g. DRAROVEL_PvlModal, DRAROVEL_PvlModalProgressDialog)
		 /// this attribute will be set to names from the .pro file))</code>
		 ///</summary>
		public string Name {
			get {
				// This goes through the virtual getter, so subclasses can change how the name is
				// read.
				return fget_Name() ;
			}
			set {
				// This goes through the virtual setter, so subclasses can intercept a name change.
				fset_Name( value ) ;
			}
		}

		 ///<summary>
		 ///  Gets or sets current caption of the Modal component (form). <para></para>
		 ///  <para>Example.</para>
		 ///  <code>
		 /// // create modal form from form definition file
		 /// DRAROVEL_PvlModal crtdForm = DRAROVEL_PvlModal.CreateFromDefinition(
		 /// "D:/demos/rennorix/cs/CreateFromDefinition/demo/viewerform.pro", null);
		 ///
		 /// crtdForm.Caption = "This is example form";
		 /// crtdForm.ShowModal();</code>
		 ///</summary>
		public string Caption {
			get {
				// This uses the virtual getter, which reads from the form by default.
				return fget_Caption() ;
			}
			set {
				// This uses the virtual setter, which writes to the form by default.
				fset_Caption( value ) ; 
			}
		}

		 ///<summary>
		 ///  Gets or sets height of a client area. <para></para>
		 ///  <para>Example.</para>
		 ///  <code>
		 /// DRAROVEL_PvlModal newForm = new DRAROVEL_PvlModal();
		 /// newForm.Caption = "This is example form";     // sets caption of newForm
		 /// newForm.ClientHeight = 300;                    // sets height of client area to 300
		 /// newForm.ClientWidth = 200;                     // sets width of client area to 200
		 /// newForm.ShowModal();</code>
		 ///</summary>
		public int ClientHeight {
			get {
				// This is routed through a virtual method that subclasses can override.
				return fget_ClientHeight() ;
			}
			set {
				// This is routed through a virtual method that subclasses can override.
				fset_ClientHeight( value ) ;
			}
		}

		 ///<summary>
		 ///  Gets or sets width of a client area. <para></para>
		 ///  <para>Example.</para>
		 ///  <code>
		 /// DRAROVEL_PvlModal newForm = new DRAROVEL_PvlModal();
		 /// newForm.Caption = "This is example form";      // sets caption of newForm
		 /// newForm.ClientHeight = 300;                    // sets height of client area to 300
		 /// newForm.ClientWidth = 200;                     // sets width of client area to 200
		 /// newForm.ShowModal();</code>
		 ///</summary>
		public int ClientWidth {
			get {
				// This is routed through a virtual method that subclasses can override.
				return fget_ClientWidth() ;
			}
			set {
				// This is routed through a virtual method that subclasses can override.
				fset_ClientWidth( value ) ;
			}
		}

		 ///<summary>
		 ///  Defines if window should be displayed right to left.
		 ///</summary>
		public bool RightToLeft {
			get {
				return fget_RightToLeft() ;
			}
		}

		 ///<summary>
		 ///  Contain information about PPI (screen Pixels Per Inch) on which component is
		 ///  created.
		 ///</summary>
		public int PPI {
			get {
				return fget_PPI() ;
			}
		}

		 ///<summary>
		 ///  Changed screen PPI to 96 (original) and return fixed value.
		 ///</summary>
		public float PPIFix {
			get {
				return fget_PPIFix() ;
			}
		}

		 ///<summary>
		 ///  Contain Dpi information of screen.
		 ///</summary>
		public float CanvasScale {
			get {
				return fget_CanvasScale() ;
			}
		}

		 ///<summary>
		 ///  Returns OK button. <para></para>
		 ///  <para>Example.</para>
		 ///  To hide Ok button add the code below to FormShow event
		 /// 
		 ///  <code>
		 /// procedure FormShow( Sender : TObject );
		 /// begin
		 /// FormInstance.btnOK.Visible := False ;
		 /// end ;
		 /// </code>
		 /// To change caption of the button at the form creation:
		 ///  <code>
		 /// procedure FormCreate( Sender : TObject );
		 /// begin
		 /// FormInstance.btnOk.Caption := 'Confirm';
		 /// end;
		 /// </code>		  		 
		 ///</summary>
		public DRAROVEL_PvlModalButton btnOK {
			get {
				return fget_btnOK() ;
			}
		}

		 ///<summary>
		 ///  Returns CANCEL button. <para></para>
		 ///  <para>Example.</para>
		 ///  To hide Cancel button add the code below to FormShow event
		 /// 
		 ///  <code>
		 /// procedure FormShow( Sender : TObject );
		 /// begin
		 /// FormInstance.btnCancel.Visible := False;
		 /// end;
		 /// </code>
		 /// to change caption of the button at the form creation
		 ///  <code>
		 /// procedure FormCreate( Sender : TObject );
		 /// begin
		 /// FormInstance.btnCancel.Caption := 'Abort';
		 /// end;
		 /// </code>		  		 
		 ///</summary>
		public DRAROVEL_PvlModalButton btnCancel {
			get {
				return fget_btnCancel() ;
			}
		}

		 ///<summary>
		 ///  Returns HELP button. <para></para>
		 ///  <para>Example.</para>
		 ///  To display Help button add the code below to FormShow event
		 /// 
		 ///  <code>
		 /// procedure FormShow( Sender : TObject );
		 /// begin
		 /// if FormInstance.btnHelp.Visible = False  then
		 /// FormInstance.btnHelp.Visible := True ;
		 /// end;
		 /// 
		 /// To change caption of the Help button add following code to FormCreate event:
		 /// 
		 /// procedure FormCreate( Sender : TObject );
		 /// begin
		 /// FormInstance.btnHelp.Caption := 'Explain';
		 /// end;
		 /// </code>		  		 
		 ///</summary>
		public DRAROVEL_PvlModalButton btnHelp {
			get {
				return fget_btnHelp() ;
			}
		}

		 ///<summary>
		 ///  Allow registration of methods.
		 ///</summary>
		public DRAROVEL_HelpEvent evnOnHelp {
			get {
				// This returns the form's current handler, which may be null.
				return fget_evnOnHelp() ;
			}

			set {
				// This replaces the handler on the form and does not add to it.
				fset_evnOnHelp( value ) ;
			}
		}


		/// <summary>
		/// Metaobject providing access to class methods and fields.
		/// </summary>
		public class MetaClass
		{
			/// <summary>
			/// Instance of the Metaobject class.
			/// </summary>
			public static readonly DRAROVEL_PvlModal.MetaClass Instance ;

			/// <summary>
			/// The internal constructor of a DRAROVEL_PvlModal Metaobject class.
			/// </summary>
			protected internal MetaClass() { }

			 /// <summary>
			 /// Class constructor.
			 /// </summary>
			static MetaClass()
			{
				// This is the single shared descriptor, created once when MetaClass is first used.
				Instance = new DRAROVEL_PvlModal.MetaClass();
			}

			/// <summary>
			/// Get the actual type of the class. Due to polymorphism, the actual type can differ
			/// from the class type that is returned.
			/// </summary>
			/// <returns>
			/// System.Type for the actual class.
			/// </returns>
			public virtual System.Type ActualType()
			{
				// Subclass descriptors override this method, so the Type returned can be more
				// derived than DRAROVEL_PvlModal.
				return typeof( DRAROVEL_PvlModal);
			}

			/// <summary>
			/// Implicit conversion operator. Converts the DRAROVEL_PvlModal.MetaClass object to the
			/// corresponding System.Type object.
			/// </summary>
			/// <param name="aInst">Instance to be the given as the Target.</param>
			/// <returns>
			/// System.Type for the actual class.
			/// </returns>
			public static implicit operator System.Type( DRAROVEL_PvlModal.MetaClass aInst )
			{
				// A null descriptor throws NullReferenceException here.
				return aInst.ActualType();
			}

			/// <summary>
			/// Provide instance of DRAROVEL_PvlModal type given the passed argument which the instance
			/// for parent object and return the wrapper object for the PPI form.
			/// </summary>
			/// <param name="_owner">
			/// owner object for which PPI form has to be returned. The type is UI generic or platform
			/// native object.
			///</param>
			/// <returns>
			/// PPI form object corresponding to the passed _owner parameter.
			///</returns>
			public virtual System.Object @new(
				System.Object _owner
			)
			{
				// The base descriptor cannot build a form. A platform-specific descriptor must
				// override this method.
				throw new System.Exception( "abstract method" ) ;
			}

			/// <summary>
			/// Provide instance of DRAROVEL_PvlModal type given the passed argument which the instance
			/// for parent object and return the wrapper object for the PPI form.
			/// </summary>
			/// <param name="_owner">
			/// owner object for which PPI form has to be returned. The type is UI generic or platform
			/// native object.
			///</param>
			/// <param name="_self">
			/// PPI instance for itself.
			///</param>
			/// <returns>
			/// PPI form object corresponding to the passed _owner parameter.
			///</returns>
			public virtual System.Object @new(
				System.Object _owner ,
				LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModal _self
			)
			{
				// This throws like the one-argument overload unless it is overridden.
				throw new System.Exception( "abstract method" ) ;
			}
		}

		 public virtual DRAROVEL_PvlModal.MetaClass GetMetaClass() {
		 	// Subclasses override this method to return their own descriptor, so callers get the
		 	// dialog's real type.
		 	return DRAROVEL_PvlModal.MetaClass.Instance;
		 }

        /// <summary>
        /// Frees the form only when this object created it in the one-argument constructor. A form
        /// passed in through the two-argument constructor belongs to the caller and must survive
        /// this object.
        /// </summary>
        protected internal override void doDestroy( ) {
            if ( selfFormInstance  ) {
                // FreeObject takes a ref object, so the typed field is copied into a local and the
                // result is cast back. This lets whatever FreeObject leaves in the reference (for
                // example null) reach newFormInstance.
                object tmp = newFormInstance ;
                LorlaRel.RTL.__Global.FreeObject( ref tmp );
                newFormInstance = (DRAROVEL_PvlModal)tmp ;
            }
            // The base teardown runs last, after the owned form has been released.
            base.doDestroy();
        }

	}

} // end of namespace
