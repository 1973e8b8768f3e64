/*
 * Shared helpers and constants for the PVL layer. They cover short aliases for enum members,
 * combo-box item encoding, a fixed colour list, pointer-type detection, checkerboard drawing
 * behind transparent colours and spreadsheet-style cell names. The static constructor fills
 * platformControls, mapping names such as "Control3D" and "Attributes" (the names the control
 * classes pass to CreateObject) to WinForms MetaClass singletons, and it also registers the
 * WinForms context. C# runs the static field initializers before that constructor body, so
 * bitmapCache and platformControls already exist when registration starts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
	public static partial class __Global
	{
		/// <summary>
		/// Each alias equals the enum member of the same name, so code can use the short name
		/// through __Global.
		/// </summary>
		public const DRAROVEL_PvlControl3DOption NoOptions = DRAROVEL_PvlControl3DOption.NoOptions;
		public const DRAROVEL_PvlControl3DOption ShowNavigation = DRAROVEL_PvlControl3DOption.ShowNavigation;
		public const DRAROVEL_PvlControl3DOption ShowCoordinates = DRAROVEL_PvlControl3DOption.ShowCoordinates;
		public const DRAROVEL_PvlControl3DOption ShowReferencePoint = DRAROVEL_PvlControl3DOption.ShowReferencePoint;
		public const DRAROVEL_PvlControl3DOption ShowLights = DRAROVEL_PvlControl3DOption.ShowLights;
		public const DRAROVEL_PvlControl3DOption ShowFrameModes = DRAROVEL_PvlControl3DOption.ShowFrameModes;
		public const DRAROVEL_PvlControl3DOption ShowScalings = DRAROVEL_PvlControl3DOption.ShowScalings;
		public const DRAROVEL_PvlControl3DOption ShowFloods = DRAROVEL_PvlControl3DOption.ShowFloods;
		public const DRAROVEL_PvlControl3DOption ShowWalls = DRAROVEL_PvlControl3DOption.ShowWalls;
		public const DRAROVEL_PvlAttibutesLayoutType OneColumn = DRAROVEL_PvlAttibutesLayoutType.OneColumn;
		public const DRAROVEL_PvlAttibutesLayoutType TwoColumns = DRAROVEL_PvlAttibutesLayoutType.TwoColumns;
		public const DRAROVEL_PVlGridHeader None = DRAROVEL_PVlGridHeader.None;
		public const DRAROVEL_PVlGridHeader Auto = DRAROVEL_PVlGridHeader.Auto;
		public const DRAROVEL_PVlGridHeader First = DRAROVEL_PVlGridHeader.First;
		public const DRAROVEL_PvlGridCellAlignment Left = DRAROVEL_PvlGridCellAlignment.Left;
		public const DRAROVEL_PvlGridCellAlignment Center = DRAROVEL_PvlGridCellAlignment.Center;
		public const DRAROVEL_PvlGridCellAlignment Right = DRAROVEL_PvlGridCellAlignment.Right;
		public const DRAROVEL_PvlBorderStyle Fixed = DRAROVEL_PvlBorderStyle.Fixed;
		public const DRAROVEL_PvlBorderStyle Sizeable = DRAROVEL_PvlBorderStyle.Sizeable;
		public const DRAROVEL_PvlBorderStyle ToolWindow = DRAROVEL_PvlBorderStyle.ToolWindow;
		public const DRAROVEL_PvlBorderStyle ToolWindowSizeable = DRAROVEL_PvlBorderStyle.ToolWindowSizeable;
		public const DRAROVEL_PvlBorderIcon SystemMenu = DRAROVEL_PvlBorderIcon.SystemMenu;
		public const DRAROVEL_PvlBorderIcon Minimize = DRAROVEL_PvlBorderIcon.Minimize;
		public const DRAROVEL_PvlBorderIcon Maximize = DRAROVEL_PvlBorderIcon.Maximize;
		public static DRAROVEL_PvlControlLegendGridWiz GIS_ControlLegendGridWiz;
		public const int UNIQUE_LIMIT_GRID = 256;
		public const int UNIQUE_LIMIT_VECTOR = 256;
		public const int UNIQUE_LIMIT_VECTOR_MAX_RECORDS = 16384;

		/// <summary>
		/// Combobox helper type - Selectable.
		/// </summary>
		public const char COMBO_HELPER_TYPE_SELECTABLE = '#';

		/// <summary>
		/// Combobox helper type - Custom Action.
		/// </summary>
		public const char COMBO_HELPER_TYPE_CUSTOMACTION = '@';

		/// <summary>
		/// Combobox helper position - Top.
		/// </summary>
		public const char COMBO_HELPER_POS_TOP = 'T';

		/// <summary>
		/// Combobox helper position - Last Recently Used.
		/// </summary>
		public const char COMBO_HELPER_POS_LRU = 'L';

		/// <summary>
		/// Combobox helper position - Custom.
		/// </summary>
		public const char COMBO_HELPER_POS_CUSTOM = 'C';

		/// <summary>
		/// Combobox helper position - Bottom.
		/// </summary>
		public const char COMBO_HELPER_POS_BOTTOM = 'B';

		/// <summary>
		/// The item is built as: a type character ('@' for a custom action, '#' otherwise), the
		/// caller's class character, a position character, then caption and value separated by '|'.
		/// For example, false, 'x', Top, "Red", "1" gives "#xT|Red|1". A position outside the four
		/// cases adds no character.
		/// </summary>
		public static String PrepareComboBoxItem( bool _custom, char _class, DRAROVEL_PvlComboBoxHelperPosition _position,
																	String _caption, String _value )
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder( ) ;

			try
			{
				switch ( _custom )
				{
					case true  : sb.Append( COMBO_HELPER_TYPE_CUSTOMACTION ) ;
					             break;
					default    : sb.Append( COMBO_HELPER_TYPE_SELECTABLE ) ;
					             break ;
				}
				sb.Append( _class );

				switch ( _position )
				{
					case DRAROVEL_PvlComboBoxHelperPosition.Top    : sb.Append( COMBO_HELPER_POS_TOP ) ;
																		  break ;

					case DRAROVEL_PvlComboBoxHelperPosition.Lru    : sb.Append( COMBO_HELPER_POS_LRU ) ;
																		  break ;

					case DRAROVEL_PvlComboBoxHelperPosition.Custom : sb.Append( COMBO_HELPER_POS_CUSTOM ) ;
																		  break ;

					case DRAROVEL_PvlComboBoxHelperPosition.Bottom : sb.Append( COMBO_HELPER_POS_BOTTOM ) ;
																		  break ;
				}

				sb.Append( '|' ) ;
				sb.Append( _caption ) ;
				sb.Append( '|' ) ;
				sb.Append( _value ) ;

				// The string is produced before the finally block frees the builder, so FreeObject
				// does not affect the returned value.
				return sb.ToString( );
			}
			finally
			{
				object obj = sb;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
			}
		}

		/// <summary>
		/// Returns a new list of 29 fixed eight-digit hex strings in ascending order; each caller
		/// gets its own list.
		/// </summary>
		public static TStringList PrepareComboBoxColorsList()
		{
			TStringList comboColors = new TStringList();

			comboColors.Add("FF000000");
			comboColors.Add("FF000080");
			comboColors.Add("FF0000FF");
			comboColors.Add("FF008000");
			comboColors.Add("FF00FF00");
			comboColors.Add("FF00FFFF");
			comboColors.Add("FF6BAED6");
			comboColors.Add("FF74C476");
			comboColors.Add("FF800000");
			comboColors.Add("FF808000");
			comboColors.Add("FF808080");
			comboColors.Add("FF9E9AC8");
			comboColors.Add("FFA4A0A0");
			comboColors.Add("FFA63603");
			comboColors.Add("FFB3CDE3");
			comboColors.Add("FFC0C0C0");
			comboColors.Add("FFC0C0FF");
			comboColors.Add("FFC0DCC0");
			comboColors.Add("FFC0FFC0");
			comboColors.Add("FFDF65B0");
			comboColors.Add("FFF0CAA6");
			comboColors.Add("FFFDBE85");
			comboColors.Add("FFFEEBE2");
			comboColors.Add("FFFF0000");
			comboColors.Add("FFFF00FF");
			comboColors.Add("FFFFC0C0");
			comboColors.Add("FFFFFF00");
			comboColors.Add("FFFFFFC0");
			comboColors.Add("FFFFFFFF");

			return comboColors;
		}

		internal static List<DRAROVEL_PvlContextBase.MetaClass> registeredContexts;

		public static void RegisterPVLPlatformControl(String _name, DRAROVEL_PvlBase.MetaClass _class)
		{
			// The field initializer has already run before the static constructor, so this check
			// matters only if the field is later set to null.
			if (platformControls==null)
				platformControls = new TDictionary<String, object>();

			// The value is stored through an as-cast, so a class that is not a
			// DRAROVEL_PvlBaseWinForms.MetaClass is stored as null under its name.
			platformControls.Add(_name, _class as DRAROVEL_PvlBaseWinForms.MetaClass);
		}

		static __Global()
		{
			// The context registration and SelfRegisterPvl run between the control registrations,
			// in the order written.
			RegisterPVLPlatformControl("Scale", global::Internal.PvlScaleWinForms.MetaClass.Instance);
			RegisterPVLPlatformControl("Legend", global::Internal.PvlControlLegendWinForms.MetaClass.Instance);
			DRAROVEL_PvlContext.MetaClass.Instance.Register(DRAROVEL_PvlContextWinForms.MetaClass.Instance);
			Unit_WinForms_GisPvl.SelfRegisterPvl();
			RegisterPVLPlatformControl("PrintPreview", global::Internal.PvlPrintPreviewWinForms.MetaClass.Instance);
			RegisterPVLPlatformControl("Control3D", global::Internal.PvlControl3DWinForms.MetaClass.Instance);
			RegisterPVLPlatformControl("NorthArrow", global::Internal.PvlNorthArrowWinForms.MetaClass.Instance);
			RegisterPVLPlatformControl("ViewerWnd", global::Internal.PvlViewerWndWinForms.MetaClass.Instance);
			RegisterPVLPlatformControl("ViewerBmp", global::Internal.PvlViewerBmpWinForms.MetaClass.Instance);
			RegisterPVLPlatformControl("Attributes", global::Internal.PvlControlAttributesWinForms.MetaClass.Instance);
			RegisterPVLPlatformControl("Form", global::Internal.FormWinForms.MetaClass.Instance);
			RegisterPVLPlatformControl("ModalForm", global::Internal.ModalFormWinForms.MetaClass.Instance);
			RegisterPVLPlatformControl("ModalWizard", global::Internal.ModalWizardWinForms.MetaClass.Instance);
			RegisterPVLPlatformControl("Grid", global::Internal.PvlGridWinForms.MetaClass.Instance);
		}


		/// <summary>
		/// Classifies the pointer source from GetMessageExtraInfo. Bits 8 to 31 are compared with a
		/// fixed signature, and only on a match does bit 0x80 choose Touch over Pen; any other
		/// value gives Mouse. For example, 0xFF515780 masks to 0xFF515700, matches, and has 0x80
		/// set, so the result is Touch.
		/// </summary>
		internal static DRAROVEL_PointerMode GetPointerMode()
		{
			IntPtr pi;
			bool is_pen;
			DRAROVEL_PointerMode result;

			result = DRAROVEL_PointerMode.Mouse;
			pi = LorlaRel.RTL.__Global.GetMessageExtraInfo();
			is_pen = (pi.ToInt64() & 0xFFFFFF00) == 0xFF515700;
			if (is_pen)
			{
				if ((pi.ToInt64() & 0x80) == 0x80)
				  result = DRAROVEL_PointerMode.Touch;
				else
				  result = DRAROVEL_PointerMode.Pen;
			}

			return result;
		}

		public const uint WM_SETREDRAW = 0x000B;

		internal static void DrawTransparencyGrid(
			Graphics gr, DRAROVEL_Color color, Rectangle r, int stepSize, bool inTransparentMode
		)
		{
			int stepX;
			int stepY;
			int cell_cnt;
			int col_cnt;
			bool fnBlack;
			double inv;
			double pctg;
			byte r1;
			byte g1;
			byte b1;
			byte r2;
			byte g2;
			byte b2;
			int tr;
			int tg;
			int tb;
			int tr2;
			int tg2;
			int tb2;
			int er;
			int eg;
			int eb;
			DRAROVEL_Color black;

			// Transparent mode blends the lighter gray pair with the given colour; otherwise the
			// darker pair is blended with DRAROVEL_Color.FromARGB(0).
			if ( inTransparentMode )
			{
				black = color ;
				r1 = 255; g1 = 255; b1 = 255;
				r2 = 192; g2 = 192; b2 = 192;
			}
			else
			{
				black = DRAROVEL_Color.FromARGB( 0 ) ;
				r1 = 192; g1 = 192; b1 = 192;
				r2 = 136; g2 = 136; b2 = 136;
			}
			// Each axis count rounds size divided by stepSize and adds one, and the loops run
			// inclusively, so two extra cells are visited. For example, width 100 with stepSize 10
			// gives stepX 11 and columns 0 to 11; columns 10 and 11 clamp to zero width.
			stepX = (int)LorlaRel.RTL.__Global.RoundS( 1.0 * r.Width / stepSize ) + 1;
			stepY = (int)LorlaRel.RTL.__Global.RoundS( 1.0 * r.Height / stepSize ) + 1;

			// The blend colour's alpha sets its weight: each channel is inv * base + pctg *
			// colour, rounded. With alpha 128, a base of 255 and a colour channel of 0, the result
			// is 127.
			pctg = 1.0 * black.A / 255;
			inv = 1.0 - pctg;
			er = black.R;
			eg = black.G;
			eb = black.B;
			tr = (int)LorlaRel.RTL.__Global.RoundS( inv * r1 + pctg * er );
			tg = (int)LorlaRel.RTL.__Global.RoundS( inv * g1 + pctg * eg );
			tb = (int)LorlaRel.RTL.__Global.RoundS( inv * b1 + pctg * eb );
			tr2 = (int)LorlaRel.RTL.__Global.RoundS( inv * r2 + pctg * er );
			tg2 = (int)LorlaRel.RTL.__Global.RoundS( inv * g2 + pctg * eg );
			tb2 = (int)LorlaRel.RTL.__Global.RoundS( inv * b2 + pctg * eb );

			for ( cell_cnt = 0 ; cell_cnt <= stepY ; cell_cnt++ )
			{
				// Even rows start with the first colour and the choice flips after every cell, so
				// neighbours differ across and down.
				fnBlack = ( cell_cnt % 2 ) == 0 ;
				for ( col_cnt = 0 ; col_cnt <= stepX ; col_cnt++ )
				{
					Pen p;
					Brush b;

					if ( fnBlack )
					{
						p = new Pen( System.Drawing.Color.FromArgb( tr, tg, tb ) );
						b = new SolidBrush( System.Drawing.Color.FromArgb( tr, tg, tb ) );
					}
					else
					{
						p = new Pen( System.Drawing.Color.FromArgb( tr2, tg2, tb2 ) );
						b = new SolidBrush( System.Drawing.Color.FromArgb( tr2, tg2, tb2 ) );
					}

					// Each cell starts one pixel right of and below its grid corner. Its position
					// is clamped to r's right and bottom edges, and its size to the space left, at
					// most stepSize, so the fill never passes r.
					gr.FillRectangle(
						b,
						Math.Min( r.Right, r.Left + col_cnt * stepSize + 1 ),
						Math.Min( r.Bottom, r.Top + cell_cnt * stepSize + 1 ),
						Math.Min( Math.Max( 0, r.Right - ( r.Left + col_cnt * stepSize + 1 ) ), stepSize ),
						Math.Min( Math.Max( 0, r.Bottom - ( r.Top + cell_cnt * stepSize + 1 ) ), stepSize )
					);
					gr.DrawRectangle(
						p,
						Math.Min( r.Right, r.Left + col_cnt * stepSize + 1 ),
						Math.Min( r.Bottom, r.Top + cell_cnt * stepSize + 1 ),
						Math.Min( Math.Max( 0, r.Right - ( r.Left + col_cnt * stepSize + 1 ) ), stepSize ),
						Math.Min( Math.Max( 0, r.Bottom - ( r.Top + cell_cnt * stepSize + 1 ) ), stepSize )
					);
					// A new pen and brush are created for each cell and disposed before the next
					// one.
					p.Dispose();
					b.Dispose();

					fnBlack = !fnBlack;
				}
			}
		}

		/// <summary>
		/// Return cell description (as in A, if 1st cell)
		/// </summary>
		internal static string CellName(int cell)
		{
			int z1;
			int k;
			int z2;
			string result;

			// Turns a 1-based index into letters the way spreadsheet columns are named. Each pass
			// subtracts one, turns the remainder modulo 26 into a letter counted from 'A', and
			// carries the quotient. So 1 gives "A", 26 gives "Z", and 27 gives "AA": 26 yields 'A'
			// with carry 1, which yields another 'A'.
			result = "";
			z1 = cell;

			do
			{
				z1--;
				k = (int)(z1/26);
				z2 = z1 - k*26;
				// Each newly computed letter is more significant, so it is prepended on the left.
				result = new String( (char)(z2+65), 1 ) + result;
				z1 = k;
			} while (z1 != 0);

			return result;
		}

		internal static Dictionary<string, DRAROVEL_Bitmap > bitmapCache
			= new Dictionary<string, DRAROVEL_Bitmap>();

		internal static TDictionary<String, Object> platformControls = new TDictionary<String, Object>();

		public const int FORM_MARGIN = 5;
		public const int CELL_MARGIN = 3;

		/// <summary>
		/// This evaluates to 1530 steps: 255 for each of six segments.
		/// </summary>
		public const int GIS_COLOR_HUE_SIZE = 255 * 6; // like "ramp" R->RG->G->GB->B->BR->R
		public const int GIS_COLOR_WHEEL_MARGIN  = 14;
		public const int GIS_COLOR_WHEEL_MARGIN2 = 7;
		public const int GIS_COLOR_GRADIENT_MARGIN  = 8;
		public const int GIS_COLOR_GRADIENT_MARGIN2 = 4;
	}
}
