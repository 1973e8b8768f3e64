using System;

using System.Windows.Forms;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
	internal partial class PvlContextWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext
	{
			/// <summary>
			/// Created in the constructor with context already pointing back here, so code holding
			/// only the host can reach this context.
			/// </summary>
			internal PvlControlHost controlHost ;

			/// <summary>
			/// The parent is stored before the host is built. If the parent is not a WinForms
			/// Control, the 'as' cast hands the host null rather than throwing.
			/// </summary>
			public PvlContextWinForms(object parent, int ppi, float ppiFix, float canvasScale, bool rightToLeft) : base(parent, ppi, ppiFix, canvasScale, rightToLeft)
			{
				oParent = parent;
				controlHost = new PvlControlHost(oParent as System.Windows.Forms.Control) ;
				controlHost.context = this;
			}

			public virtual void Destroy()
			{
			}

			/// <summary>
			/// These static entry points pass MetaClass.Instance into the matching Do* method, so
			/// they produce the same objects as calling the metaclass directly.
			/// </summary>
			public static LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm NewModalForm(object parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm self )
			{
				return DoCreateModalForm(PvlContextWinForms.MetaClass.Instance, parent, self);
			}

			public static LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard NewModalWizard(object parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard self )
			{
				return DoCreateModalWizard(PvlContextWinForms.MetaClass.Instance, parent, self);
			}

			public static LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm NewForm(object parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm self )
			{
				return DoCreateForm(PvlContextWinForms.MetaClass.Instance, parent, self);
			}

			public static bool Supports(object parent)
			{
				return DoSupport(PvlContextWinForms.MetaClass.Instance, parent);
			}
			
			/// <summary>
			/// Builds a new list of installed font family names in enumeration order. A null
			/// Families array yields an empty list, and the finally block disposes the font
			/// collection even if reading a name throws.
			/// </summary>
			public override TStringList GetAllFonts()
			{
				TStringList fonts;
				System.Drawing.Text.InstalledFontCollection fontCollection;
				System.Drawing.FontFamily[] families;
				System.Drawing.FontFamily family;
				{
					fonts = new TStringList() ;
					fontCollection = new System.Drawing.Text.InstalledFontCollection();
					try
					{
						families = fontCollection.Families;
						if (families != null)
						{
							foreach (System.Drawing.FontFamily item in families)
							{
								family = item;
								fonts.Add((string)(family.Name));
							}
						}
					}
					finally
					{
						(fontCollection as System.IDisposable)?.Dispose();
					}
					return fonts ;
				}
			}

			/// <summary>
			/// Unlike the other factories, the helper control is given null instead of this
			/// context.
			/// </summary>
			protected internal override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl CreateHelper()
			{
				return (new yAI(null));
			}

			/// <summary>
			/// Each factory below returns a fresh instance built with this context; nothing is
			/// cached, so every call creates a new control.
			/// </summary>
			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPreviewPanel CreatePreviewPanel()
			{
				return (new fPu(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPanel CreatePanel()
			{
				return (new DPx(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPages CreatePages()
			{
				return (new APS(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox CreateGroupBox()
			{
				return (new IP1(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSVGList CreateSVGList()
			{
				return (new zPV(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlListBox CreateListBox()
			{
				return (new JPX(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconsList CreateIconsList()
			{
				return (new GAB(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel CreateLabel()
			{
				return (new cA7(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconButton CreateIconButton()
			{
				return (new XA2(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton CreateButton()
			{
				return (new WAM(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton CreateModalButton()
			{
				return (new pAi(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit CreateEdit()
			{
				return (new VAK(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMemo CreateMemo()
			{
				return (new QAb(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview CreateColorPreview()
			{
				return (new TAl(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorWheel CreateColorWheel()
			{
				return (new vAY(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorBar CreateColorBar()
			{
				return (new yA3(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabeledEdit CreateLabeledEdit()
			{
				return (new UAO(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabeledSelectCombo CreateLabeledSelectCombo()
			{
				return (new yAc(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabeledEditCombo CreateLabeledEditCombo()
			{
				return (new iAf(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabeledColorCombo CreateLabeledColorCombo()
			{
				return (new JAG(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButtonGroup CreateRadioButtonGroup()
			{
				return (new cAy(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox CreateSizeComboBox()
			{
				return (new OAe(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox CreateColorComboBox()
			{
				return (new FAj(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCustomBitmapComboBox CreateCustomBitmapComboBox()
			{
				return (new mAh(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampComboBox CreateColorRampComboBox()
			{
				return (new yAq(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampWidget CreateColorRampWidget()
			{
				return (new kAn(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox CreateComboBox()
			{
				return (new xAT(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit CreateComboEdit()
			{
				return (new yAs(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox CreateCheckBox()
			{
				return (new mAz(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOptionDialog CreateOptionDialog()
			{
				return (new tPw(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenDialog CreateOpenDialog()
			{
				return (new NPt(this));
			}

			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTree CreateTree()
			{
				return (new gPL(this));
			}
			
			/// <summary>
			/// Converts the parent form's client width from device pixels to unscaled units by
			/// dividing by PPIFix and rounding with RoundS; for example, 600 pixels at PPIFix 1.5
			/// gives 400. The parent must be a PvlFormBase for the cast to yield a form.
			/// </summary>
			public override int ClientWidth()
			{
				PvlContextWinForms context = this ;
				int width;
				{
					width = (int)(LorlaRel.RTL.__Global.RoundS((double)((oParent as PvlFormBase).ClientSize.Width) / (double)(context.PPIFix)));
				}
				return width;
			}

			/// <summary>
			/// Horizontal and vertical margins are 8, the spacings are 5 and LSpace is 2. These
			/// constants pass through RoundS unchanged and are not multiplied by PPIFix here.
			/// </summary>
			protected internal override int fget_HMargin()
			{
				int margin;
				margin = (int)(LorlaRel.RTL.__Global.RoundS((double)(8)));
				return margin;
			}

			protected internal override int fget_VMargin()
			{
				int margin;
				margin = (int)(LorlaRel.RTL.__Global.RoundS((double)(8)));
				return margin;
			}

			protected internal override int fget_HSpace()
			{
				int space;
				space = (int)(LorlaRel.RTL.__Global.RoundS((double)(5)));
				return space;
			}

			protected internal override int fget_VSpace()
			{
				int space;
				space = (int)(LorlaRel.RTL.__Global.RoundS((double)(5)));
				return space;
			}

			protected internal override int fget_LSpace()
			{
				int space;
				space = (int)(LorlaRel.RTL.__Global.RoundS((double)(2)));
				return space;
			}
			
			/// <summary>
			/// Returns the shared singleton, so every instance reports the same metaclass.
			/// </summary>
			public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass GetMetaClass()
			{
				return MetaClass.Instance ;
			}

			/// <summary>
			/// Wraps parent and self in a new DRAROVEL_ModalForm. The wizard and form variants
			/// below do the same with their own wrapper types, and the form variant first casts
			/// self to DRAROVEL_PvlGenericFormAbstract.
			/// </summary>
			public static LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm DoCreateModalForm(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass metaClass, object parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm self)
			{
				return new LorlaRel.RENNORIX.PVL.DRAROVEL_ModalForm(parent, self);
			}

			public static LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard DoCreateModalWizard(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass metaClass, object parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard self)
			{
				return new LorlaRel.RENNORIX.PVL.DRAROVEL_ModalWizard(parent, self);
			}

			public static LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm DoCreateForm(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass metaClass, object parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm self)
			{
				return new LorlaRel.RENNORIX.PVL.DRAROVEL_Form(parent, (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract)(self));
			}

			/// <summary>
			/// True when the parent is a WinForms Control or a toolkit generic form. A null parent
			/// gives false, because 'is' never matches null.
			/// </summary>
			public static bool DoSupport(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass metaClass, object parent)
			{
				return  ( ( parent is System.Windows.Forms.Control ) || ( parent is LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract ) );
			}

			/// <summary>
			/// Metaclass that lets the toolkit create this context type and its forms without
			/// naming the class. Instance is the shared object used by the static helpers and by
			/// GetMetaClass.
			/// </summary>
			public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass
			{
				public static readonly MetaClass Instance = new MetaClass() ;

				protected internal MetaClass()
				{
				}
				
				public override System.Type ActualType()
				{
					return typeof(PvlContextWinForms) ;
				}
				
				public override object @new(object _parent, int _ppi, float _ppifix, float _canvasscale, bool _righttoleft)
				{
					return new PvlContextWinForms(_parent, _ppi, _ppifix, _canvasscale, _righttoleft);
				}

				public override object @new(object _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _form)
				{
					return new PvlContextWinForms(_parent, _form);
				}

				public override object @new(object _parent)
				{
					return new PvlContextWinForms(_parent);
				}
				
				
				/// <summary>
				/// These overrides pass the metaclass itself to the shared Do* methods, so their
				/// results match the static New* and Supports helpers.
				/// </summary>
				public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm CreateModalForm(object _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _self)
				{
					return DoCreateModalForm(this, _parent, _self);
				}

				public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard CreateModalWizard(object _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard _self)
				{
					return DoCreateModalWizard(this, _parent, _self);
				}

				public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm CreateForm(object _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlForm _self)
				{
					return DoCreateForm(this, _parent, _self);
				}

				public override bool Support(object _parent)
				{
					return DoSupport(this, _parent);
				}

			}

	}

}
