/*
 * Holds the page size, orientation, margins, paper source and printer resolution for a print
 * document, and converts them to and from System.Drawing.Printing.PageSettings. Width, Height,
 * Landscape and PaperKind are kept in step. Setting a standard PaperKind copies its size from the
 * PaperSizes table, oriented by Landscape. Setting Width or Height looks the new size up in that
 * table in both orientations and picks the kind and orientation. Pixel and default units can only
 * become hundredths of an inch with the owning document's Dpi and DefaultUnit, reached through the
 * PageLayout given to SetPageLayout. The state is saved and restored by native serialization under
 * field ids 1 to 16, and a type converter describes an instance as a constructor call for designer
 * code.
 */
namespace C1.TalreNex
{
    using C1.TalreNex.NativeSerialization;
    using C1.Util.Win;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.Reflection;
    using System.Xml.Serialization;

    /// <summary>
    /// The converter lets property grids expand the object and lets designer code rebuild it
    /// through one of the public constructors. The IC1NativeSerializable members forward to
    /// NS_Serialize and NS_Deserialize.
    /// </summary>
    [TypeConverter(typeof(C1PageSettings.PageSettingsTypeConverter)), ClassSerialization(true, true)]
    internal class C1PageSettings : IC1NativeSerializable
    {
        /// <summary>
        /// These defaults match the field initializers below, so a new instance is already a
        /// consistent Letter portrait page.
        /// </summary>
        internal const bool c_DefColor = true;
        /// <summary>
        /// 8.5 by 11 inches is the Letter entry of PaperSizes, so c_DefWidth, c_DefHeight and
        /// c_DefPaperKind describe the same sheet.
        /// </summary>
        internal static readonly Unit c_DefHeight = new Unit(11.0, UnitTypeEnum.Inch);
        internal const bool c_DefLandscape = false;
        /// <summary>
        /// One inch on every side is the margin a new instance starts with.
        /// </summary>
        internal static readonly Unit c_DefMargin = new Unit(1.0, UnitTypeEnum.Inch);
        internal const PaperKind c_DefPaperKind = PaperKind.Letter;
        internal const PaperSourceKind c_DefPaperSourceKind = PaperSourceKind.Upper;
        /// <summary>
        /// A Custom resolution with X and Y both 0 means no specific printer resolution has been
        /// chosen yet.
        /// </summary>
        internal const PrinterResolutionKind c_DefPrinterResolutionKind = PrinterResolutionKind.Custom;
        internal const int c_DefPrinterResolutionX = 0;
        internal const int c_DefPrinterResolutionY = 0;
        internal static readonly Unit c_DefWidth = new Unit(8.5, UnitTypeEnum.Inch);
        internal const bool c_DefUsePrinterPaperSize = false;
        /// <summary>
        /// Each entry maps a PaperKind to its width and height as listed, and rotated kinds already
        /// store the wider side as width, e.g. A3Rotated is 420 by 297 mm. PaperByKind and
        /// FindPaperSize scan the array linearly and return the first match. Order therefore
        /// decides which kind wins when sizes repeat: 210 by 297 mm matches A4 before A4Small or
        /// A4Transverse, and 8.5 by 11 inches matches Letter before LetterSmall or Note. The Custom
        /// entry has empty sizes, so it only serves kind lookups.
        /// </summary>
        internal static Paper[] PaperSizes = new Paper[] {
            new Paper(PaperKind.A2, new Unit(420.0, UnitTypeEnum.Mm), new Unit(594.0, UnitTypeEnum.Mm), "A2 paper (420 mm by 594 mm)."), 
            new Paper(PaperKind.A3, new Unit(297.0, UnitTypeEnum.Mm), new Unit(420.0, UnitTypeEnum.Mm), "A3 paper (297 mm by 420 mm)."), 
            new Paper(PaperKind.A3Extra, new Unit(322.0, UnitTypeEnum.Mm), new Unit(445.0, UnitTypeEnum.Mm), "A3 extra paper (322 mm by 445 mm)."), 
            new Paper(PaperKind.A3ExtraTransverse, new Unit(322.0, UnitTypeEnum.Mm), new Unit(445.0, UnitTypeEnum.Mm), "A3 extra transverse paper (322 mm by 445 mm)."), 
            new Paper(PaperKind.A3Rotated, new Unit(420.0, UnitTypeEnum.Mm), new Unit(297.0, UnitTypeEnum.Mm), "A3 rotated paper (420 mm by 297 mm)."), 
            new Paper(PaperKind.A3Transverse, new Unit(297.0, UnitTypeEnum.Mm), new Unit(420.0, UnitTypeEnum.Mm), "A3 transverse paper (297 mm by 420 mm)."), 
            new Paper(PaperKind.A4, new Unit(210.0, UnitTypeEnum.Mm), new Unit(297.0, UnitTypeEnum.Mm), "A4 paper (210 mm by 297 mm)."), 
            new Paper(PaperKind.A4Extra, new Unit(236.0, UnitTypeEnum.Mm), new Unit(322.0, UnitTypeEnum.Mm), "A4 extra paper (236 mm by 322 mm). This value is specific to the PostScript driver and is used only by Linotronic printers to help save paper."), 
            new Paper(PaperKind.A4Plus, new Unit(210.0, UnitTypeEnum.Mm), new Unit(330.0, UnitTypeEnum.Mm), "A4 plus paper (210 mm by 330 mm)."), 
            new Paper(PaperKind.A4Rotated, new Unit(297.0, UnitTypeEnum.Mm), new Unit(210.0, UnitTypeEnum.Mm), "A4 rotated paper (297 mm by 210 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.A4Small, new Unit(210.0, UnitTypeEnum.Mm), new Unit(297.0, UnitTypeEnum.Mm), "A4 small paper (210 mm by 297 mm)."), 
            new Paper(PaperKind.A4Transverse, new Unit(210.0, UnitTypeEnum.Mm), new Unit(297.0, UnitTypeEnum.Mm), "A4 transverse paper (210 mm by 297 mm)."), 
            new Paper(PaperKind.A5, new Unit(148.0, UnitTypeEnum.Mm), new Unit(210.0, UnitTypeEnum.Mm), "A5 paper (148 mm by 210 mm)."), 
            new Paper(PaperKind.A5Extra, new Unit(174.0, UnitTypeEnum.Mm), new Unit(235.0, UnitTypeEnum.Mm), "A5 extra paper (174 mm by 235 mm)."), 
            new Paper(PaperKind.A5Rotated, new Unit(210.0, UnitTypeEnum.Mm), new Unit(148.0, UnitTypeEnum.Mm), "A5 rotated paper (210 mm by 148 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.A5Transverse, new Unit(148.0, UnitTypeEnum.Mm), new Unit(210.0, UnitTypeEnum.Mm), "A5 transverse paper (148 mm by 210 mm)."), 
            new Paper(PaperKind.A6, new Unit(105.0, UnitTypeEnum.Mm), new Unit(148.0, UnitTypeEnum.Mm), "A6 paper (105 mm by 148 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.A6Rotated, new Unit(148.0, UnitTypeEnum.Mm), new Unit(105.0, UnitTypeEnum.Mm), "A6 rotated paper (148 mm by 105 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.APlus, new Unit(227.0, UnitTypeEnum.Mm), new Unit(356.0, UnitTypeEnum.Mm), "SuperA/SuperA/A4 paper (227 mm by 356 mm)."), 
            new Paper(PaperKind.B4, new Unit(250.0, UnitTypeEnum.Mm), new Unit(353.0, UnitTypeEnum.Mm), "B4 paper (250 mm by 353 mm)."), 
            new Paper(PaperKind.B4Envelope, new Unit(250.0, UnitTypeEnum.Mm), new Unit(353.0, UnitTypeEnum.Mm), "B4 envelope (250 mm by 353 mm)."), 
            new Paper(PaperKind.B4JisRotated, new Unit(364.0, UnitTypeEnum.Mm), new Unit(257.0, UnitTypeEnum.Mm), "JIS B4 rotated paper (364 mm by 257 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.B5, new Unit(176.0, UnitTypeEnum.Mm), new Unit(250.0, UnitTypeEnum.Mm), "B5 paper (176 mm by 250 mm)."), 
            new Paper(PaperKind.B5Envelope, new Unit(176.0, UnitTypeEnum.Mm), new Unit(250.0, UnitTypeEnum.Mm), "B5 envelope (176 mm by 250 mm)."), 
            new Paper(PaperKind.B5Extra, new Unit(201.0, UnitTypeEnum.Mm), new Unit(276.0, UnitTypeEnum.Mm), "ISO B5 extra paper (201 mm by 276 mm)."), 
            new Paper(PaperKind.B5JisRotated, new Unit(257.0, UnitTypeEnum.Mm), new Unit(182.0, UnitTypeEnum.Mm), "JIS B5 rotated paper (257 mm by 182 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.B5Transverse, new Unit(182.0, UnitTypeEnum.Mm), new Unit(257.0, UnitTypeEnum.Mm), "JIS B5 transverse paper (182 mm by 257 mm)."), 
            new Paper(PaperKind.B6Envelope, new Unit(176.0, UnitTypeEnum.Mm), new Unit(125.0, UnitTypeEnum.Mm), "B6 envelope (176 mm by 125 mm)."), 
            new Paper(PaperKind.B6Jis, new Unit(128.0, UnitTypeEnum.Mm), new Unit(182.0, UnitTypeEnum.Mm), "JIS B6 paper (128 mm by 182 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.B6JisRotated, new Unit(182.0, UnitTypeEnum.Mm), new Unit(128.0, UnitTypeEnum.Mm), "JIS B6 rotated paper (182 mm by 128 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.BPlus, new Unit(305.0, UnitTypeEnum.Mm), new Unit(487.0, UnitTypeEnum.Mm), "SuperB/SuperB/A3 paper (305 mm by 487 mm)."), 
            new Paper(PaperKind.C3Envelope, new Unit(324.0, UnitTypeEnum.Mm), new Unit(458.0, UnitTypeEnum.Mm), "C3 envelope (324 mm by 458 mm)."), 
            new Paper(PaperKind.C4Envelope, new Unit(229.0, UnitTypeEnum.Mm), new Unit(324.0, UnitTypeEnum.Mm), "C4 envelope (229 mm by 324 mm)."), 
            new Paper(PaperKind.C5Envelope, new Unit(162.0, UnitTypeEnum.Mm), new Unit(229.0, UnitTypeEnum.Mm), "C5 envelope (162 mm by 229 mm)."), 
            new Paper(PaperKind.C65Envelope, new Unit(114.0, UnitTypeEnum.Mm), new Unit(229.0, UnitTypeEnum.Mm), "C65 envelope (114 mm by 229 mm)."), 
            new Paper(PaperKind.C6Envelope, new Unit(114.0, UnitTypeEnum.Mm), new Unit(162.0, UnitTypeEnum.Mm), "C6 envelope (114 mm by 162 mm)."), 
            new Paper(PaperKind.CSheet, new Unit(17.0, UnitTypeEnum.Inch), new Unit(22.0, UnitTypeEnum.Inch), "C paper (17 in. by 22 in.)."), 
            new Paper(PaperKind.Custom, Unit.Empty, Unit.Empty, "The paper size is defined by the user."), 
            new Paper(PaperKind.DLEnvelope, new Unit(110.0, UnitTypeEnum.Mm), new Unit(220.0, UnitTypeEnum.Mm), "DL envelope (110 mm by 220 mm)."), 
            new Paper(PaperKind.DSheet, new Unit(22.0, UnitTypeEnum.Inch), new Unit(34.0, UnitTypeEnum.Inch), "D paper (22 in. by 34 in.)."), 
            new Paper(PaperKind.ESheet, new Unit(34.0, UnitTypeEnum.Inch), new Unit(44.0, UnitTypeEnum.Inch), "E paper (34 in. by 44 in.)."), 
            new Paper(PaperKind.Executive, new Unit(7.25, UnitTypeEnum.Inch), new Unit(10.5, UnitTypeEnum.Inch), "Executive paper (7.25 in. by 10.5 in.)."), 
            new Paper(PaperKind.Folio, new Unit(8.5, UnitTypeEnum.Inch), new Unit(13.0, UnitTypeEnum.Inch), "Folio paper (8.5 in. by 13 in.)."), 
            new Paper(PaperKind.GermanLegalFanfold, new Unit(8.5, UnitTypeEnum.Inch), new Unit(13.0, UnitTypeEnum.Inch), "German legal fanfold (8.5 in. by 13 in.)."), 
            new Paper(PaperKind.GermanStandardFanfold, new Unit(8.5, UnitTypeEnum.Inch), new Unit(12.0, UnitTypeEnum.Inch), "German standard fanfold (8.5 in. by 12 in.)."), 
            new Paper(PaperKind.InviteEnvelope, new Unit(220.0, UnitTypeEnum.Mm), new Unit(220.0, UnitTypeEnum.Mm), "Invite envelope (220 mm by 220 mm)."), 
            new Paper(PaperKind.IsoB4, new Unit(250.0, UnitTypeEnum.Mm), new Unit(353.0, UnitTypeEnum.Mm), "ISO B4 (250 mm by 353 mm)."), 
            new Paper(PaperKind.ItalyEnvelope, new Unit(110.0, UnitTypeEnum.Mm), new Unit(230.0, UnitTypeEnum.Mm), "Italy envelope (110 mm by 230 mm)."), 
            new Paper(PaperKind.JapaneseDoublePostcard, new Unit(200.0, UnitTypeEnum.Mm), new Unit(148.0, UnitTypeEnum.Mm), "Japanese double postcard (200 mm by 148 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseDoublePostcardRotated, new Unit(148.0, UnitTypeEnum.Mm), new Unit(200.0, UnitTypeEnum.Mm), "Japanese rotated double postcard (148 mm by 200 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseEnvelopeChouNumber3, new Unit(120.0, UnitTypeEnum.Mm), new Unit(235.0, UnitTypeEnum.Mm), "Japanese Chou #3 envelope. Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseEnvelopeChouNumber3Rotated, new Unit(235.0, UnitTypeEnum.Mm), new Unit(120.0, UnitTypeEnum.Mm), "Japanese rotated Chou #3 envelope. Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseEnvelopeChouNumber4, new Unit(90.0, UnitTypeEnum.Mm), new Unit(205.0, UnitTypeEnum.Mm), "Japanese Chou #4 envelope. Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseEnvelopeChouNumber4Rotated, new Unit(205.0, UnitTypeEnum.Mm), new Unit(90.0, UnitTypeEnum.Mm), "Japanese rotated Chou #4 envelope. Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseEnvelopeKakuNumber2, new Unit(240.0, UnitTypeEnum.Mm), new Unit(332.0, UnitTypeEnum.Mm), "Japanese Kaku #2 envelope. Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseEnvelopeKakuNumber2Rotated, new Unit(332.0, UnitTypeEnum.Mm), new Unit(240.0, UnitTypeEnum.Mm), "Japanese rotated Kaku #2 envelope. Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseEnvelopeKakuNumber3, new Unit(216.0, UnitTypeEnum.Mm), new Unit(270.0, UnitTypeEnum.Mm), "Japanese Kaku #3 envelope. Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseEnvelopeKakuNumber3Rotated, new Unit(270.0, UnitTypeEnum.Mm), new Unit(216.0, UnitTypeEnum.Mm), "Japanese rotated Kaku #3 envelope. Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseEnvelopeYouNumber4, new Unit(105.0, UnitTypeEnum.Mm), new Unit(235.0, UnitTypeEnum.Mm), "Japanese You #4 envelope. Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapaneseEnvelopeYouNumber4Rotated, new Unit(235.0, UnitTypeEnum.Mm), new Unit(105.0, UnitTypeEnum.Mm), "Japanese You #4 rotated envelope. Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.JapanesePostcard, new Unit(100.0, UnitTypeEnum.Mm), new Unit(148.0, UnitTypeEnum.Mm), "Japanese postcard (100 mm by 148 mm)."), 
            new Paper(PaperKind.JapanesePostcardRotated, new Unit(148.0, UnitTypeEnum.Mm), new Unit(100.0, UnitTypeEnum.Mm), "Japanese rotated postcard (148 mm by 100 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.Ledger, new Unit(17.0, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "Ledger paper (17 in. by 11 in.)."), 
            new Paper(PaperKind.Legal, new Unit(8.5, UnitTypeEnum.Inch), new Unit(14.0, UnitTypeEnum.Inch), "Legal paper (8.5 in. by 14 in.)."), 
            new Paper(PaperKind.LegalExtra, new Unit(9.275, UnitTypeEnum.Inch), new Unit(15.0, UnitTypeEnum.Inch), "Legal extra paper (9.275 in. by 15 in.). This value is specific to the PostScript driver and is used only by Linotronic printers in order to conserve paper."), 
            new Paper(PaperKind.Letter, new Unit(8.5, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "Letter paper (8.5 in. by 11 in.)."), 
            new Paper(PaperKind.LetterExtra, new Unit(9.275, UnitTypeEnum.Inch), new Unit(12.0, UnitTypeEnum.Inch), "Letter extra paper (9.275 in. by 12 in.). This value is specific to the PostScript driver and is used only by Linotronic printers in order to conserve paper."), 
            new Paper(PaperKind.LetterExtraTransverse, new Unit(9.275, UnitTypeEnum.Inch), new Unit(12.0, UnitTypeEnum.Inch), "Letter extra transverse paper (9.275 in. by 12 in.)."), 
            new Paper(PaperKind.LetterPlus, new Unit(8.5, UnitTypeEnum.Inch), new Unit(12.69, UnitTypeEnum.Inch), "Letter plus paper (8.5 in. by 12.69 in.)."), 
            new Paper(PaperKind.LetterRotated, new Unit(11.0, UnitTypeEnum.Inch), new Unit(8.5, UnitTypeEnum.Inch), "Letter rotated paper (11 in. by 8.5 in.)."), 
            new Paper(PaperKind.LetterSmall, new Unit(8.5, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "Letter small paper (8.5 in. by 11 in.)."), 
            new Paper(PaperKind.LetterTransverse, new Unit(8.275, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "Letter transverse paper (8.275 in. by 11 in.)."), 
            new Paper(PaperKind.MonarchEnvelope, new Unit(3.875, UnitTypeEnum.Inch), new Unit(7.5, UnitTypeEnum.Inch), "Monarch envelope (3.875 in. by 7.5 in.)."), 
            new Paper(PaperKind.Note, new Unit(8.5, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "Note paper (8.5 in. by 11 in.)."), 
            new Paper(PaperKind.Number10Envelope, new Unit(4.125, UnitTypeEnum.Inch), new Unit(9.5, UnitTypeEnum.Inch), "#10 envelope (4.125 in. by 9.5 in.)."), 
            new Paper(PaperKind.Number11Envelope, new Unit(4.5, UnitTypeEnum.Inch), new Unit(10.375, UnitTypeEnum.Inch), "#11 envelope (4.5 in. by 10.375 in.)."), 
            new Paper(PaperKind.Number12Envelope, new Unit(4.75, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "#12 envelope (4.75 in. by 11 in.)."), 
            new Paper(PaperKind.Number14Envelope, new Unit(5.0, UnitTypeEnum.Inch), new Unit(11.5, UnitTypeEnum.Inch), "#14 envelope (5 in. by 11.5 in.)."), 
            new Paper(PaperKind.Number9Envelope, new Unit(3.875, UnitTypeEnum.Inch), new Unit(8.875, UnitTypeEnum.Inch), "#9 envelope (3.875 in. by 8.875 in.)."), 
            new Paper(PaperKind.PersonalEnvelope, new Unit(3.625, UnitTypeEnum.Inch), new Unit(6.5, UnitTypeEnum.Inch), "6 3/4 envelope (3.625 in. by 6.5 in.)."), 
            new Paper(PaperKind.Prc16K, new Unit(146.0, UnitTypeEnum.Mm), new Unit(215.0, UnitTypeEnum.Mm), "People's Republic of China 16K paper (146 mm by 215 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.Prc16KRotated, new Unit(146.0, UnitTypeEnum.Mm), new Unit(215.0, UnitTypeEnum.Mm), "People's Republic of China 16K rotated paper (146 mm by 215 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.Prc32K, new Unit(97.0, UnitTypeEnum.Mm), new Unit(151.0, UnitTypeEnum.Mm), "People's Republic of China 32K paper (97 mm by 151 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.Prc32KBig, new Unit(97.0, UnitTypeEnum.Mm), new Unit(151.0, UnitTypeEnum.Mm), "People's Republic of China 32K big paper (97 mm by 151 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.Prc32KBigRotated, new Unit(97.0, UnitTypeEnum.Mm), new Unit(151.0, UnitTypeEnum.Mm), "People's Republic of China 32K big rotated paper (97 mm by 151 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.Prc32KRotated, new Unit(97.0, UnitTypeEnum.Mm), new Unit(151.0, UnitTypeEnum.Mm), "People's Republic of China 32K rotated paper (97 mm by 151 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber1, new Unit(102.0, UnitTypeEnum.Mm), new Unit(165.0, UnitTypeEnum.Mm), "People's Republic of China #1 envelope (102 mm by 165 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber10, new Unit(324.0, UnitTypeEnum.Mm), new Unit(458.0, UnitTypeEnum.Mm), "People's Republic of China #10 envelope (324 mm by 458 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber10Rotated, new Unit(458.0, UnitTypeEnum.Mm), new Unit(324.0, UnitTypeEnum.Mm), "People's Republic of China #10 rotated envelope (458 mm by 324 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber1Rotated, new Unit(165.0, UnitTypeEnum.Mm), new Unit(102.0, UnitTypeEnum.Mm), "People's Republic of China #1 rotated envelope (165 mm by 102 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber2, new Unit(102.0, UnitTypeEnum.Mm), new Unit(176.0, UnitTypeEnum.Mm), "People's Republic of China #2 envelope (102 mm by 176 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber2Rotated, new Unit(176.0, UnitTypeEnum.Mm), new Unit(102.0, UnitTypeEnum.Mm), "People's Republic of China #2 rotated envelope (176 mm by 102 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber3, new Unit(125.0, UnitTypeEnum.Mm), new Unit(176.0, UnitTypeEnum.Mm), "People's Republic of China #3 envelope (125 mm by 176 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber3Rotated, new Unit(176.0, UnitTypeEnum.Mm), new Unit(125.0, UnitTypeEnum.Mm), "People's Republic of China #3 rotated envelope (176 mm by 125 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber4, new Unit(110.0, UnitTypeEnum.Mm), new Unit(208.0, UnitTypeEnum.Mm), "People's Republic of China #4 envelope (110 mm by 208 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber4Rotated, new Unit(208.0, UnitTypeEnum.Mm), new Unit(110.0, UnitTypeEnum.Mm), "People's Republic of China #4 rotated envelope (208 mm by 110 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber5, new Unit(110.0, UnitTypeEnum.Mm), new Unit(220.0, UnitTypeEnum.Mm), "People's Republic of China #5 envelope (110 mm by 220 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber5Rotated, new Unit(220.0, UnitTypeEnum.Mm), new Unit(110.0, UnitTypeEnum.Mm), "People's Republic of China Envelope #5 rotated envelope (220 mm by 110 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber6, new Unit(120.0, UnitTypeEnum.Mm), new Unit(230.0, UnitTypeEnum.Mm), "People's Republic of China #6 envelope (120 mm by 230 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber6Rotated, new Unit(230.0, UnitTypeEnum.Mm), new Unit(120.0, UnitTypeEnum.Mm), "People's Republic of China #6 rotated envelope (230 mm by 120 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber7, new Unit(160.0, UnitTypeEnum.Mm), new Unit(230.0, UnitTypeEnum.Mm), "People's Republic of China #7 envelope (160 mm by 230 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber7Rotated, new Unit(230.0, UnitTypeEnum.Mm), new Unit(160.0, UnitTypeEnum.Mm), "People's Republic of China #7 rotated envelope (230 mm by 160 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber8, new Unit(120.0, UnitTypeEnum.Mm), new Unit(309.0, UnitTypeEnum.Mm), "People's Republic of China #8 envelope (120 mm by 309 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber8Rotated, new Unit(309.0, UnitTypeEnum.Mm), new Unit(120.0, UnitTypeEnum.Mm), "People's Republic of China #8 rotated envelope (309 mm by 120 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber9, new Unit(229.0, UnitTypeEnum.Mm), new Unit(324.0, UnitTypeEnum.Mm), "People's Republic of China #9 envelope (229 mm by 324 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.PrcEnvelopeNumber9Rotated, new Unit(324.0, UnitTypeEnum.Mm), new Unit(229.0, UnitTypeEnum.Mm), "People's Republic of China #9 rotated envelope (324 mm by 229 mm). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.Quarto, new Unit(215.0, UnitTypeEnum.Mm), new Unit(275.0, UnitTypeEnum.Mm), "Quarto paper (215 mm by 275 mm)."), 
            new Paper(PaperKind.Standard10x11, new Unit(10.0, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "Standard paper (10 in. by 11 in.)."), 
            new Paper(PaperKind.Standard10x14, new Unit(10.0, UnitTypeEnum.Inch), new Unit(14.0, UnitTypeEnum.Inch), "Standard paper (10 in. by 14 in.)."), 
            new Paper(PaperKind.Standard11x17, new Unit(11.0, UnitTypeEnum.Inch), new Unit(17.0, UnitTypeEnum.Inch), "Standard paper (11 in. by 17 in.)."), 
            new Paper(PaperKind.Standard12x11, new Unit(12.0, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "Standard paper (12 in. by 11 in.). Requires Windows 98, Windows NT 4.0, or later."), 
            new Paper(PaperKind.Standard15x11, new Unit(15.0, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "Standard paper (15 in. by 11 in.)."), 
            new Paper(PaperKind.Standard9x11, new Unit(9.0, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "Standard paper (9 in. by 11 in.)."), 
            new Paper(PaperKind.Statement, new Unit(5.5, UnitTypeEnum.Inch), new Unit(8.5, UnitTypeEnum.Inch), "Statement paper (5.5 in. by 8.5 in.)."), 
            new Paper(PaperKind.Tabloid, new Unit(11.0, UnitTypeEnum.Inch), new Unit(17.0, UnitTypeEnum.Inch), "Tabloid paper (11 in. by 17 in.)."), 
            new Paper(PaperKind.TabloidExtra, new Unit(11.69, UnitTypeEnum.Inch), new Unit(18.0, UnitTypeEnum.Inch), "Tabloid extra paper (11.69 in. by 18 in.). This value is specific to the PostScript driver and is used only by Linotronic printers in order to conserve paper."), 
            new Paper(PaperKind.USStandardFanfold, new Unit(14.875, UnitTypeEnum.Inch), new Unit(11.0, UnitTypeEnum.Inch), "US standard fanfold (14.875 in. by 11 in.).")};
            /// <summary>
            /// Filled by the first call to GetCurrentLocaleDefaultPaperSize and reused for the rest
            /// of the process by every instance.
            /// </summary>
            private static string s_CurrentLocaleDefaultPaperSizeDescr;
            /// <summary>
            /// Set only through SetPageLayout. It gives access to the Document whose Dpi and
            /// DefaultUnit are needed to convert pixel and default units. It is null for a
            /// standalone instance, and copy constructors do not carry it over.
            /// </summary>
            private PageLayout _pageLayout;
            /// <summary>
            /// The XML attribute names equal the public property names. Margins start at
            /// c_DefMargin, one inch.
            /// </summary>
            [XmlAttribute("BottomMargin")]
            private Unit _bottomMargin = c_DefMargin;
            [XmlAttribute("Color")]
            private bool _color = true;
            [XmlAttribute("Height")]
            private Unit _height = c_DefHeight;
            [XmlAttribute("Landscape")]
            private bool _landscape = false;
            [XmlAttribute("LeftMargin")]
            private Unit _leftMargin = c_DefMargin;
            [XmlAttribute("PaperKind")]
            private PaperKind _paperKind = PaperKind.Letter;
            [XmlAttribute("PaperSourceKind")]
            private PaperSourceKind _paperSourceKind = PaperSourceKind.Upper;
            /// <summary>
            /// Null by default. NS_Serialize writes it only when it is not empty, and
            /// ToPageSettings uses it only when no printer source matches.
            /// </summary>
            [XmlAttribute("PaperSourceName")]
            private string _paperSourceName;
            /// <summary>
            /// Only meaningful when _paperSourceKind is Custom. NS_Serialize writes it only then,
            /// and ToPageSettings matches it against the printer's custom sources.
            /// </summary>
            [XmlAttribute("PaperSourceRawKind")]
            private int _paperSourceRawKind;
            [XmlAttribute("PrinterResolutionKind")]
            private PrinterResolutionKind _printerResolutionKind = PrinterResolutionKind.Custom;
            [XmlAttribute("PrinterResolutionX")]
            private int _printerResolutionX = 0;
            [XmlAttribute("PrinterResolutionY")]
            private int _printerResolutionY = 0;
            [XmlAttribute("RightMargin")]
            private Unit _rightMargin = c_DefMargin;
            [XmlAttribute("TopMargin")]
            private Unit _topMargin = c_DefMargin;
            /// <summary>
            /// When true, IsSameLayout and Compare ignore Landscape, Width and Height. Nothing else
            /// in this class reads it.
            /// </summary>
            [XmlAttribute("UsePrinterPaperSize")]
            private bool _usePrinterPaperSize;
            /// <summary>
            /// Together with _height this is always the size in the current orientation, not the
            /// portrait size. The Landscape setter swaps the pair.
            /// </summary>
            [XmlAttribute("Width")]
            private Unit _width = c_DefWidth;
            /// <summary>
            /// The field ids below run from c_pidFirst = 1 to 16 (0x10). NS_Serialize and
            /// NS_DeserializeProp use the same values written as literals. Changing an id therefore
            /// means editing both methods, and it breaks data already written with the old id.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal const int c_pidFirst = 1;
            private const int c_pidColor = 1;
            private const int c_pidUsePrinterPaperSize = 2;
            private const int c_pidPaperKind = 3;
            private const int c_pidLandscape = 4;
            private const int c_pidWidth = 5;
            private const int c_pidHeight = 6;
            private const int c_pidLeftMargin = 7;
            private const int c_pidTopMargin = 8;
            private const int c_pidRightMargin = 9;
            private const int c_pidBottomMargin = 10;
            private const int c_pidPaperSourceKind = 11;
            private const int c_pidPaperSourceName = 12;
            private const int c_pidPaperSourceRawKind = 13;
            private const int c_pidPrinterResolutionKind = 14;
            private const int c_pidPrinterResolutionX = 15;
            private const int c_pidPrinterResolutionY = 0x10;

            /// <summary>
            /// Field initializers alone give a Letter portrait page of 8.5 by 11 inches with 1-inch
            /// margins, color on and the upper paper source.
            /// </summary>
            public C1PageSettings()
            {
            }

            /// <summary>
            /// Copies every stored setting from source but not its page layout, so the new object
            /// has no Document until SetPageLayout is called.
            /// </summary>
            public C1PageSettings(C1PageSettings source)
            {
                this.AssignFrom(source);
            }

            /// <summary>
            /// The Landscape setter acts only if the value differs from the copied one. When it
            /// does, it swaps width and height and rotates the margins. Example: Letter portrait
            /// with margins L1 T2 R3 B4 becomes 11 by 8.5 inches with L2 T1 R4 B3.
            /// </summary>
            public C1PageSettings(C1PageSettings source, bool landscape)
            {
                this.AssignFrom(source);
                this.Landscape = landscape;
            }

            /// <summary>
            /// Takes the values from a System.Drawing.Printing.PageSettings. See
            /// AssignFrom(PageSettings) for how non-standard sizes become Custom.
            /// </summary>
            public C1PageSettings(PageSettings source)
            {
                this.AssignFrom(source);
            }

            /// <summary>
            /// Designer-oriented constructor for a standard paper kind. Margins arrive as strings
            /// and are turned into Unit by its explicit conversion, then validated by the margin
            /// setters.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public C1PageSettings(PaperKind paperSize, bool landscape, string leftMargin, string topMargin, string rightMargin, string bottomMargin)
            {
                // Custom has no size in the table and unknown kinds have no entry at all, so both
                // are rejected with an ArgumentException naming the parameter.
                if ((paperSize == PaperKind.Custom) || (PaperByKind(paperSize) == null))
                {
                    throw new ArgumentException("paperSize");
                }
                // The field is written before PaperKind is set because the PaperKind setter reads
                // _landscape to decide whether to store the table size as width-by-height or
                // height-by-width. Setting Landscape through its property here would also swap the
                // default sizes and margins.
                this._landscape = landscape;
                this.PaperKind = paperSize;
                // The margin setters run CheckSize, so a string in Em, Ex or line-spacing units
                // throws here.
                this.LeftMargin = (Unit) leftMargin;
                this.TopMargin = (Unit) topMargin;
                this.RightMargin = (Unit) rightMargin;
                this.BottomMargin = (Unit) bottomMargin;
            }

            /// <summary>
            /// Designer-oriented constructor for an explicit size. Each of the Width and Height
            /// setters runs UpdatePaperSize, which may pick a standard kind and a landscape flag
            /// from the size assembled so far.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public C1PageSettings(string width, string height, string leftMargin, string topMargin, string rightMargin, string bottomMargin)
            {
                // Width is set while Height still holds the default 11 inches, so the first
                // UpdatePaperSize sees a mixed pair. Only the pass made by the Height setter
                // decides the final result.
                this.Width = (Unit) width;
                this.Height = (Unit) height;
                this.LeftMargin = (Unit) leftMargin;
                this.TopMargin = (Unit) topMargin;
                this.RightMargin = (Unit) rightMargin;
                this.BottomMargin = (Unit) bottomMargin;
                // Overrides whatever kind UpdatePaperSize found, so an object built this way
                // always reports Custom. The landscape flag UpdatePaperSize derived stays.
                // Example: "5in" by "3in" matches no table entry, and 500 > 300 hundredths leaves
                // Landscape true.
                this._paperKind = PaperKind.Custom;
            }

            /// <summary>
            /// Same as the paper-kind constructor, plus the flag telling comparisons to ignore size
            /// and orientation.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public C1PageSettings(bool usePrinterPaperSize, PaperKind paperSize, bool landscape, string leftMargin, string topMargin, string rightMargin, string bottomMargin)
            {
                if ((paperSize == PaperKind.Custom) || (PaperByKind(paperSize) == null))
                {
                    throw new ArgumentException("paperSize");
                }
                // The flag is stored directly and does not influence the size assignments that
                // follow.
                this._usePrinterPaperSize = usePrinterPaperSize;
                this._landscape = landscape;
                this.PaperKind = paperSize;
                this.LeftMargin = (Unit) leftMargin;
                this.TopMargin = (Unit) topMargin;
                this.RightMargin = (Unit) rightMargin;
                this.BottomMargin = (Unit) bottomMargin;
            }

            /// <summary>
            /// Same as the width/height constructor, plus the UsePrinterPaperSize flag. The kind is
            /// forced to Custom in the same way.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public C1PageSettings(bool usePrinterPaperSize, string width, string height, string leftMargin, string topMargin, string rightMargin, string bottomMargin)
            {
                this._usePrinterPaperSize = usePrinterPaperSize;
                this.Width = (Unit) width;
                this.Height = (Unit) height;
                this.LeftMargin = (Unit) leftMargin;
                this.TopMargin = (Unit) topMargin;
                this.RightMargin = (Unit) rightMargin;
                this.BottomMargin = (Unit) bottomMargin;
                this._paperKind = PaperKind.Custom;
            }

            /// <summary>
            /// Runs the seven-argument paper-kind constructor first, then stores the paper source
            /// values directly without any check.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public C1PageSettings(bool usePrinterPaperSize, PaperKind paperSize, bool landscape, string leftMargin, string topMargin, string rightMargin, string bottomMargin, PaperSourceKind paperSourceKind, int paperSourceRawKind, string paperSourceName) : this(usePrinterPaperSize, paperSize, landscape, leftMargin, topMargin, rightMargin, bottomMargin)
            {
                // The raw kind is kept even when the source kind is not Custom, but it only
                // matters later when the source kind is Custom.
                this._paperSourceKind = paperSourceKind;
                this._paperSourceRawKind = paperSourceRawKind;
                this._paperSourceName = paperSourceName;
            }

            /// <summary>
            /// Runs the seven-argument size constructor first, then stores the paper source values
            /// directly.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public C1PageSettings(bool usePrinterPaperSize, string width, string height, string leftMargin, string topMargin, string rightMargin, string bottomMargin, PaperSourceKind paperSourceKind, int paperSourceRawKind, string paperSourceName) : this(usePrinterPaperSize, width, height, leftMargin, topMargin, rightMargin, bottomMargin)
            {
                this._paperSourceKind = paperSourceKind;
                this._paperSourceRawKind = paperSourceRawKind;
                this._paperSourceName = paperSourceName;
            }

            /// <summary>
            /// Full paper-kind constructor. The type converter emits a call to it for any
            /// non-Custom kind, so its parameter list must match the Type array used there.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public C1PageSettings(bool usePrinterPaperSize, PaperKind paperSize, bool landscape, string leftMargin, string topMargin, string rightMargin, string bottomMargin, PaperSourceKind paperSourceKind, int paperSourceRawKind, string paperSourceName, PrinterResolutionKind printerResolutionKind, int printerResolutionX, int printerResolutionY) : this(usePrinterPaperSize, paperSize, landscape, leftMargin, topMargin, rightMargin, bottomMargin)
            {
                this._paperSourceKind = paperSourceKind;
                this._paperSourceRawKind = paperSourceRawKind;
                this._paperSourceName = paperSourceName;
                // Resolution values are stored as given. A Custom kind with X and Y makes
                // ToPageSettings build a new PrinterResolution.
                this._printerResolutionKind = printerResolutionKind;
                this._printerResolutionX = printerResolutionX;
                this._printerResolutionY = printerResolutionY;
            }

            /// <summary>
            /// Full size-based constructor. The type converter emits a call to it when PaperKind is
            /// Custom, so its signature must match the Type array used there.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public C1PageSettings(bool usePrinterPaperSize, string width, string height, string leftMargin, string topMargin, string rightMargin, string bottomMargin, PaperSourceKind paperSourceKind, int paperSourceRawKind, string paperSourceName, PrinterResolutionKind printerResolutionKind, int printerResolutionX, int printerResolutionY) : this(usePrinterPaperSize, width, height, leftMargin, topMargin, rightMargin, bottomMargin)
            {
                this._paperSourceKind = paperSourceKind;
                this._paperSourceRawKind = paperSourceRawKind;
                this._paperSourceName = paperSourceName;
                this._printerResolutionKind = printerResolutionKind;
                this._printerResolutionX = printerResolutionX;
                this._printerResolutionY = printerResolutionY;
            }

            /// <summary>
            /// Writes every setting under its field id in ascending order. Enums are written as
            /// variable-length integers through an int cast, and Unit values as nested
            /// serializables. The paper source name is skipped when empty and the raw kind is
            /// skipped unless the source kind is Custom. Every other field is always written, even
            /// at its default.
            /// </summary>
            internal virtual void NS_Serialize(NativeWriter writer)
            {
                writer.WriteBooleanField(1, this._color);
                writer.WriteBooleanField(2, this._usePrinterPaperSize);
                writer.WriteVarInt64Field(3, (int) this._paperKind);
                writer.WriteBooleanField(4, this._landscape);
                writer.WriteSerializableField<Unit>(5, this._width);
                writer.WriteSerializableField<Unit>(6, this._height);
                writer.WriteSerializableField<Unit>(7, this._leftMargin);
                writer.WriteSerializableField<Unit>(8, this._topMargin);
                writer.WriteSerializableField<Unit>(9, this._rightMargin);
                writer.WriteSerializableField<Unit>(10, this._bottomMargin);
                writer.WriteVarInt64Field(11, (int) this._paperSourceKind);
                // An empty or null name is not written, so after deserializing into a fresh object
                // it stays null rather than becoming an empty string.
                writer.WriteStringFieldIfNotEmpty(12, this._paperSourceName);
                // Mirrors the use of the raw kind in ToPageSettings, where it is matched only for
                // custom sources.
                if (this.ShouldSerializePaperSourceRawKind())
                {
                    writer.WriteInt32Field(13, this._paperSourceRawKind);
                }
                // The resolution kind and both coordinates are written unconditionally, including
                // the default Custom with 0 and 0.
                writer.WriteVarInt64Field(14, (int) this._printerResolutionKind);
                writer.WriteInt32Field(15, this._printerResolutionX);
                writer.WriteInt32Field(0x10, this._printerResolutionY);
            }

            /// <summary>
            /// Reads fields until ReadFlag reports no more, handing each to NS_DeserializeProp.
            /// Fields missing from the data keep the values the object already had, i.e. the field
            /// initializers for a new instance.
            /// </summary>
            internal virtual void NS_Deserialize(NativeReader reader)
            {
                while (reader.ReadFlag())
                {
                    this.NS_DeserializeProp(reader);
                }
            }

            /// <summary>
            /// Restores each field by its id straight into the backing field, bypassing the
            /// property setters. No CheckSize runs, no UpdatePaperSize runs and Landscape does not
            /// swap anything, so the stored width, height, kind and orientation come back exactly
            /// as written. Ids that match no case change nothing here.
            /// </summary>
            internal virtual void NS_DeserializeProp(NativeReader reader)
            {
                switch (reader.Position)
                {
                    case 1:
                        this._color = reader.ReadBoolean();
                        break;

                    case 2:
                        this._usePrinterPaperSize = reader.ReadBoolean();
                        break;

                    case 3:
                        // The value is narrowed to int before the enum cast, mirroring the int
                        // cast used when writing.
                        this._paperKind = (PaperKind) (int) reader.ReadVarInt64();
                        break;

                    case 4:
                        this._landscape = reader.ReadBoolean();
                        break;

                    case 5:
                        // Passed by ref so the reader can fill the existing Unit value in place.
                        reader.ReadSerializable<Unit>(ref this._width);
                        break;

                    case 6:
                        reader.ReadSerializable<Unit>(ref this._height);
                        break;

                    case 7:
                        reader.ReadSerializable<Unit>(ref this._leftMargin);
                        break;

                    case 8:
                        reader.ReadSerializable<Unit>(ref this._topMargin);
                        break;

                    case 9:
                        reader.ReadSerializable<Unit>(ref this._rightMargin);
                        break;

                    case 10:
                        reader.ReadSerializable<Unit>(ref this._bottomMargin);
                        break;

                    case 11:
                        this._paperSourceKind = (PaperSourceKind) (int) reader.ReadVarInt64();
                        break;

                    case 12:
                        this._paperSourceName = reader.ReadString();
                        break;

                    case 13:
                        this._paperSourceRawKind = reader.ReadInt32();
                        break;

                    case 14:
                        this._printerResolutionKind = (PrinterResolutionKind) (int) reader.ReadVarInt64();
                        break;

                    case 15:
                        this._printerResolutionX = reader.ReadInt32();
                        break;

                    case 0x10:
                        this._printerResolutionY = reader.ReadInt32();
                        break;
                }
            }

            /// <summary>
            /// Named after the rule it encodes: a raw paper source kind has meaning only for a
            /// Custom source.
            /// </summary>
            private bool ShouldSerializePaperSourceRawKind()
            {
                return (this._paperSourceKind == PaperSourceKind.Custom);
            }

            /// <summary>
            /// Throws a general Exception, whose message shows the offending value, for any size
            /// IsValidPageSettingsSize rejects. These are relative units and anything that is not a
            /// LengthAbs.
            /// </summary>
            internal static void CheckSize(LengthBase size)
            {
                if (!IsValidPageSettingsSize(size))
                {
                    throw new Exception(string.Format("Size in C1PageSettings can't be specified as [{0}], it should be specified in absolute units.", size));
                }
            }

            /// <summary>
            /// Recomputes the kind and orientation from the current _width and _height. For Custom
            /// only the two fields are set, so the sizes stay as the caller gave them. For a
            /// standard kind, _landscape is set first so the PaperKind setter then writes the table
            /// size in that orientation. Example: 14 by 8.5 inches matches nothing upright, but
            /// swapped it matches Legal, so landscape is true and width and height become 14 and
            /// 8.5 inches from the Legal entry.
            /// </summary>
            private void UpdatePaperSize()
            {
                bool landscape;
                PaperKind paperKind;
                // Document is null without a page layout, and SelectPaperSize then returns Custom
                // for pixel or default units instead of converting them.
                SelectPaperSize(this.Document, this._width, this._height, out paperKind, out landscape);
                if (paperKind == PaperKind.Custom)
                {
                    this._paperKind = paperKind;
                    this._landscape = landscape;
                }
                else
                {
                    this._landscape = landscape;
                    this.PaperKind = paperKind;
                }
            }

            /// <summary>
            /// The only way to attach the owning layout. It does not recompute any sizes, even
            /// though Document now becomes available for unit conversion.
            /// </summary>
            internal void SetPageLayout(PageLayout pageLayout)
            {
                this._pageLayout = pageLayout;
            }

            /// <summary>
            /// Converts an absolute length to hundredths of an inch as a double. The cast to
            /// LengthAbs throws for any other length type. Default units are first replaced by the
            /// document's DefaultUnit, and default or pixel values use the document's Dpi as
            /// resolution, so document must be non-null in those two cases. Other units convert
            /// with resolution 0. Example: 25.4 mm gives 100.
            /// </summary>
            internal static double ToInHs(C1PrintDocument document, Unit value)
            {
                LengthAbs asUnit = (LengthAbs) value.AsUnit;
                UnitTypeEnum inHs = asUnit.Units;
                float resolution = 0f;
                switch (inHs)
                {
                    case UnitTypeEnum.Default:
                    {
                        inHs = document.DefaultUnit;
                        resolution = document.Dpi;
                        break;
                    }
                    case UnitTypeEnum.Pixel:
                        resolution = document.Dpi;
                        break;
                }
                return ConversionHelpers.ConvertUnits(asUnit.Value, inHs, UnitTypeEnum.InHs, resolution, 0f);
            }

            /// <summary>
            /// Integer variant used when filling PageSettings. When conversion would need a missing
            /// document it throws a message naming propName, and otherwise it truncates the result.
            /// Example: 210 mm is about 826.77 hundredths and becomes 826.
            /// </summary>
            internal static int ToInHs(C1PrintDocument document, Unit value, string propName)
            {
                LengthAbs asUnit = (LengthAbs) value.AsUnit;
                if (((asUnit.Units == UnitTypeEnum.Pixel) || (asUnit.Units == UnitTypeEnum.Default)) && (document == null))
                {
                    throw new Exception(string.Format("Can't build PageSettings object from C1PageSettings, the [{0}] property specified as [{1}] and can't be converted in hundredths of an inch.", propName, value));
                }
                return (int) ToInHs(document, value);
            }

            /// <summary>
            /// The as-cast makes null and non-absolute lengths return false. Among absolute lengths
            /// only Em, Ex and LineSpacing are refused, so pixel and default units pass here even
            /// though converting them later needs a document.
            /// </summary>
            internal static bool IsValidPageSettingsSize(LengthBase size)
            {
                LengthAbs asUnit = size as LengthAbs;
                return ((((asUnit != null) && (asUnit.Units != UnitTypeEnum.Em)) && (asUnit.Units != UnitTypeEnum.Ex)) && (asUnit.Units != UnitTypeEnum.LineSpacing));
            }

            /// <summary>
            /// Used both by the Landscape setter on the fields themselves and by FindPaperSize on
            /// its local copies.
            /// </summary>
            internal static void Swap(ref Unit v1, ref Unit v2)
            {
                Unit unit = v1;
                v1 = v2;
                v2 = unit;
            }

            /// <summary>
            /// width and height are value parameters, so the swap for landscape only changes local
            /// copies. Both sizes are compared in hundredths of an inch with
            /// ConversionHelpers.SizesApproximatelyEqual against each table entry in order. kind is
            /// written only on a match. Example: landscape with 14 by 8.5 inches compares 8.5 by
            /// 14, first equal to Legal, so kind becomes Legal and the result is true.
            /// </summary>
            internal static bool FindPaperSize(C1PrintDocument document, bool landscape, Unit width, Unit height, ref PaperKind kind)
            {
                if (landscape)
                {
                    Swap(ref width, ref height);
                }
                SizeF ef = new SizeF((float) ToInHs(document, width), (float) ToInHs(document, height));
                foreach (Paper paper in PaperSizes)
                {
                    SizeF ef2 = new SizeF((float) ToInHs(document, paper.Width), (float) ToInHs(document, paper.Height));
                    if (ConversionHelpers.SizesApproximatelyEqual(ef, ef2))
                    {
                        kind = paper.Kind;
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Chooses a kind and an orientation for a width/height pair. Without a document, pixel
            /// or default units cannot be converted, so the result is Custom portrait. Otherwise
            /// the upright match is tried first, so a size equal to a rotated table entry such as
            /// 420 by 297 mm comes back as A3Rotated with landscape false. Only then is the swapped
            /// match tried, and the last resort is Custom.
            /// </summary>
            internal static void SelectPaperSize(C1PrintDocument document, Unit width, Unit height, out PaperKind paperKind, out bool landscape)
            {
                if ((document == null) && ((width.Units == UnitTypeEnum.Default) || (width.Units == UnitTypeEnum.Pixel) || (height.Units == UnitTypeEnum.Default) || (height.Units == UnitTypeEnum.Pixel)))
                {
                    landscape = false;
                    paperKind = PaperKind.Custom;
                }
                else
                {
                    // Preset to Custom so the out parameter holds that value when neither
                    // FindPaperSize call matches.
                    paperKind = PaperKind.Custom;
                    if (FindPaperSize(document, false, width, height, ref paperKind))
                    {
                        landscape = false;
                    }
                    else if (FindPaperSize(document, true, width, height, ref paperKind))
                    {
                        landscape = true;
                    }
                    else
                    {
                        // With no table match the orientation comes from the truncated sizes
                        // alone. Example: 5 by 3 inches gives 500 > 300, so landscape is true.
                        // Equal sides give false.
                        landscape = ToInHs(document, width, null) > ToInHs(document, height, null);
                    }
                }
            }

            /// <summary>
            /// Linear scan over PaperSizes that returns null for kinds not in the table. Custom
            /// does have an entry, which is why callers test for Custom separately before treating
            /// a non-null result as a real size.
            /// </summary>
            internal static Paper PaperByKind(PaperKind paperKind)
            {
                foreach (Paper paper in PaperSizes)
                {
                    if (paper.Kind == paperKind)
                    {
                        return paper;
                    }
                }
                return null;
            }

            /// <summary>
            /// Both fields are assigned before a single UpdatePaperSize, so the lookup sees the new
            /// pair together. Setting Width and then Height through the setters would run a lookup
            /// on a mix of new width and old height.
            /// </summary>
            public void SetPaperSizes(Unit width, Unit height)
            {
                CheckSize(((Unit) width).AsUnit);
                CheckSize(this.Height.AsUnit);
                this._width = width;
                this._height = height;
                this.UpdatePaperSize();
            }

            /// <summary>
            /// Compares only what affects the page geometry, namely margins and, unless
            /// UsePrinterPaperSize is set, orientation and size. Color, paper source, resolution
            /// and the kind are ignored. Unit equality uses the == operator of Unit. A null other
            /// or a different UsePrinterPaperSize flag gives false.
            /// </summary>
            public bool IsSameLayout(C1PageSettings other)
            {
                if ((other == null) || (this._usePrinterPaperSize != other._usePrinterPaperSize))
                {
                    return false;
                }
                bool flag = (((this._leftMargin == other._leftMargin) && (this._topMargin == other._topMargin)) && (this._rightMargin == other._rightMargin)) && (this._bottomMargin == other._bottomMargin);
                if (flag && !this._usePrinterPaperSize)
                {
                    flag = ((this._landscape == other._landscape) && (this._width == other._width)) && (this._height == other._height);
                }
                return flag;
            }

            /// <summary>
            /// Like IsSameLayout but also compares color, paper source kind, raw kind and name, and
            /// resolution. _paperKind itself is never compared, so two objects with equal sizes but
            /// different kinds compare equal. When UsePrinterPaperSize is true, differing sizes and
            /// orientation are ignored as well.
            /// </summary>
            public bool Compare(C1PageSettings other)
            {
                if ((other == null) || (this._usePrinterPaperSize != other._usePrinterPaperSize))
                {
                    return false;
                }
                bool flag = (((((((((((this._color == other._color) && (this._leftMargin == other._leftMargin)) && (this._topMargin == other._topMargin)) && (this._rightMargin == other._rightMargin)) && (this._bottomMargin == other._bottomMargin)) && (this._paperSourceKind == other._paperSourceKind)) && (this._paperSourceRawKind == other._paperSourceRawKind)) && (this._paperSourceName == other._paperSourceName)) && (this._printerResolutionKind == other._printerResolutionKind)) && (this._printerResolutionX == other._printerResolutionX)) && (this._printerResolutionY == other._printerResolutionY));
                if (flag && !this._usePrinterPaperSize)
                {
                    flag = ((this._landscape == other._landscape) && (this._width == other._width)) && (this._height == other._height);
                }
                return flag;
            }

            /// <summary>
            /// Goes through the copy constructor, so the clone has no page layout attached.
            /// </summary>
            public C1PageSettings Clone()
            {
                return new C1PageSettings(this);
            }

            /// <summary>
            /// Copies every stored setting into the backing fields, bypassing the setters. No
            /// CheckSize, UpdatePaperSize or landscape swap runs, and the target's own page layout
            /// is kept. source must not be null.
            /// </summary>
            public void AssignFrom(C1PageSettings source)
            {
                this._usePrinterPaperSize = source._usePrinterPaperSize;
                this._paperKind = source._paperKind;
                this._landscape = source.Landscape;
                this._color = source.Color;
                this._width = source.Width;
                this._height = source.Height;
                this._leftMargin = source.LeftMargin;
                this._topMargin = source.TopMargin;
                this._rightMargin = source.RightMargin;
                this._bottomMargin = source.BottomMargin;
                this._paperSourceKind = source.PaperSourceKind;
                this._paperSourceRawKind = source._paperSourceRawKind;
                this._paperSourceName = source.PaperSourceName;
                this._printerResolutionKind = source.PrinterResolutionKind;
                this._printerResolutionX = source._printerResolutionX;
                this._printerResolutionY = source._printerResolutionY;
            }

            /// <summary>
            /// Imports a PageSettings, whose paper size is portrait with a separate Landscape flag
            /// and whose margins are in hundredths of an inch. UsePrinterPaperSize is always
            /// cleared. A source kind outside the PaperSourceKind enum is replaced by Upper, while
            /// its name and raw kind are kept as reported.
            /// </summary>
            public void AssignFrom(PageSettings source)
            {
                this._usePrinterPaperSize = false;
                this._color = source.Color;
                PaperSource paperSource = source.PaperSource;
                PrinterResolution printerResolution = source.PrinterResolution;
                PaperSize paperSize = source.PaperSize;
                Margins margins = source.Margins;
                bool landscape = source.Landscape;
                if (Enum.IsDefined(typeof(PaperSourceKind), paperSource.Kind))
                {
                    this._paperSourceKind = paperSource.Kind;
                }
                else
                {
                    this._paperSourceKind = PaperSourceKind.Upper;
                }
                this._paperSourceName = paperSource.SourceName;
                this._paperSourceRawKind = paperSource.RawKind;
                this._printerResolutionKind = printerResolution.Kind;
                this._printerResolutionX = printerResolution.X;
                this._printerResolutionY = printerResolution.Y;
                // A Custom or unknown kind is kept as a Custom page. Margins are stored in
                // hundredths of an inch directly, and the portrait paper size is turned sideways
                // here when the source is landscape. Example: a landscape 300 by 500 paper gives
                // width 500 and height 300. The Width and Height setters then derive Landscape
                // true, since 500 > 300 and nothing matches.
                if ((paperSize.Kind == PaperKind.Custom) || (PaperByKind(paperSize.Kind) == null))
                {
                    this._paperKind = PaperKind.Custom;
                    this._leftMargin = new Unit((double) margins.Left, UnitTypeEnum.InHs);
                    this._topMargin = new Unit((double) margins.Top, UnitTypeEnum.InHs);
                    this._rightMargin = new Unit((double) margins.Right, UnitTypeEnum.InHs);
                    this._bottomMargin = new Unit((double) margins.Bottom, UnitTypeEnum.InHs);
                    // The Height and Width setters each run UpdatePaperSize, so _paperKind and
                    // _landscape end up as derived from the final pair. A size that happens to
                    // match a table entry becomes that kind despite the Custom assigned above.
                    if (landscape)
                    {
                        this.Height = new Unit((double) paperSize.Width, UnitTypeEnum.InHs);
                        this.Width = new Unit((double) paperSize.Height, UnitTypeEnum.InHs);
                    }
                    else
                    {
                        this.Width = new Unit((double) paperSize.Width, UnitTypeEnum.InHs);
                        this.Height = new Unit((double) paperSize.Height, UnitTypeEnum.InHs);
                    }
                }
                else
                {
                    // Landscape is stored before PaperKind so that the setter orients the table
                    // size correctly. Margins are then converted from hundredths of an inch into
                    // the table entry's unit. Example: an A4 margin of 100 becomes 25.4 mm, and
                    // for Letter it becomes 1 inch.
                    this._landscape = landscape;
                    this.PaperKind = paperSize.Kind;
                    UnitTypeEnum units = this._width.Units;
                    this.LeftMargin = new Unit(ConversionHelpers.ConvertUnits((double) margins.Left, UnitTypeEnum.InHs, units, 0f, 0f), units);
                    this.TopMargin = new Unit(ConversionHelpers.ConvertUnits((double) margins.Top, UnitTypeEnum.InHs, units, 0f, 0f), units);
                    this.RightMargin = new Unit(ConversionHelpers.ConvertUnits((double) margins.Right, UnitTypeEnum.InHs, units, 0f, 0f), units);
                    this.BottomMargin = new Unit(ConversionHelpers.ConvertUnits((double) margins.Bottom, UnitTypeEnum.InHs, units, 0f, 0f), units);
                }
            }

            /// <summary>
            /// Builds a PageSettings, bound to printerSettings when one is given, otherwise to the
            /// default printer. The paper source is matched by raw kind for Custom and by kind
            /// otherwise, taking the first printer source that fits. When none fits, a new source
            /// carries the stored name and raw kind. The resolution is handled the same way, and
            /// for a non-Custom kind the printer's own default stays when nothing matches. Margins
            /// and size go through the integer ToInHs, which throws for units that cannot be
            /// converted without a document.
            /// </summary>
            public PageSettings ToPageSettings(C1PrintDocument document, PrinterSettings printerSettings)
            {
                PageSettings settings = (printerSettings == null) ? new PageSettings() : new PageSettings(printerSettings);
                settings.Color = this._color;
                PaperSource paperSource = null;
                if (this._paperSourceKind == PaperSourceKind.Custom)
                {
                    foreach (PaperSource source2 in settings.PrinterSettings.PaperSources)
                    {
                        if ((source2.Kind == PaperSourceKind.Custom) && (source2.RawKind == this._paperSourceRawKind))
                        {
                            paperSource = source2;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (PaperSource source3 in settings.PrinterSettings.PaperSources)
                    {
                        if (source3.Kind == this._paperSourceKind)
                        {
                            paperSource = source3;
                            break;
                        }
                    }
                }
                if (paperSource == null)
                {
                    paperSource = new PaperSource();
                    paperSource.SourceName = this._paperSourceName;
                    paperSource.RawKind = this._paperSourceRawKind;
                }
                settings.PaperSource = paperSource;
                // A Custom resolution cannot be picked from the printer's list, so a new
                // PrinterResolution is filled from the stored X and Y.
                if (this._printerResolutionKind == PrinterResolutionKind.Custom)
                {
                    PrinterResolution printerResolution = new PrinterResolution();
                    printerResolution.Kind = this._printerResolutionKind;
                    printerResolution.X = this._printerResolutionX;
                    printerResolution.Y = this._printerResolutionY;
                    settings.PrinterResolution = printerResolution;
                }
                else
                {
                    foreach (PrinterResolution printerResolution2 in settings.PrinterSettings.PrinterResolutions)
                    {
                        if (printerResolution2.Kind == this._printerResolutionKind)
                        {
                            settings.PrinterResolution = printerResolution2;
                            break;
                        }
                    }
                }
                settings.Margins.Left = ToInHs(document, this._leftMargin, "LeftMargin");
                settings.Margins.Top = ToInHs(document, this._topMargin, "TopMargin");
                settings.Margins.Right = ToInHs(document, this._rightMargin, "RightMargin");
                settings.Margins.Bottom = ToInHs(document, this._bottomMargin, "BottomMargin");
                // Passed by ref because FindRealPaperSize may flip it when the printer lists the
                // sheet only in the opposite orientation.
                bool landscape = this._landscape;
                PaperSize size = this.FindRealPaperSize(document, settings.PrinterSettings.PaperSizes, ref landscape);
                if (size != null)
                {
                    settings.Landscape = landscape;
                    settings.PaperSize = size;
                }
                else
                {
                    settings.Landscape = this._landscape;
                    settings.PaperSize = new PaperSize(string.Empty, ToInHs(document, this._width, "Width"), ToInHs(document, this._height, "Height"));
                }
                return settings;
            }

            /// <summary>
            /// Prefers the printer's entry with the same standard kind, returning the first one and
            /// leaving the orientation unchanged. Otherwise it compares the stored size, in
            /// hundredths of an inch, with each printer size upright and turned. A turned match
            /// flips landscape only for standard kinds. Example: Legal landscape is stored as 1400
            /// by 850. On a printer listing 850 by 1400 without the Legal kind, it matches turned
            /// and landscape becomes false. Returns null when nothing fits.
            /// </summary>
            private PaperSize FindRealPaperSize(C1PrintDocument document, PrinterSettings.PaperSizeCollection paperSizes, ref bool landscape)
            {
                if (this._paperKind != PaperKind.Custom)
                {
                    foreach (PaperSize size in paperSizes)
                    {
                        if (size.Kind == this._paperKind)
                        {
                            return size;
                        }
                    }
                }
                // Uses the double overload without a propName, so a missing document is not
                // reported with the descriptive message of the integer overload.
                SizeF ef = new SizeF((float) ToInHs(document, this._width), (float) ToInHs(document, this._height));
                foreach (PaperSize size3 in paperSizes)
                {
                    if (ConversionHelpers.SizesApproximatelyEqual(ef, new SizeF((float) size3.Width, (float) size3.Height)))
                    {
                        return size3;
                    }
                    if (ConversionHelpers.SizesApproximatelyEqual(ef, new SizeF((float) size3.Height, (float) size3.Width)))
                    {
                        if (this._paperKind != PaperKind.Custom)
                        {
                            landscape = !landscape;
                        }
                        return size3;
                    }
                }
                return null;
            }

            /// <summary>
            /// Builds PageSettings for the default printer.
            /// </summary>
            public PageSettings ToPageSettings(C1PrintDocument document)
            {
                return this.ToPageSettings(document, null);
            }

            /// <summary>
            /// Uses the attached layout's document, or null when SetPageLayout was never called. In
            /// that case pixel or default units make the conversion throw.
            /// </summary>
            public PageSettings ToPageSettings()
            {
                return this.ToPageSettings((this._pageLayout == null) ? null : this._pageLayout.Document);
            }

            /// <summary>
            /// Also returns true for Custom, because the table contains a Custom entry.
            /// </summary>
            public static bool IsPaperKindKnown(PaperKind paperKind)
            {
                return (PaperByKind(paperKind) != null);
            }

            /// <summary>
            /// Null-aware comparison: two nulls are equal, and a null against a non-null is not.
            /// For the case where only v2 is null, the instance Compare returns false.
            /// </summary>
            public static bool Compare(C1PageSettings v1, C1PageSettings v2)
            {
                return ((v1 != null) ? v1.Compare(v2) : (v2 == null));
            }

            /// <summary>
            /// Returns a default page size, margin and unit for the system default locale. The
            /// locale text is fetched once and cached. GetLocaleInfo is first called with no buffer
            /// to learn the needed capacity, then called again with a string of that size. When the
            /// first item gives a capacity of 1 or less, a second item is queried the same way.
            /// </summary>
            public static void GetCurrentLocaleDefaultPaperSize(out double width, out double height, out double margin, out UnitTypeEnum units)
            {
                if (s_CurrentLocaleDefaultPaperSizeDescr == null)
                {
                    int capacity = Win32.GetLocaleInfo(Win32.LOCALE.LOCALE_SYSTEM_DEFAULT, 0x100a, null, 0);
                    string text;
                    if (capacity > 1)
                    {
                        text = new string(' ', capacity);
                        capacity = Win32.GetLocaleInfo(Win32.LOCALE.LOCALE_SYSTEM_DEFAULT, 0x100a, text, capacity);
                    }
                    else
                    {
                        capacity = Win32.GetLocaleInfo(Win32.LOCALE.LOCALE_SYSTEM_DEFAULT, 7, null, 0);
                        text = new string(' ', capacity);
                        capacity = Win32.GetLocaleInfo(Win32.LOCALE.LOCALE_SYSTEM_DEFAULT, 7, text, capacity);
                    }
                    // new char[1] holds a single NUL character, so this strips the terminating
                    // NULs counted in the capacity before the text is compared below.
                    s_CurrentLocaleDefaultPaperSizeDescr = text.TrimEnd(new char[1]);
                }
                // Any text not listed here falls through to the 210 by 297 mm size with a 10 mm
                // margin after the switch.
                switch (s_CurrentLocaleDefaultPaperSizeDescr)
                {
                    // These values give 8.5 by 11 inches with a 1-inch margin.
                    case "USA":
                    case "CAN":
                    case "US":
                    case "CA":
                    case "1":
                    {
                        width = 8.5;
                        height = 11.0;
                        margin = 1.0;
                        units = UnitTypeEnum.Inch;
                        return;
                    }
                    // Gives 8.5 by 14 inches with a 1-inch margin.
                    case "5":
                    {
                        width = 8.5;
                        height = 14.0;
                        margin = 1.0;
                        units = UnitTypeEnum.Inch;
                        return;
                    }
                    // Gives 297 by 420 mm with a 10 mm margin.
                    case "8":
                    {
                        width = 297.0;
                        height = 420.0;
                        margin = 10.0;
                        units = UnitTypeEnum.Mm;
                        return;
                    }
                }
                width = 210.0;
                height = 297.0;
                margin = 10.0;
                units = UnitTypeEnum.Mm;
            }

            /// <summary>
            /// Tries three sources in turn. When C1PrintDocument.SharedFlagOne is true and a
            /// default printer name exists, it reads that printer through
            /// PrinterUtil.ReadPrinterSettings. When that read fails, it tries the default page
            /// settings of System.Drawing.Printing. In every other case, including any exception
            /// from that second attempt, it builds the page from GetCurrentLocaleDefaultPaperSize.
            /// </summary>
            public static C1PageSettings CreateDefaultPageSettings()
            {
                if (C1PrintDocument.SharedFlagOne)
                {
                    string defaultPrinterName = C1PrintDocument.DefaultPrinterName;
                    if ((defaultPrinterName != null) && (defaultPrinterName.Length > 0))
                    {
                        // These locals are passed by ref to ReadPrinterSettings, and their
                        // starting values are what it works from.
                        bool color = false;
                        bool landscape = false;
                        PaperKind paperSize = PaperKind.Custom;
                        int num = 0;
                        int num2 = 0;
                        PrinterResolutionKind kind = PrinterResolutionKind.Custom;
                        int x = 0;
                        int y = 0;
                        PaperSourceKind kind2 = PaperSourceKind.AutomaticFeed;
                        int rawKind = 7;
                        if (PrinterUtil.ReadPrinterSettings(defaultPrinterName, ref color, ref paperSize, ref num, ref num2, ref landscape, ref kind, ref x, ref y, ref kind2, ref rawKind))
                        {
                            C1PageSettings settings = new C1PageSettings();
                            settings.Color = color;
                            settings.PrinterResolutionKind = kind;
                            settings.PrinterResolutionX = x;
                            settings.PrinterResolutionY = y;
                            settings.PaperSourceKind = kind2;
                            settings.PaperSourceRawKind = rawKind;
                            // For a Custom or unknown kind the two sizes are divided by 10 with
                            // integer division and then treated as millimetres, so any remainder
                            // is dropped. Example: 2975 becomes 297 mm, about 1169 hundredths of
                            // an inch. Which value becomes width or height depends on the
                            // landscape flag that was read. The Width and Height setters then
                            // derive kind and orientation again.
                            if ((paperSize == PaperKind.Custom) || (PaperByKind(paperSize) == null))
                            {
                                settings._paperKind = PaperKind.Custom;
                                if (landscape)
                                {
                                    settings.Width = new Unit(ConversionHelpers.ConvertUnits(num / 10, UnitTypeEnum.Mm, UnitTypeEnum.InHs, 0f, 0f), UnitTypeEnum.InHs);
                                    settings.Height = new Unit(ConversionHelpers.ConvertUnits(num2 / 10, UnitTypeEnum.Mm, UnitTypeEnum.InHs, 0f, 0f), UnitTypeEnum.InHs);
                                }
                                else
                                {
                                    settings.Height = new Unit(ConversionHelpers.ConvertUnits(num / 10, UnitTypeEnum.Mm, UnitTypeEnum.InHs, 0f, 0f), UnitTypeEnum.InHs);
                                    settings.Width = new Unit(ConversionHelpers.ConvertUnits(num2 / 10, UnitTypeEnum.Mm, UnitTypeEnum.InHs, 0f, 0f), UnitTypeEnum.InHs);
                                }
                            }
                            else
                            {
                                // Landscape is set before PaperKind so the setter stores the table
                                // size in that orientation.
                                settings._landscape = landscape;
                                settings.PaperKind = paperSize;
                            }
                            // Margins of 1 inch are expressed in the unit the width ended up in.
                            // That is 25.4 for a millimetre table entry such as A4, 1 for an inch
                            // entry and 100 for the hundredths used in the custom branch.
                            UnitTypeEnum unitType = settings.Width.Units;
                            settings.LeftMargin = new Unit(ConversionHelpers.ConvertUnits(1.0, UnitTypeEnum.Inch, unitType, 0f, 0f), unitType);
                            settings.TopMargin = new Unit(ConversionHelpers.ConvertUnits(1.0, UnitTypeEnum.Inch, unitType, 0f, 0f), unitType);
                            settings.RightMargin = new Unit(ConversionHelpers.ConvertUnits(1.0, UnitTypeEnum.Inch, unitType, 0f, 0f), unitType);
                            settings.BottomMargin = new Unit(ConversionHelpers.ConvertUnits(1.0, UnitTypeEnum.Inch, unitType, 0f, 0f), unitType);
                            return settings;
                        }
                    }
                    // Creating or querying PrinterSettings can fail, and the empty catch swallows
                    // any exception so the locale fallback below still runs.
                    PrinterSettings settings2 = new PrinterSettings();
                    try
                    {
                        if (settings2.IsDefaultPrinter && settings2.IsValid)
                        {
                            // The return happens inside the try, but the finally block still runs
                            // before the method exits.
                            return new C1PageSettings(settings2.DefaultPageSettings);
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Runs on every path out of the try block: return, exception or
                        // fall-through.
                        Win32.FixFPU();
                    }
                }
                // Locale fallback. Width and Height go through their setters, so UpdatePaperSize
                // picks the kind. 210 by 297 mm becomes A4, 297 by 420 mm becomes A3 and 8.5 by 14
                // inches becomes Legal. 8.5 by 11 inches equals the defaults, so the setters
                // change nothing and the initial Letter stays.
                double width = 0.0;
                double height = 0.0;
                double margin = 0.0;
                UnitTypeEnum units = UnitTypeEnum.Default;
                GetCurrentLocaleDefaultPaperSize(out width, out height, out margin, out units);
                C1PageSettings settings3 = new C1PageSettings();
                settings3.Width = new Unit(width, units);
                settings3.Height = new Unit(height, units);
                settings3.LeftMargin = new Unit(margin, units);
                settings3.TopMargin = new Unit(margin, units);
                settings3.RightMargin = new Unit(margin, units);
                settings3.BottomMargin = new Unit(margin, units);
                return settings3;
            }

            /// <summary>
            /// Null until SetPageLayout has attached a layout.
            /// </summary>
            [Browsable(false)]
            public C1PrintDocument Document
            {
                get
                {
                    return ((this._pageLayout != null) ? this._pageLayout.Document : null);
                }
            }

            /// <summary>
            /// A plain flag with no side effects. Setting it changes neither sizes nor kind.
            /// </summary>
            public bool UsePrinterPaperSize
            {
                get
                {
                    return this._usePrinterPaperSize;
                }
                set
                {
                    this._usePrinterPaperSize = value;
                }
            }

            /// <summary>
            /// Read-only here. It can only be changed through SetPageLayout.
            /// </summary>
            [Browsable(false)]
            public PageLayout PageLayout
            {
                get
                {
                    return this._pageLayout;
                }
            }

            /// <summary>
            /// Changing the orientation swaps width with height, left with top margin and right
            /// with bottom margin. It leaves the kind alone and never runs UpdatePaperSize.
            /// Example: 8.5 by 11 inches with margins L1 T0.5 R1 B0.5 becomes 11 by 8.5 with L0.5
            /// T1 R0.5 B1. Assigning the current value does nothing.
            /// </summary>
            [RefreshProperties(RefreshProperties.All)]
            public bool Landscape
            {
                get
                {
                    return this._landscape;
                }
                set
                {
                    if (this._landscape != value)
                    {
                        this._landscape = value;
                        Swap(ref this._width, ref this._height);
                        Swap(ref this._leftMargin, ref this._topMargin);
                        Swap(ref this._rightMargin, ref this._bottomMargin);
                    }
                }
            }

            /// <summary>
            /// An equal value is ignored. Otherwise the size is validated and stored, then
            /// UpdatePaperSize may change PaperKind and Landscape. When a standard kind is found,
            /// it also replaces both width and height with the table values in the table's unit,
            /// e.g. 210 mm wide and 297 mm tall becomes A4.
            /// </summary>
            [RefreshProperties(RefreshProperties.All)]
            public Unit Width
            {
                get
                {
                    return this._width;
                }
                set
                {
                    if (!(this._width == value))
                    {
                        CheckSize(((Unit) value).AsUnit);
                        this._width = value;
                        this.UpdatePaperSize();
                    }
                }
            }

            /// <summary>
            /// Works like Width: an equal value is ignored, and a new one is validated, stored and
            /// followed by UpdatePaperSize, which may change the kind, the orientation and both
            /// sizes.
            /// </summary>
            [RefreshProperties(RefreshProperties.All)]
            public Unit Height
            {
                get
                {
                    return this._height;
                }
                set
                {
                    if (!(this._height == value))
                    {
                        CheckSize(((Unit) value).AsUnit);
                        this._height = value;
                        this.UpdatePaperSize();
                    }
                }
            }

            /// <summary>
            /// For a standard kind, the size comes from the table, turned when Landscape is true.
            /// Example: A4 in landscape gives width 297 mm and height 210 mm. Custom keeps the
            /// current size. An unknown kind throws an ArgumentException. The kind is not
            /// re-derived from the size afterwards.
            /// </summary>
            [RefreshProperties(RefreshProperties.All)]
            public PaperKind PaperKind
            {
                get
                {
                    return this._paperKind;
                }
                set
                {
                    this._paperKind = value;
                    if (this._paperKind != PaperKind.Custom)
                    {
                        Paper paper = PaperByKind(this._paperKind);
                        if (paper == null)
                        {
                            throw new ArgumentException(string.Format("Invalid PaperKind with code {0}.", value));
                        }
                        if (this._landscape)
                        {
                            this._height = paper.Width;
                            this._width = paper.Height;
                        }
                        else
                        {
                            this._width = paper.Width;
                            this._height = paper.Height;
                        }
                    }
                }
            }

            /// <summary>
            /// The DefaultValue matches c_DefColor and the field initializer.
            /// </summary>
            [DefaultValue(true)]
            public bool Color
            {
                get
                {
                    return this._color;
                }
                set
                {
                    this._color = value;
                }
            }

            /// <summary>
            /// Like the other margin setters, it ignores an equal value and rejects relative units
            /// through CheckSize. The margin is never checked against the page size.
            /// </summary>
            public Unit LeftMargin
            {
                get
                {
                    return this._leftMargin;
                }
                set
                {
                    if (!(this._leftMargin == value))
                    {
                        CheckSize(((Unit) value).AsUnit);
                        this._leftMargin = value;
                    }
                }
            }

            /// <summary>
            /// Rejects relative units through CheckSize. The Landscape setter swaps this value with
            /// LeftMargin.
            /// </summary>
            public Unit TopMargin
            {
                get
                {
                    return this._topMargin;
                }
                set
                {
                    if (!(this._topMargin == value))
                    {
                        CheckSize(((Unit) value).AsUnit);
                        this._topMargin = value;
                    }
                }
            }

            /// <summary>
            /// Rejects relative units through CheckSize. The Landscape setter swaps this value with
            /// BottomMargin.
            /// </summary>
            public Unit RightMargin
            {
                get
                {
                    return this._rightMargin;
                }
                set
                {
                    if (!(this._rightMargin == value))
                    {
                        CheckSize(((Unit) value).AsUnit);
                        this._rightMargin = value;
                    }
                }
            }

            /// <summary>
            /// Rejects relative units through CheckSize. The Landscape setter swaps this value with
            /// RightMargin.
            /// </summary>
            public Unit BottomMargin
            {
                get
                {
                    return this._bottomMargin;
                }
                set
                {
                    if (!(this._bottomMargin == value))
                    {
                        CheckSize(((Unit) value).AsUnit);
                        this._bottomMargin = value;
                    }
                }
            }

            /// <summary>
            /// Stored without checks. Whether it is Custom decides how ToPageSettings picks the
            /// printer source and whether the raw kind is serialized.
            /// </summary>
            public PaperSourceKind PaperSourceKind
            {
                get
                {
                    return this._paperSourceKind;
                }
                set
                {
                    this._paperSourceKind = value;
                }
            }

            /// <summary>
            /// Stored without checks. It is used when ToPageSettings builds a new PaperSource
            /// because no printer source matched.
            /// </summary>
            public string PaperSourceName
            {
                get
                {
                    return this._paperSourceName;
                }
                set
                {
                    this._paperSourceName = value;
                }
            }

            /// <summary>
            /// Stored without checks. It is only matched or serialized while PaperSourceKind is
            /// Custom.
            /// </summary>
            public int PaperSourceRawKind
            {
                get
                {
                    return this._paperSourceRawKind;
                }
                set
                {
                    this._paperSourceRawKind = value;
                }
            }

            /// <summary>
            /// Stored without checks. Custom makes ToPageSettings build a resolution from X and Y,
            /// and any other kind is looked up in the printer's list.
            /// </summary>
            public PrinterResolutionKind PrinterResolutionKind
            {
                get
                {
                    return this._printerResolutionKind;
                }
                set
                {
                    this._printerResolutionKind = value;
                }
            }

            /// <summary>
            /// Stored without checks. ToPageSettings uses it only for a Custom resolution kind.
            /// </summary>
            public int PrinterResolutionX
            {
                get
                {
                    return this._printerResolutionX;
                }
                set
                {
                    this._printerResolutionX = value;
                }
            }

            /// <summary>
            /// Stored without checks. ToPageSettings uses it only for a Custom resolution kind.
            /// </summary>
            public int PrinterResolutionY
            {
                get
                {
                    return this._printerResolutionY;
                }
                set
                {
                    this._printerResolutionY = value;
                }
            }

            /// <summary>
            /// The explicit interface members forward to the internal virtual methods, so a
            /// subclass can add fields by overriding those.
            /// </summary>
            void IC1NativeSerializable.Serialize(NativeWriter writer)
            {
                this.NS_Serialize(writer);
            }

            /// <summary>
            /// Forwards to NS_Deserialize, which reads until the reader reports no more fields.
            /// </summary>
            void IC1NativeSerializable.Deserialize(NativeReader reader)
            {
                this.NS_Deserialize(reader);
            }

            /// <summary>
            /// One row of the PaperSizes table. Width and Height hold the sheet size as listed, in
            /// millimetres or inches. The public fields can be changed, and any change affects
            /// every lookup made through the shared table.
            /// </summary>
            internal class Paper
            {
                public string Description;
                public System.Drawing.Printing.PaperKind Kind;
                public Unit Width;
                public Unit Height;

                public Paper(System.Drawing.Printing.PaperKind kind, Unit width, Unit height, string description)
                {
                    this.Kind = kind;
                    this.Width = width;
                    this.Height = height;
                    this.Description = description;
                }

                /// <summary>
                /// Example output: "A4: " followed by each Unit's own text for 210 mm and 297 mm,
                /// joined by " x ".
                /// </summary>
                public override string ToString()
                {
                    return string.Format("{0}: {1} x {2}", this.Kind, this.Width, this.Height);
                }
            }

            /// <summary>
            /// Lets the designer write a C1PageSettings as a constructor call. Units travel as
            /// their ToString text and are parsed back by the string-to-Unit conversion in the
            /// constructors.
            /// </summary>
            public class PageSettingsTypeConverter : ExpandableObjectConverter
            {
                public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
                {
                    if (type == typeof(InstanceDescriptor))
                    {
                        return true;
                    }
                    return base.CanConvertTo(context, type);
                }

                /// <summary>
                /// A Custom kind is written through the size-based 13-parameter constructor, which
                /// has no landscape argument. UpdatePaperSize derives the orientation again from
                /// the width and height. A standard kind is written through the kind-based
                /// constructor with Landscape. If either constructor cannot be found, the base
                /// converter handles the request.
                /// </summary>
                public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type type)
                {
                    if (type == typeof(InstanceDescriptor))
                    {
                        C1PageSettings settings = (C1PageSettings) value;
                        if (settings.PaperKind == PaperKind.Custom)
                        {
                            // This Type array must match the parameter list of the size-based full
                            // constructor exactly. Otherwise GetConstructor returns null and the
                            // code falls through to the base converter.
                            ConstructorInfo constructor = typeof(C1PageSettings).GetConstructor(new Type[] { typeof(bool), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(PaperSourceKind), typeof(int), typeof(string), typeof(PrinterResolutionKind), typeof(int), typeof(int) });
                            if (constructor != null)
                            {
                                return new InstanceDescriptor(constructor, new object[] { settings.UsePrinterPaperSize, settings.Width.ToString(), settings.Height.ToString(), settings.LeftMargin.ToString(), settings.TopMargin.ToString(), settings.RightMargin.ToString(), settings.BottomMargin.ToString(), settings.PaperSourceKind, settings.PaperSourceRawKind, settings.PaperSourceName, settings.PrinterResolutionKind, settings.PrinterResolutionX, settings.PrinterResolutionY });
                            }
                        }
                        else
                        {
                            // Must match the kind-based full constructor's parameters in count,
                            // order and type, or the lookup returns null.
                            ConstructorInfo info2 = typeof(C1PageSettings).GetConstructor(new Type[] { typeof(bool), typeof(PaperKind), typeof(bool), typeof(string), typeof(string), typeof(string), typeof(string), typeof(PaperSourceKind), typeof(int), typeof(string), typeof(PrinterResolutionKind), typeof(int), typeof(int) });
                            if (info2 != null)
                            {
                                return new InstanceDescriptor(info2, new object[] { settings.UsePrinterPaperSize, settings.PaperKind, settings.Landscape, settings.LeftMargin.ToString(), settings.TopMargin.ToString(), settings.RightMargin.ToString(), settings.BottomMargin.ToString(), settings.PaperSourceKind, settings.PaperSourceRawKind, settings.PaperSourceName, settings.PrinterResolutionKind, settings.PrinterResolutionX, settings.PrinterResolutionY });
                            }
                        }
                    }
                    // Reached for every other target type and whenever no matching constructor was
                    // found.
                    return base.ConvertTo(context, culture, value, type);
                }
            }
        }
}
