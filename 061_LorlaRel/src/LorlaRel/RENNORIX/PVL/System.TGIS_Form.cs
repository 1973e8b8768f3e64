/*
 * Backs a form with a WinForms window. The accessors read and write the TE6 window held in oForm,
 * calling checkForm first, and convert client sizes between logical units and pixels with PPIFix.
 * The constructor picks the parent control from the owner. ShowModal and Show record the mode in
 * isModal before handing over to fmg9, and DoCreate passes the opposite of isModal to NmgP.
 * MetaClass builds instances through either constructor.
 */
namespace LorlaRel.RENNORIX.PVL
{
	using System;

	using LorlaRel.RTL ;

	using Internal ;

	public partial class TGIS_Form : TGIS_PvlForm
	{
		protected internal override string fget_Name()
		{
			checkForm();
			return (oForm as TE6).Name;
		}

		protected internal override void fset_Name(string _value)
		{
			checkForm();
			(oForm as TE6).Name = _value;
		}

		protected internal override String fget_Caption()
		{
			checkForm();
			return (oForm as TE6).Text;
		}

		protected internal override void fset_Caption(String _value)
		{
			checkForm();
			(oForm as TE6).Text = _value;
		}

		protected internal override int fget_ClientHeight()
		{
			checkForm();
			// Pixels are divided by PPIFix: with PPIFix 1.5, a client height of 300 pixels reads
			// as 200, and the setter below turns 200 back into 300.
			return (int)LorlaRel.RTL.__Global.RoundS((oForm as TE6).ClientSize.Height / PPIFix);
		}

		protected internal override void fset_ClientHeight(int _value)
		{
			checkForm();
			System.Drawing.Size clientSize;
			clientSize = (oForm as TE6).ClientSize;
			// Only the height changes; the width is copied from the current client size, so it is
			// kept.
			clientSize.Height = (int)(LorlaRel.RTL.__Global.RoundS(_value * PPIFix));
			(oForm as TE6).ClientSize = clientSize;
		}

		protected internal override int fget_ClientWidth()
		{
			checkForm();
			return (int)LorlaRel.RTL.__Global.RoundS((oForm as TE6).ClientSize.Width / PPIFix);
		}

		protected internal override void fset_ClientWidth(int _value)
		{
			checkForm();
			System.Drawing.Size clientSize;
			clientSize = (oForm as TE6).ClientSize;
			clientSize.Width = (int)(LorlaRel.RTL.__Global.RoundS(_value * PPIFix));
			(oForm as TE6).ClientSize = clientSize;
		}

		protected internal override float fget_CanvasScale()
		{
			// Fixed at 1, independent of the window.
			return 1f;
		}

		protected internal override Int32 fget_PPI()
		{
			checkForm();
			// Unlike the other accessors, this one casts oForm to PvlFormWindow rather than TE6.
			return (oForm as PvlFormWindow).CmNu;
		}

		protected internal override float fget_PPIFix()
		{
			checkForm();
			return (oForm as PvlFormWindow).smN4;
		}

		protected internal override bool fget_RightToLeft()
		{
			checkForm();
			return ((oForm as TE6).RightToLeft == System.Windows.Forms.RightToLeft.Yes);
		}

		internal bool auxFlag         ;
		internal bool isModal         ;

		#region Constructors
		/// <summary>
		/// TGIS_Form constructor.
		/// </summary>
		/// <param name="_owner">
		/// GUI control object.
		/// </param>
		/// <param name="_self">
		/// TGIS_PvlForm class instance.
		/// </param>
		public TGIS_Form( Object _owner, TGIS_PvlGenericFormAbstract _self )
				: base(_owner,_self)
		{

			// The parent control comes from the owner. For a modal-form owner it is the oForm of
			// its generic form instance, and for a wizard owner the oForm of its wizard instance.
			// Otherwise it is the owner itself cast to Control.
			if((_owner is TGIS_PvlModalForm)  )
				oForm = new TE6(this,_self as TGIS_PvlModalForm,((_owner as TGIS_PvlGenericFormAbstract).GenericFormInstance as TGIS_Form).oForm as System.Windows.Forms.Control   );
			else if(_owner is TGIS_PvlModalWizard)
				oForm = new TE6(this,_self,((_owner as TGIS_PvlModalWizard).WizardInstance as TGIS_ModalWizard).oForm as System.Windows.Forms.Control);
			else
				oForm = new TE6(this,_self,_owner as System.Windows.Forms.Control);
		}
		/// <summary>
		/// TGIS_Form constructor.
		/// </summary>
		/// <param name="_owner">
		/// GUI control object.
		/// </param>
		public TGIS_Form( Object _owner )
				: base(_owner)
		{
		}
		#endregion
		#region Protected methods

		#endregion Protected methods
		#region Private methods

		#endregion Private methods



		#region Public methods
		/// <summary>
		/// Create new context.
		/// </summary>
		public override void DoInitContext()
		{
			// The context must be assigned to FormInstance before its DoInitContext runs.
			Context = new TGIS_PvlContext(Content, this);
			FormInstance.Context = Context;
			FormInstance.DoInitContext();
		}

		/// <summary>
		/// Show form in modal state. Method will wait till end of form interactions.
		/// </summary>
		/// <returns>
		/// TGIS_PvlModalResult.
		/// </returns>
		public override TGIS_PvlModalResult ShowModal(System.Action<TGIS_PvlModalResult> _proc, bool _free)
		{
			checkForm();
			// isModal is recorded before fmg9, and DoCreate later passes !isModal to NmgP; Show
			// records false the same way.
			isModal = true;
			return fmg9( _proc, _free ) ;

		}

		/// Show form in non-modal state. Method will return control immediately.
		public override void Show(System.Action<TGIS_PvlModalResult> _proc)
		{
			checkForm();
			isModal = false;
			fmg9(_proc, false);
		}

		/// <summary>
		/// Create form component.
		/// </summary>
		public override void DoCreate()
		{
			// isModal stays false until ShowModal sets it, so before either show method runs, NmgP
			// receives true.
			checkForm();
			(oForm as TE6).NmgP( !isModal ) ;
		}

		/// <summary>
		/// Close form.
		/// </summary>
		public override void Close()
		{
			(oForm as TE6).Close();
		}

		/// <summary>
		/// Class destructor.
		/// </summary>
		protected internal override void doDestroy()
		{

		}
		#endregion Public methods

		#region Properties
		#endregion Properties
		#region fields
		#endregion fields

		#region Overrides

		/// <summary>
		/// Get a MetaClass for this class.
		/// </summary>
		public override TGIS_PvlGenericFormAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		public class MetaClass : TGIS_PvlForm.MetaClass
		{
			/// <summary>
			/// The single shared instance returned by GetMetaClass.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();
			/// <summary>
			/// MetaClass for TGIS_Form class.
			/// </summary>
			protected internal MetaClass() : base() {}

			public override Type ActualType()
			{
				return typeof(TGIS_Form);
			}

			public override object @new(object _owner, TGIS_PvlGenericFormAbstract _self)
			{
				return new TGIS_Form(_owner, _self);
			}

			public override object @new(object _owner)
			{
				return new TGIS_Form(_owner);
			}
		}
		#endregion Overrides
	}
}
