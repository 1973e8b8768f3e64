/*
 * Declares the internal enums that theme settings use for alignment, borders, gradients, images,
 * palettes, tab and ribbon styles, and per-control options whose names carry prefixes such as
 * Chart_, Flex_, Gantt_ and Ribbon_. It also declares the IC1ThemeControl callback interface.
 * Every member has an explicit number, so a cast between an enum and an integer follows these
 * numbers, and reordering members won't renumber them. The enums declared as byte are Alignment,
 * all the Flex_ enums, RadialMenuTooltipPosition and TextDirection, and these hold values only
 * from 0 to 255. Several enums reuse member names at different numbers, so casting one enum to
 * another keeps the number, not the name.
 */
namespace C1.Win.C1Themes.Shared
{
    /// <summary>
    /// General = 0 is what default(AlignHorzEnum) and any zero-initialized field of this type hold.
    /// </summary>
    internal enum AlignHorzEnum
    {
        General = 0,
        Near = 1,
        Center = 2,
        Far = 3,
        Justify = 4,
    }

    /// <summary>
    /// Center is 1 here but 2 in AlignHorzEnum, so the horizontal and vertical alignments can't be
    /// cast into each other by number.
    /// </summary>
    internal enum AlignVertEnum
    {
        Top = 0,
        Center = 1,
        Bottom = 2,
    }

    /// <summary>
    /// Unlike AlignHorzEnum, Center comes after Far here (Far = 2, Center = 3), and NotSet = 0 is
    /// the default value.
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
        None = 0,
        Automatic = 1,
        Silver = 2,
        Blue = 3,
        Gold = 4,
        Olive = 5,
        Vista = 6,
    }

    internal enum BackgroundPictureDrawModeEnum
    {
        Center = 0,
        Stretch = 1,
        Tile = 2,
        Fill = 3,
    }

    internal enum BorderType
    {
        None = 0,
        Flat = 1,
        Raised = 2,
        Inset = 3,
        Groove = 4,
        Fillet = 5,
        RaisedBevel = 6,
        InsetBevel = 7,
    }

    /// <summary>
    /// Numbered like Gantt_ProgressLineStyle, but one above C1MapDashStyle, which has no None. Dash
    /// is 2 here and 1 there, so a cast by number between the two shifts the style by one.
    /// </summary>
    internal enum C1GaugeBorderStyle
    {
        None = 0,
        Solid = 1,
        Dash = 2,
        Dot = 3,
        DashDot = 4,
        DashDotDot = 5,
    }

    internal enum C1MapDashStyle
    {
        Solid = 0,
        Dash = 1,
        Dot = 2,
        DashDot = 3,
        DashDotDot = 4,
    }

    /// <summary>
    /// Names and numbers match Chart_GradientStyleEnum member for member, so a cast by number
    /// between the two keeps each name; for example, Radial is 9 in both.
    /// </summary>
    internal enum C1MapGradientStyle
    {
        None = 0,
        Horizontal = 1,
        HorizontalCenter = 2,
        Vertical = 3,
        VerticalCenter = 4,
        Diagonal = 5,
        DiagonalCenter = 6,
        DiagonalBack = 7,
        DiagonalBackCenter = 8,
        Radial = 9,
        FromCenter = 10,
    }

    internal enum Chart_AlignImageEnum
    {
        Hide = 0,
        Left = 1,
        Right = 2,
        Top = 3,
        Bottom = 4,
        Center = 5,
        Scale = 6,
        Stretch = 7,
        Tile = 8,
    }

    /// <summary>
    /// NotSet = 0 and None = 1 are different values, and a zero-initialized field reads as NotSet,
    /// not None.
    /// </summary>
    internal enum Chart_BorderStyleEnum
    {
        NotSet = 0,
        None = 1,
        Empty = 2,
        Solid = 3,
        Raised = 4,
        Inset = 5,
        RaisedBevel = 6,
        InsetBevel = 7,
        Groove = 8,
        Fillet = 9,
        Double = 10,
        Dashed = 11,
        Opaque = 12,
    }

    /// <summary>
    /// The underlying type is int, so the two negative members are valid values.
    /// default(Chart_ColorGeneration) is Standard = 0, not Custom = -1.
    /// </summary>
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
        Verve = 21,
    }

    internal enum Chart_GradientStyleEnum
    {
        None = 0,
        Horizontal = 1,
        HorizontalCenter = 2,
        Vertical = 3,
        VerticalCenter = 4,
        Diagonal = 5,
        DiagonalCenter = 6,
        DiagonalBack = 7,
        DiagonalBackCenter = 8,
        Radial = 9,
        FromCenter = 10,
    }

    /// <summary>
    /// Each number counts quarter turns, so the number times 90 gives the angle in the name:
    /// Rotate270 = 3, and 3 × 90 = 270.
    /// </summary>
    internal enum Chart_RotationEnum
    {
        Rotate0 = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3,
    }

    internal enum CheckBoxStyleEnum
    {
        System = 0,
        Office2007Black = 1,
        Office2007Blue = 2,
        Office2007Silver = 3,
        Office2010Black = 4,
        Office2010Blue = 5,
        Office2010Silver = 6,
        Office2013 = 7,
        Windows10 = 8,
        Office365White = 9,
        Office365Black = 10,
    }

    internal enum DataFilter_CaptionGlyphType
    {
        Default = 0,
        Arrow = 1,
    }

    internal enum DataFilter_GlyphSize
    {
        Small = 0,
        Medium = 1,
        Large = 2,
    }

    internal enum Dock_SizeMode
    {
        Normal = 0,
        Fit = 1,
        FillToEnd = 2,
    }

    internal enum FlexChartPalette
    {
        Standard = 0,
        Cocoa = 1,
        Coral = 2,
        Dark = 3,
        Highcontrast = 4,
        Light = 5,
        Midnight = 6,
        Modern = 7,
        Organic = 8,
        Slate = 9,
        Zen = 10,
        Cyborg = 11,
        Superhero = 12,
        Flatly = 13,
        Darkly = 14,
        Cerulean = 15,
        Custom = 16,
    }

    internal enum Flex_BorderAlign : byte
    {
        Inside = 0,
        Center = 1,
        Outside = 2,
    }

    internal enum Flex_BorderDirEnum : byte
    {
        Both = 0,
        Horizontal = 1,
        Vertical = 2,
        BothDifferent = 3,
    }

    internal enum Flex_BorderStyleEnum : byte
    {
        None = 0,
        Flat = 1,
        Double = 2,
        Raised = 3,
        Inset = 4,
        Groove = 5,
        Fillet = 6,
        Dotted = 7,
    }

    internal enum Flex_DisplayEnum : byte
    {
        TextOnly = 0,
        ImageOnly = 1,
        Overlay = 2,
        Stack = 3,
        None = 4,
    }

    internal enum Flex_FocusRectEnum : byte
    {
        None = 0,
        Light = 1,
        Heavy = 2,
        Solid = 3,
        Raised = 4,
        Inset = 5,
        Background = 6,
    }

    internal enum Flex_IconsStyle : byte
    {
        Default = 0,
        Office365 = 1,
    }

    internal enum Flex_MarqueeBorderMode : byte
    {
        None = 0,
        CellRange = 1,
    }

    /// <summary>
    /// Same names and numbers as TextDirection further down, and both are stored as byte.
    /// </summary>
    internal enum Flex_TextDirectionEnum : byte
    {
        Normal = 0,
        Up = 1,
        Down = 2,
    }

    internal enum Flex_TextEffectEnum : byte
    {
        Flat = 0,
        Raised = 1,
        Inset = 2,
    }

    /// <summary>
    /// The numbers run from 0 to 13 with no Flags attribute, so the members are distinct values
    /// rather than bits to combine. For example, Lines | Symbols evaluates to 3, which is
    /// ButtonBar.
    /// </summary>
    internal enum Flex_TreeStyleFlags : byte
    {
        None = 0,
        Lines = 1,
        Symbols = 2,
        ButtonBar = 3,
        Leaf = 4,
        Columns = 5,
        Complete = 6,
        Simple = 7,
        CompleteLeaf = 8,
        SimpleLeaf = 9,
        SimpleColumns = 10,
        SimpleLeafColumns = 11,
        SymbolsAndColumns = 12,
        SymbolsAndBar = 13,
    }

    internal enum ForegroundPicturePosition
    {
        Near = 0,
        Far = 1,
        LeftOfText = 2,
        RightOfText = 3,
        TopOfText = 4,
        BottomOfText = 5,
        PictureOnly = 6,
        TextOnly = 7,
    }

    internal enum Gantt_BarShape
    {
        None = 0,
        ThickBar = 1,
        TopBar = 2,
        MiddleBar = 3,
        BottomBar = 4,
        TopLine = 5,
        MiddleLine = 6,
        BottomLine = 7,
        Frame = 8,
        HalfFrame = 9,
    }

    internal enum Gantt_HatchPattern
    {
        Empty = 0,
        SolidBrush = 1,
        Gradient = 2,
        Percent25 = 3,
        Percent50 = 4,
        Percent70 = 5,
        ForwardDiagonal = 6,
        BackwardDiagonal = 7,
        DiagonalCross = 8,
        Vertical = 9,
        Horizontal = 10,
        NarrowVertical = 11,
        NarrowHorizontal = 12,
        Confetti = 13,
        ZigZag = 14,
    }

    internal enum Gantt_ProgressLineStyle
    {
        None = 0,
        Solid = 1,
        Dash = 2,
        Dot = 3,
        DashDot = 4,
        DashDotDot = 5,
    }

    internal enum Gantt_TaskProperty
    {
        None = 0,
        Name = 1,
        Mode = 2,
        Calendar = 3,
        Duration = 4,
        DurationUnits = 5,
        Start = 6,
        Finish = 7,
        PercentComplete = 8,
        Deadline = 9,
        ConstraintType = 10,
        ConstraintDate = 11,
        Predecessors = 12,
        ResourceNames = 13,
        Notes = 14,
    }

    internal enum GradientMode
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
        DiagonalDown = 3,
        DiagonalUp = 4,
        Radial = 5,
    }

    internal enum GroupTabStyle
    {
        FullWidth = 0,
        Office2007 = 1,
        Office2016 = 2,
    }

    /// <summary>
    /// The theme arrives typed as object, so an implementer tests or casts it to the type it
    /// expects before using it.
    /// </summary>
    internal interface IC1ThemeControl
    {
        void ThemeChanged(object theme);
    }

    internal enum ImageScaling
    {
        Clip = 0,
        Stretch = 1,
        Scale = 2,
        Tile = 3,
        TileStretch = 4,
        TileStretchHorizontal = 5,
        TileStretchVertical = 6,
        Hide = 7,
    }

    internal enum ImageSetEnum
    {
        Classic = 0,
        Flat = 1,
        XP = 2,
        XP2 = 3,
        XP3 = 4,
        Adobe = 5,
        OsX = 6,
        Original = 7,
    }

    internal enum LineStyle
    {
        None = 0,
        Single = 1,
        Double = 2,
        Raised = 3,
        Inset = 4,
    }

    /// <summary>
    /// The values skip 0, 1 and 4, so default(PaletteType), which is 0, matches no named member,
    /// and a switch over the members alone won't catch it.
    /// </summary>
    internal enum PaletteType
    {
        Office2007 = 2,
        Office2010 = 3,
        Office2016 = 5,
        Office2016Dark = 6,
    }

    internal enum RadialMenuTooltipPosition : byte
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 3,
        Bottom = 4,
    }

    /// <summary>
    /// DarkGray and White are 2 and 3 here but 0 and 2 in Ribbon_ThemeLightness, so the two
    /// lightness enums don't convert by number.
    /// </summary>
    internal enum Ribbon365_ThemeLightness
    {
        Colorful = 0,
        Black = 1,
        DarkGray = 2,
        White = 3,
    }

    internal enum Ribbon_ThemeColor
    {
        Azure = 0,
        Blue = 1,
        Green = 2,
        Orange = 3,
        Orchid = 4,
        Red = 5,
        Teal = 6,
        Violet = 7,
    }

    internal enum Ribbon_ThemeLightness
    {
        DarkGray = 0,
        LightGray = 1,
        White = 2,
    }

    internal enum SelectionView
    {
        Default = 0,
        LeftBorderLine = 1,
    }

    internal enum TabStyle
    {
        Classic = 0,
        Sloping = 1,
        Rounded = 2,
        Rectangle = 3,
        Office2007 = 4,
        Office2010 = 5,
        Office365 = 6,
    }

    internal enum TextDirection : byte
    {
        Normal = 0,
        Up = 1,
        Down = 2,
    }
}
