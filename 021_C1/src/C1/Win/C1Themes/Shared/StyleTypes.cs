/*
 * Declares internal enumerations for theme-related settings: alignment, borders, gradients,
 * images, palettes, tabs and several control families. It has no methods or state; each type is
 * only a set of named values. Unless a member has an explicit value, it numbers from zero in
 * declaration order, so inserting or reordering members changes the number behind every later
 * name. Enums marked ": byte" are stored in a byte rather than an int.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Drawing.Imaging;
using System.Security;
using System.Reflection;


namespace C1.Win.C1Themes.Shared
{
    internal enum AlignHorzEnum 
    {
        General,
        Near,
        Center,
        Far,
        Justify
    }

    internal enum AlignVertEnum
    {
        Top,
        Center,
        Bottom,
    }

    /// <summary>
    /// The values are explicit, so NotSet is 0 and is what default(Alignment) yields. Center is 3,
    /// after Far, so numeric order does not follow left, middle, right.
    /// </summary>
    internal enum Alignment : byte
    {
        NotSet = 0,
        Near = 1,
        Far = 2,
        Center = 3,
        Spread = 4,
    }

    internal enum BackgroundGradient
    {
        None,
        Automatic,
        Silver,
        Blue,
        Gold,
        Olive,
        Vista,
    };

    internal enum BackgroundPictureDrawModeEnum
    {
        Center,
        Stretch,
        Tile,
        Fill
    };

    /// <summary>
    /// Shared names carry different numbers across border enums. Raised is 2 here but 4 in
    /// Chart_BorderStyleEnum, so converting between them has to go by name, not by cast.
    /// </summary>
    internal enum BorderType
    {
        None,
        Flat,
        Raised,
        Inset,
        Groove,
        Fillet,
        RaisedBevel,
        InsetBevel
    };

    /// <summary>
    /// None takes 0 here and shifts every dash style up by one compared with C1MapDashStyle. Dash
    /// is 2 here but 1 there.
    /// </summary>
    internal enum C1GaugeBorderStyle
    {
        None,
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot
    }

    /// <summary>
    /// Solid through DashDotDot are 0 to 4, the same numbers System.Drawing.Drawing2D.DashStyle
    /// gives those names.
    /// </summary>
    internal enum C1MapDashStyle
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot
    }

    /// <summary>
    /// Carries the same eleven names in the same order as Chart_GradientStyleEnum, so equal names
    /// have equal values; for example, Radial is 9 in both.
    /// </summary>
    internal enum C1MapGradientStyle
    {
        None,
        Horizontal,
        HorizontalCenter,
        Vertical,
        VerticalCenter,
        Diagonal,
        DiagonalCenter,
        DiagonalBack,
        DiagonalBackCenter,
        Radial,
        FromCenter
    };

    internal enum Chart_AlignImageEnum
    {
        Hide,
        Left,
        Right,
        Top,
        Bottom,
        Center,
        Scale,
        Stretch,
        Tile
    }
	
	/// <summary>
	/// Repeats the first thirteen members of C1.Win.C1ChartBase.BorderStyleEnum in the same order,
	/// NotSet 0 through Opaque 12. That enum's Rounded (13), ThickOutset (14) and Thick (15) have
	/// no name here, so a cast of those values gives an unnamed value.
	/// </summary>
	internal enum Chart_BorderStyleEnum
	{
		NotSet,
		None,
		Empty,
		Solid,
		Raised,
		Inset,
		RaisedBevel,
		InsetBevel,
		Groove,
		Fillet,
		Double,
		Dashed,
		Opaque,
	}

    /// <summary>
    /// The attribute affects only code analysis, not any value. Custom and CopyCurrentToCustom are
    /// negative, while the named color sets run from 0 (Standard) to 21 (Verve).
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification="Keep API")]
    internal enum Chart_ColorGeneration
    {
        CopyCurrentToCustom = -2,
        Custom = -1,
        Standard = 0,
        Office = 1,
        GrayScale = 2,
        Apex = 3,
        Aspect = 4,
        Civic = 5,
        Concourse = 6,
        Equity = 7,
        Flow = 8,
        Foundry = 9,
        Median = 10,
        Metro = 11,
        Module = 12,
        Opulent = 13,
        Oriel = 14,
        Origin = 15,
        Paper = 16,
        Solstice = 17,
        Technic = 18,
        Trek = 19,
        Urban = 20,
        Verve = 21
    }

	internal enum Chart_GradientStyleEnum
	{
		None,
		Horizontal,
		HorizontalCenter,
		Vertical,
		VerticalCenter,
		Diagonal,
		DiagonalCenter,
		DiagonalBack,
		DiagonalBackCenter,
		Radial,
		FromCenter,
	};

	/// <summary>
	/// Each value times 90 gives the angle in its name; for example, Rotate270 is 3, and 3 × 90 =
	/// 270.
	/// </summary>
	internal enum Chart_RotationEnum
	{
		Rotate0,
		Rotate90,
		Rotate180,
		Rotate270,
	};

	internal enum CheckBoxStyleEnum
	{
		System,
		Office2007Black,
		Office2007Blue,
		Office2007Silver,
		Office2010Black,
		Office2010Blue,
		Office2010Silver,
        Office2013,
    /// <summary>
    /// These three share a line but still count on from Office2013, taking 8, 9 and 10.
    /// </summary>
    Windows10,Office365White,Office365Black
    }

    internal enum DataFilter_CaptionGlyphType
    {
        Default,
        Arrow,
    };

    internal enum DataFilter_GlyphSize
    {
        Small,
        Medium,
        Large
    };

    
	internal enum Dock_SizeMode
	{
		Normal,
		Fit,
		FillToEnd,
	}

    internal enum FlexChartPalette
    {
        Standard,
        Cocoa,
        Coral,
        Dark,
        Highcontrast,
        Light,
        Midnight,
        Modern,
        Organic,
        Slate,
        Zen,
        Cyborg,
        Superhero,
        Flatly,
        Darkly,
        Cerulean,
        Custom
    };

    /// <summary>
    /// Byte-backed like the other Flex_ enums here, so a value must stay within 0 to 255.
    /// </summary>
    internal enum Flex_BorderAlign : byte
    {
        Inside,
        Center,
        Outside
    }

    internal enum Flex_BorderDirEnum : byte
    {
        Both,
        Horizontal, 
        Vertical,
        BothDifferent,
    }

    /// <summary>
    /// Dotted (7) exists only here; in BorderType, 7 is InsetBevel.
    /// </summary>
    internal enum Flex_BorderStyleEnum : byte
    {
        None, 
        Flat, 
        Double, 
        Raised, 
        Inset, 
        Groove, 
        Fillet,
        Dotted,
    } 

    internal enum Flex_DisplayEnum : byte
    {
        TextOnly,
        ImageOnly,
        Overlay,
        Stack,
        None,
    }

    internal enum Flex_FocusRectEnum : byte
    { 
        None, 
        Light, 
        Heavy, 
        Solid, 
        Raised, 
        Inset,
        Background 
    }
;
    internal enum Flex_IconsStyle : byte
    {
        Default,
        Office365
    }

    /// <summary>
    /// None is 0 and CellRange is 1.
    /// </summary>
    internal enum Flex_MarqueeBorderMode : byte { None, CellRange } ;

    internal enum Flex_TextDirectionEnum : byte
    {
        Normal,
        Up,
        Down
    }

    internal enum Flex_TextEffectEnum : byte { Flat, Raised, Inset }

    /// <summary>
    /// The values are consecutive, not powers of two, and there is no Flags attribute. Combining
    /// members with | yields another member rather than a set; for example, Lines (1) | Symbols (2)
    /// is 3, which is ButtonBar.
    /// </summary>
    internal enum Flex_TreeStyleFlags : byte
    {
        None,
        Lines,
        Symbols,
        ButtonBar,
        Leaf,
        Columns,
        Complete,
        Simple,
        CompleteLeaf,
        SimpleLeaf,
        SimpleColumns,
        SimpleLeafColumns,
        SymbolsAndColumns,
        SymbolsAndBar,
    } 

    internal enum ForegroundPicturePosition
    {
        Near,
        Far,
        LeftOfText,
        RightOfText,
        TopOfText,
        BottomOfText,
        PictureOnly,
        TextOnly,
    }

	internal enum Gantt_BarShape
	{
		None,
		ThickBar,
		TopBar,
		MiddleBar,
		BottomBar,
		TopLine,
		MiddleLine,
		BottomLine,
		Frame,
		HalfFrame
	}

    internal enum Gantt_HatchPattern
    {
        Empty,
        SolidBrush,
        Gradient,
        Percent25,
        Percent50,
        Percent70,
        ForwardDiagonal,
        BackwardDiagonal,
        DiagonalCross,
        Vertical,
        Horizontal,
        NarrowVertical,
        NarrowHorizontal,
        Confetti,
        ZigZag
    }

    internal enum Gantt_ProgressLineStyle
    {
        None,
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot
    }

    internal enum Gantt_TaskProperty
    {
        None,
        Name,
        Mode,
        Calendar,
        Duration,
        DurationUnits,
        Start,
        Finish,
        PercentComplete,
        Deadline,
        ConstraintType,
        ConstraintDate,
        Predecessors,
        ResourceNames,
        Notes,
    }

    /// <summary>
    /// Explicit values 0 to 5 match what declaration order would give, so reordering these lines
    /// leaves the numbers unchanged.
    /// </summary>
    internal enum GradientMode
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
        DiagonalDown = 3,
        DiagonalUp = 4,
        Radial = 5,
    };

    internal enum GroupTabStyle
    {
        FullWidth,
        Office2007,
        Office2016
    }

    internal enum ImageScaling
    {
        Clip,
        Stretch,
        Scale,
        Tile,
        TileStretch,
        TileStretchHorizontal,
        TileStretchVertical,
        Hide
    }

	internal enum ImageSetEnum 
	{ 
		Classic, 
		Flat,
		XP,
		XP2,
		XP3,
		Adobe,
		OsX,
		Original 
	}
	
	internal enum LineStyle 
	{ 
		None, 
		Single, 
		Double,
		Raised,
		Inset
	}

    /// <summary>
    /// Only 2, 3, 5 and 6 are named. default(PaletteType) is 0, which matches no member.
    /// </summary>
    internal enum PaletteType
    {
        Office2007 = 2,
        Office2010 = 3,
        Office2016 = 5,
        Office2016Dark = 6
    }

    internal enum RadialMenuTooltipPosition : byte
    {
        None,
        Left,
        Top,
        Right,
        Bottom
    }

    internal enum Ribbon365_ThemeLightness
    {
        Colorful,
        Black,
        DarkGray,
        White
    }

    internal enum Ribbon_ThemeColor
	{
		Azure,
		Blue,
		Green,
		Orange,
		Orchid,
		Red,
		Teal,
		Violet
	}

    internal enum Ribbon_ThemeLightness
    {
        DarkGray,
        LightGray,
        White
    }

    internal enum SelectionView
    {
        Default,
        LeftBorderLine
    }

    /// <summary>
    /// Explicit values 0 to 6 keep the numbers fixed even if the lines are reordered.
    /// </summary>
    internal enum TabStyle
    {
        Classic = 0,
        Sloping = 1,
        Rounded = 2,
        Rectangle = 3,
        Office2007 = 4,
        Office2010 = 5,
        Office365 = 6
    };

    /// <summary>
    /// Same names, order and byte storage as Flex_TextDirectionEnum, so Normal, Up and Down are 0,
    /// 1 and 2 in both.
    /// </summary>
    internal enum TextDirection : byte
    {
        Normal,
        Up,
        Down
    };

    /// <summary>
    /// Custom is 0, so an unset value of this type reads as Custom.
    /// </summary>
    internal enum ThemeVisualStyle
    {
        Custom,
        System,
        Office2007Blue,
        Office2007Black,
        Office2007Silver,
        Office2010Blue,
        Office2010Black,
        Office2010Silver,
        Windows7,
        WinXPBlue,
        WinXPSilver,
        WinXPOlive,
        Royale,
        Yahoo,
        Aero,
        Office2003Blue,
        Office2003Olive,
        Office2003Silver,
        OfficeXP,
        Classic,
        WindowsXP
    };

    internal enum ThumbType
    {
        Rectangle,
        Rounded,
    }

    internal enum Tile_ScrollBarStyle
    {
        Default, 
        System,
        Windows11
    }

    /// <summary>
    /// ColumnsHeaderOnly, not None, is 0, so default(TreeViewBorderStyleEnum) is ColumnsHeaderOnly,
    /// and None is 1.
    /// </summary>
    internal enum TreeViewBorderStyleEnum
    {
        ColumnsHeaderOnly,
        None,
        ColumnsLineOnly,
        Full
    };

    internal enum TreeViewExpandButtonStyle
    {
        System,
        VS2015,
        Windows10,
        Windows11White, 
        Windows11Black,
        Office365White, 
        Office365Black
    }

    internal enum WeekTabStyle
    {
        Office2007,
        Office2016
    }
}
