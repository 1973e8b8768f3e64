/*
 * Holds a static table of named paper sizes, each a Paper record of key, width, height and display
 * text, and answers lookups against it by C1PaperSize key, by System.Drawing.Printing.PaperKind
 * and by physical dimensions. The static constructor fills PaperSizes once, before any static
 * member of the class is first used, and the order of its Add calls is the order in which
 * FindPaper(bool, Unit, Unit) scans. PaperSizeCollection is a KeyedCollection keyed by Paper.Size,
 * so keyed lookups go through its internal dictionary, while the dimension search walks the items
 * in sequence. Conversions between PaperKind and C1PaperSize are plain enum casts on the
 * underlying numbers, and the reverse direction only succeeds for values up to
 * PrcEnvelopeNumber10Rotated. The two PaperByPaperSize overloads differ on Custom and on absent
 * keys: the PaperKind one returns null for Custom and throws for an absent key, while the
 * C1PaperSize one returns null for an absent key.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using SD = System.Drawing;
using SDC = System.Drawing.Printing;

namespace C1.Win.BeldaTor
{
    /// <summary>
    /// Helper class to convert paper sizes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class C1PaperSizeConverter
    {
        /// <summary>
        /// Represents paper
        /// </summary>
        public class Paper
        {
            /// <summary>
            /// Paper Size.
            /// </summary>
            public C1PaperSize Size;
            /// <summary>
            /// Width
            /// </summary>
            public Unit Width;
            /// <summary>
            /// Height
            /// </summary>
            public Unit Height;

            /// <summary>
            /// Description
            /// </summary>
            public string Description;

            /// <summary>
            /// Represents paper
            /// </summary>
            public Paper(C1PaperSize size, Unit width, Unit height, string description)
            {
                // Arguments are stored as given, with no checks on sign, unit or null description.
                // Size becomes the key once the Paper is added to a PaperSizeCollection, and
                // KeyedCollection does not notice later writes to this public field. Changing Size
                // on a Paper that is already in the collection therefore leaves the dictionary
                // under the old key, and lookups by the new key miss it.
                Size = size;
                // Width and Height keep whatever unit the caller chose. The table mixes millimetre
                // and inch values, and only FindPaper converts them to a common unit before
                // comparing, so any other code that compares these fields directly must convert
                // them first.
                Width = width;
                Height = height;
                // Description is plain display text and plays no part in any lookup. FindPaper
                // matches only on dimensions and the collection matches only on Size.
                Description = description;
            }
        }

        /// <summary>
        /// The collection of C1PaperSize.
        /// </summary>
        public class PaperSizeCollection : KeyedCollection<C1PaperSize, Paper>
        {
            /// <summary>
            /// Retrieve the key for a given item in the collection
            /// </summary>
            /// <param name="item">The object being retrieved from the collection</param>
            /// <returns>The paper size of the item</returns>
            protected override C1PaperSize GetKeyForItem(Paper item)
            {
                // KeyedCollection calls this on every Add and Insert to file the item in its
                // dictionary. Two Papers with the same Size cannot both be added: the second Add
                // throws ArgumentException.
                return item.Size;
            }

            /// <summary>
            /// Find paper from collection
            /// </summary>
            public Paper FindPaper(C1PaperSize ps)
            {
                // The base class creates Dictionary lazily when items are added, so it is null on
                // a collection that never held an item. Returning null here gives the same "not
                // found" answer as a missing key instead of a NullReferenceException.
                if (Dictionary == null) return null;
                Paper p;
                // TryGetValue is used instead of the indexer so that an absent key yields null
                // rather than a KeyNotFoundException. PaperByPaperSize(C1PaperSize) depends on
                // this null-returning behaviour.
                if (!Dictionary.TryGetValue(ps, out p))
                    return null;
                return p;
            }
        }

        /// <summary>
        /// Default paper size collection
        /// </summary>
        public static readonly PaperSizeCollection PaperSizes;

        /// <summary>
        /// Custom paper size constant
        /// </summary>
        public const SD.Printing.PaperKind CustomPaperSize = SDC.PaperKind.Custom;

        /// <summary>
        /// Runs once, before the first access to any static member, and is the only place the
        /// readonly PaperSizes field can be assigned. If any Add inside it throws, for example on a
        /// duplicate key, the runtime reports a TypeInitializationException and every later use of
        /// this class fails the same way.
        /// </summary>
        static C1PaperSizeConverter()
        {
            // The collection must exist before the Add calls below. The sequence of those calls
            // fixes both the dictionary content and the enumeration order that FindPaper relies on
            // when several entries share the same dimensions.
            PaperSizes = new PaperSizeCollection();
            // Each entry gives key, width, height and text. Here the sizes are in millimetres,
            // with width before height, so an upright page has the smaller number first, e.g. A2
            // is 420 wide by 594 high.
            PaperSizes.Add(new Paper(C1PaperSize.A2, new Unit(420, UnitTypeEnum.Mm), new Unit(594, UnitTypeEnum.Mm), "A2"));
            PaperSizes.Add(new Paper(C1PaperSize.A3, new Unit(297, UnitTypeEnum.Mm), new Unit(420, UnitTypeEnum.Mm), "A3"));
            PaperSizes.Add(new Paper(C1PaperSize.A3Extra, new Unit(322, UnitTypeEnum.Mm), new Unit(445, UnitTypeEnum.Mm), "A3 Extra"));
            // A3 Extra Transverse repeats the 322 x 445 mm pair of A3 Extra on the line above. A
            // dimension search for 322 x 445 mm therefore stops at A3 Extra, which comes first in
            // the scan, whenever Utils.SamePaperSizes accepts the match.
            PaperSizes.Add(new Paper(C1PaperSize.A3ExtraTransverse, new Unit(322, UnitTypeEnum.Mm), new Unit(445, UnitTypeEnum.Mm), "A3 Extra Transverse"));
            // Rotated entries store the pair swapped: A3 Rotated is 420 x 297 mm, while A3 is 297
            // x 420 mm. FindPaper can reach this entry without its landscape flag when the caller
            // passes 420 x 297 directly.
            PaperSizes.Add(new Paper(C1PaperSize.A3Rotated, new Unit(420, UnitTypeEnum.Mm), new Unit(297, UnitTypeEnum.Mm), "A3 Rotated"));
            // Transverse entries keep the upright pair, so A3 Transverse has the same 297 x 420 mm
            // as A3. Since A3 is added earlier, a dimension search returns A3 whenever both would
            // match.
            PaperSizes.Add(new Paper(C1PaperSize.A3Transverse, new Unit(297, UnitTypeEnum.Mm), new Unit(420, UnitTypeEnum.Mm), "A3 Transverse"));
            PaperSizes.Add(new Paper(C1PaperSize.A4, new Unit(210, UnitTypeEnum.Mm), new Unit(297, UnitTypeEnum.Mm), "A4"));
            PaperSizes.Add(new Paper(C1PaperSize.A4Extra, new Unit(236, UnitTypeEnum.Mm), new Unit(322, UnitTypeEnum.Mm), "A4 Extra"));
            PaperSizes.Add(new Paper(C1PaperSize.A4Plus, new Unit(210, UnitTypeEnum.Mm), new Unit(330, UnitTypeEnum.Mm), "A4 Plus"));
            PaperSizes.Add(new Paper(C1PaperSize.A4Rotated, new Unit(297, UnitTypeEnum.Mm), new Unit(210, UnitTypeEnum.Mm), "A4 Rotated"));
            // A4 Small and A4 Transverse (next line) share A4's 210 x 297 mm. FindPaper(false, 210
            // mm, 297 mm) meets A4 first and returns it, so reordering these lines changes what
            // the dimension search reports.
            PaperSizes.Add(new Paper(C1PaperSize.A4Small, new Unit(210, UnitTypeEnum.Mm), new Unit(297, UnitTypeEnum.Mm), "A4 Small"));
            PaperSizes.Add(new Paper(C1PaperSize.A4Transverse, new Unit(210, UnitTypeEnum.Mm), new Unit(297, UnitTypeEnum.Mm), "A4 Transverse"));
            PaperSizes.Add(new Paper(C1PaperSize.A5, new Unit(148, UnitTypeEnum.Mm), new Unit(210, UnitTypeEnum.Mm), "A5"));
            PaperSizes.Add(new Paper(C1PaperSize.A5Extra, new Unit(174, UnitTypeEnum.Mm), new Unit(235, UnitTypeEnum.Mm), "A5 Extra"));
            PaperSizes.Add(new Paper(C1PaperSize.A5Rotated, new Unit(210, UnitTypeEnum.Mm), new Unit(148, UnitTypeEnum.Mm), "A5 Rotated"));
            PaperSizes.Add(new Paper(C1PaperSize.A5Transverse, new Unit(148, UnitTypeEnum.Mm), new Unit(210, UnitTypeEnum.Mm), "A5 Transverse"));
            PaperSizes.Add(new Paper(C1PaperSize.A6, new Unit(105, UnitTypeEnum.Mm), new Unit(148, UnitTypeEnum.Mm), "A6"));
            PaperSizes.Add(new Paper(C1PaperSize.A6Rotated, new Unit(148, UnitTypeEnum.Mm), new Unit(105, UnitTypeEnum.Mm), "A6 Rotated"));
            PaperSizes.Add(new Paper(C1PaperSize.APlus, new Unit(227, UnitTypeEnum.Mm), new Unit(356, UnitTypeEnum.Mm), "A Plus"));
            PaperSizes.Add(new Paper(C1PaperSize.B4, new Unit(257, UnitTypeEnum.Mm), new Unit(364, UnitTypeEnum.Mm), "B4"));
            // B4 Envelope and ISO B4, added further down, are both 250 x 353 mm. The envelope
            // entry comes first in the scan and wins a dimension search for that size.
            PaperSizes.Add(new Paper(C1PaperSize.B4Envelope, new Unit(250, UnitTypeEnum.Mm), new Unit(353, UnitTypeEnum.Mm), "B4 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.B4JisRotated, new Unit(364, UnitTypeEnum.Mm), new Unit(257, UnitTypeEnum.Mm), "JIS B4 Rotated"));
            PaperSizes.Add(new Paper(C1PaperSize.B5, new Unit(182, UnitTypeEnum.Mm), new Unit(257, UnitTypeEnum.Mm), "B5"));
            PaperSizes.Add(new Paper(C1PaperSize.B5Envelope, new Unit(176, UnitTypeEnum.Mm), new Unit(250, UnitTypeEnum.Mm), "B5 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.B5Extra, new Unit(201, UnitTypeEnum.Mm), new Unit(276, UnitTypeEnum.Mm), "ISO B5 Extra"));
            PaperSizes.Add(new Paper(C1PaperSize.B5JisRotated, new Unit(257, UnitTypeEnum.Mm), new Unit(182, UnitTypeEnum.Mm), "JIS B5 Rotated"));
            PaperSizes.Add(new Paper(C1PaperSize.B5Transverse, new Unit(182, UnitTypeEnum.Mm), new Unit(257, UnitTypeEnum.Mm), "JIS B5 Transverse"));
            // This entry lists the larger value as width, 176 x 125 mm. Its swapped pair, 125 x
            // 176 mm, belongs to the PRC #3 envelope further down, so each orientation of this
            // size finds a different entry.
            PaperSizes.Add(new Paper(C1PaperSize.B6Envelope, new Unit(176, UnitTypeEnum.Mm), new Unit(125, UnitTypeEnum.Mm), "B6 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.B6Jis, new Unit(128, UnitTypeEnum.Mm), new Unit(182, UnitTypeEnum.Mm), "JIS B6"));
            PaperSizes.Add(new Paper(C1PaperSize.B6JisRotated, new Unit(182, UnitTypeEnum.Mm), new Unit(128, UnitTypeEnum.Mm), "JIS B6 Rotated"));
            PaperSizes.Add(new Paper(C1PaperSize.BPlus, new Unit(305, UnitTypeEnum.Mm), new Unit(487, UnitTypeEnum.Mm), "B Plus"));
            // C3 Envelope, PRC #10 Envelope and IsoC3 all store 324 x 458 mm. Being first, C3
            // Envelope is what FindPaper returns for that size.
            PaperSizes.Add(new Paper(C1PaperSize.C3Envelope, new Unit(324, UnitTypeEnum.Mm), new Unit(458, UnitTypeEnum.Mm), "C3 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.C4Envelope, new Unit(229, UnitTypeEnum.Mm), new Unit(324, UnitTypeEnum.Mm), "C4 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.C5Envelope, new Unit(162, UnitTypeEnum.Mm), new Unit(229, UnitTypeEnum.Mm), "C5 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.C65Envelope, new Unit(114, UnitTypeEnum.Mm), new Unit(229, UnitTypeEnum.Mm), "C65 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.C6Envelope, new Unit(114, UnitTypeEnum.Mm), new Unit(162, UnitTypeEnum.Mm), "C6 Envelope"));
            // First inch-based entry. FindPaper converts both inch and millimetre entries to
            // UnitTypeEnum.InHs, so they can be compared against a query given in either unit.
            PaperSizes.Add(new Paper(C1PaperSize.CSheet, new Unit(17, UnitTypeEnum.Inch), new Unit(22, UnitTypeEnum.Inch), "C"));
            // Custom is stored with Unit.Zero for both sides so that every C1PaperSize key used by
            // the lookups has an entry. PaperByPaperSize(PaperKind) still excludes it on purpose,
            // while PaperByPaperSize(C1PaperSize) returns this entry.
            PaperSizes.Add(new Paper(C1PaperSize.Custom, Unit.Zero, Unit.Zero, "The paper size is defined by the user."));
            PaperSizes.Add(new Paper(C1PaperSize.DLEnvelope, new Unit(110, UnitTypeEnum.Mm), new Unit(220, UnitTypeEnum.Mm), "DL Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.DSheet, new Unit(22, UnitTypeEnum.Inch), new Unit(34, UnitTypeEnum.Inch), "D Sheet"));
            PaperSizes.Add(new Paper(C1PaperSize.ESheet, new Unit(34, UnitTypeEnum.Inch), new Unit(44, UnitTypeEnum.Inch), "E Sheet"));
            // Fractional inch values are passed as doubles, e.g. Executive is 7.25 x 10.5 in. Any
            // rounding of these values happens in Unit.Convert when FindPaper turns them into
            // InHs.
            PaperSizes.Add(new Paper(C1PaperSize.Executive, new Unit(7.25, UnitTypeEnum.Inch), new Unit(10.5, UnitTypeEnum.Inch), "Executive"));
            PaperSizes.Add(new Paper(C1PaperSize.Folio, new Unit(8.5, UnitTypeEnum.Inch), new Unit(13, UnitTypeEnum.Inch), "Folio"));
            // German Legal Fanfold has the same 8.5 x 13 in as Folio on the line above. Folio is
            // reached first, so it wins the dimension search for 8.5 x 13 in.
            PaperSizes.Add(new Paper(C1PaperSize.GermanLegalFanfold, new Unit(8.5, UnitTypeEnum.Inch), new Unit(13, UnitTypeEnum.Inch), "German Legal Fanfold"));
            PaperSizes.Add(new Paper(C1PaperSize.GermanStandardFanfold, new Unit(8.5, UnitTypeEnum.Inch), new Unit(12, UnitTypeEnum.Inch), "German Standard Fanfold"));
            // The invite envelope is square, 220 x 220 mm. The landscape swap in FindPaper gives
            // the same query either way, so this entry is found with or without the flag.
            PaperSizes.Add(new Paper(C1PaperSize.InviteEnvelope, new Unit(220, UnitTypeEnum.Mm), new Unit(220, UnitTypeEnum.Mm), "Invite Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoB4, new Unit(250, UnitTypeEnum.Mm), new Unit(353, UnitTypeEnum.Mm), "ISO B4"));
            PaperSizes.Add(new Paper(C1PaperSize.ItalyEnvelope, new Unit(110, UnitTypeEnum.Mm), new Unit(230, UnitTypeEnum.Mm), "Italy Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseDoublePostcard, new Unit(200, UnitTypeEnum.Mm), new Unit(148, UnitTypeEnum.Mm), "Japanese Double Postcard"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseDoublePostcardRotated, new Unit(148, UnitTypeEnum.Mm), new Unit(200, UnitTypeEnum.Mm), "Japanese Rotated Double Postcard"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseEnvelopeChouNumber3, new Unit(120, UnitTypeEnum.Mm), new Unit(235, UnitTypeEnum.Mm), "Japanese Chou #3 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseEnvelopeChouNumber3Rotated, new Unit(235, UnitTypeEnum.Mm), new Unit(120, UnitTypeEnum.Mm), "Japanese Rotated Chou #3 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseEnvelopeChouNumber4, new Unit(90, UnitTypeEnum.Mm), new Unit(205, UnitTypeEnum.Mm), "Japanese Chou #4 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseEnvelopeChouNumber4Rotated, new Unit(205, UnitTypeEnum.Mm), new Unit(90, UnitTypeEnum.Mm), "Japanese Rotated Chou #4 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseEnvelopeKakuNumber2, new Unit(240, UnitTypeEnum.Mm), new Unit(332, UnitTypeEnum.Mm), "Japanese Kaku #2 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseEnvelopeKakuNumber2Rotated, new Unit(332, UnitTypeEnum.Mm), new Unit(240, UnitTypeEnum.Mm), "Japanese Rotated Kaku #2 envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseEnvelopeKakuNumber3, new Unit(216, UnitTypeEnum.Mm), new Unit(277, UnitTypeEnum.Mm), "Japanese Kaku #3 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseEnvelopeKakuNumber3Rotated, new Unit(277, UnitTypeEnum.Mm), new Unit(216, UnitTypeEnum.Mm), "Japanese Rotated Kaku #3 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseEnvelopeYouNumber4, new Unit(105, UnitTypeEnum.Mm), new Unit(235, UnitTypeEnum.Mm), "Japanese You #4 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapaneseEnvelopeYouNumber4Rotated, new Unit(235, UnitTypeEnum.Mm), new Unit(105, UnitTypeEnum.Mm), "Japanese You #4 Rotated Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.JapanesePostcard, new Unit(100, UnitTypeEnum.Mm), new Unit(148, UnitTypeEnum.Mm), "Japanese Postcard"));
            PaperSizes.Add(new Paper(C1PaperSize.JapanesePostcardRotated, new Unit(148, UnitTypeEnum.Mm), new Unit(100, UnitTypeEnum.Mm), "Japanese Rotated Postcard"));
            // Ledger is stored wider than tall, 17 x 11 in, while Tabloid further down is 11 x 17
            // in. The same sheet is therefore found as Ledger in one orientation and as Tabloid in
            // the other.
            PaperSizes.Add(new Paper(C1PaperSize.Ledger, new Unit(17, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "Ledger"));
            PaperSizes.Add(new Paper(C1PaperSize.Legal, new Unit(8.5, UnitTypeEnum.Inch), new Unit(14, UnitTypeEnum.Inch), "Legal"));
            PaperSizes.Add(new Paper(C1PaperSize.LegalExtra, new Unit(9.275, UnitTypeEnum.Inch), new Unit(15, UnitTypeEnum.Inch), "Legal Extra"));
            // Letter, 8.5 x 11 in, is added before Letter Small and Note, which repeat the same
            // pair. A dimension search for 8.5 x 11 in returns Letter.
            PaperSizes.Add(new Paper(C1PaperSize.Letter, new Unit(8.5, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "Letter"));
            PaperSizes.Add(new Paper(C1PaperSize.LetterExtra, new Unit(9.275, UnitTypeEnum.Inch), new Unit(12, UnitTypeEnum.Inch), "Letter Extra"));
            PaperSizes.Add(new Paper(C1PaperSize.LetterExtraTransverse, new Unit(9.275, UnitTypeEnum.Inch), new Unit(12, UnitTypeEnum.Inch), "Letter Extra Transverse"));
            PaperSizes.Add(new Paper(C1PaperSize.LetterPlus, new Unit(8.5, UnitTypeEnum.Inch), new Unit(12.69, UnitTypeEnum.Inch), "Letter Plus"));
            PaperSizes.Add(new Paper(C1PaperSize.LetterRotated, new Unit(11, UnitTypeEnum.Inch), new Unit(8.5, UnitTypeEnum.Inch), "Letter Rotated"));
            PaperSizes.Add(new Paper(C1PaperSize.LetterSmall, new Unit(8.5, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "Letter Small"));
            PaperSizes.Add(new Paper(C1PaperSize.LetterTransverse, new Unit(8.275, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "Letter Transverse"));
            PaperSizes.Add(new Paper(C1PaperSize.MonarchEnvelope, new Unit(3.875, UnitTypeEnum.Inch), new Unit(7.5, UnitTypeEnum.Inch), "Monarch Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.Note, new Unit(8.5, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "Note"));
            // Envelope sizes in this run are in inches with three-decimal fractions, e.g. #10 is
            // 4.125 x 9.5 in. Its swapped form, 9.5 x 4.125 in, is a separate entry near the end
            // of the table.
            PaperSizes.Add(new Paper(C1PaperSize.Number10Envelope, new Unit(4.125, UnitTypeEnum.Inch), new Unit(9.5, UnitTypeEnum.Inch), "#10 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.Number11Envelope, new Unit(4.5, UnitTypeEnum.Inch), new Unit(10.375, UnitTypeEnum.Inch), "#11 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.Number12Envelope, new Unit(4.75, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "#12 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.Number14Envelope, new Unit(5, UnitTypeEnum.Inch), new Unit(11.5, UnitTypeEnum.Inch), "#14 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.Number9Envelope, new Unit(3.875, UnitTypeEnum.Inch), new Unit(8.875, UnitTypeEnum.Inch), "#9 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PersonalEnvelope, new Unit(3.625, UnitTypeEnum.Inch), new Unit(6.5, UnitTypeEnum.Inch), "6 3/4 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.Prc16K, new Unit(146, UnitTypeEnum.Mm), new Unit(215, UnitTypeEnum.Mm), "People's Republic of China 16K"));
            PaperSizes.Add(new Paper(C1PaperSize.Prc16KRotated, new Unit(146, UnitTypeEnum.Mm), new Unit(215, UnitTypeEnum.Mm), "People's Republic of China 16K Eotated"));
            PaperSizes.Add(new Paper(C1PaperSize.Prc32K, new Unit(97, UnitTypeEnum.Mm), new Unit(151, UnitTypeEnum.Mm), "People's Republic of China 32K"));
            PaperSizes.Add(new Paper(C1PaperSize.Prc32KBig, new Unit(97, UnitTypeEnum.Mm), new Unit(151, UnitTypeEnum.Mm), "People's Republic of China 32K Big"));
            PaperSizes.Add(new Paper(C1PaperSize.Prc32KBigRotated, new Unit(97, UnitTypeEnum.Mm), new Unit(151, UnitTypeEnum.Mm), "People's Republic of China 32K Big"));
            PaperSizes.Add(new Paper(C1PaperSize.Prc32KRotated, new Unit(97, UnitTypeEnum.Mm), new Unit(151, UnitTypeEnum.Mm), "People's Republic of China 32K Rotated"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber1, new Unit(102, UnitTypeEnum.Mm), new Unit(165, UnitTypeEnum.Mm), "People's Republic of China #1 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber10, new Unit(324, UnitTypeEnum.Mm), new Unit(458, UnitTypeEnum.Mm), "People's Republic of China #10 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber10Rotated, new Unit(458, UnitTypeEnum.Mm), new Unit(324, UnitTypeEnum.Mm), "People's Republic of China #10 Rotated Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber1Rotated, new Unit(165, UnitTypeEnum.Mm), new Unit(102, UnitTypeEnum.Mm), "People's Republic of China #1 Rotated Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber2, new Unit(102, UnitTypeEnum.Mm), new Unit(176, UnitTypeEnum.Mm), "People's Republic of China #2 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber2Rotated, new Unit(176, UnitTypeEnum.Mm), new Unit(102, UnitTypeEnum.Mm), "People's Republic of China #2 Rotated Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber3, new Unit(125, UnitTypeEnum.Mm), new Unit(176, UnitTypeEnum.Mm), "People's Republic of China #3 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber3Rotated, new Unit(176, UnitTypeEnum.Mm), new Unit(125, UnitTypeEnum.Mm), "People's Republic of China #3 Rotated Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber4, new Unit(110, UnitTypeEnum.Mm), new Unit(208, UnitTypeEnum.Mm), "People's Republic of China #4 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber4Rotated, new Unit(208, UnitTypeEnum.Mm), new Unit(110, UnitTypeEnum.Mm), "People's Republic of China #4 Rotated Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber5, new Unit(110, UnitTypeEnum.Mm), new Unit(220, UnitTypeEnum.Mm), "People's Republic of China #5 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber5Rotated, new Unit(220, UnitTypeEnum.Mm), new Unit(110, UnitTypeEnum.Mm), "People's Republic of China #5 Rotated Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber6, new Unit(120, UnitTypeEnum.Mm), new Unit(230, UnitTypeEnum.Mm), "People's Republic of China #6 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber6Rotated, new Unit(230, UnitTypeEnum.Mm), new Unit(120, UnitTypeEnum.Mm), "People's Republic of China #6 Rotated Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber7, new Unit(160, UnitTypeEnum.Mm), new Unit(230, UnitTypeEnum.Mm), "People's Republic of China #7 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber7Rotated, new Unit(230, UnitTypeEnum.Mm), new Unit(160, UnitTypeEnum.Mm), "People's Republic of China #7 Rotated Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber8, new Unit(120, UnitTypeEnum.Mm), new Unit(309, UnitTypeEnum.Mm), "People's Republic of China #8 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber8Rotated, new Unit(309, UnitTypeEnum.Mm), new Unit(120, UnitTypeEnum.Mm), "People's Republic of China #8 Rotated Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber9, new Unit(229, UnitTypeEnum.Mm), new Unit(324, UnitTypeEnum.Mm), "People's Republic of China #9 Envelope"));
            PaperSizes.Add(new Paper(C1PaperSize.PrcEnvelopeNumber9Rotated, new Unit(324, UnitTypeEnum.Mm), new Unit(229, UnitTypeEnum.Mm), "People's Republic of China #9 Rotated Envelope"));
            // Quarto is entered in millimetres, 215 x 275, among otherwise inch-based US sizes.
            // The choice of unit does not matter to lookups because all comparisons happen after
            // conversion.
            PaperSizes.Add(new Paper(C1PaperSize.Quarto, new Unit(215, UnitTypeEnum.Mm), new Unit(275, UnitTypeEnum.Mm), "Quarto"));
            PaperSizes.Add(new Paper(C1PaperSize.Standard10x11, new Unit(10, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "10 x 11 in."));
            PaperSizes.Add(new Paper(C1PaperSize.Standard10x14, new Unit(10, UnitTypeEnum.Inch), new Unit(14, UnitTypeEnum.Inch), "10 x 14 in."));
            PaperSizes.Add(new Paper(C1PaperSize.Standard11x17, new Unit(11, UnitTypeEnum.Inch), new Unit(17, UnitTypeEnum.Inch), "11 x 17 in."));
            PaperSizes.Add(new Paper(C1PaperSize.Standard12x11, new Unit(12, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "12 x 11 in."));
            PaperSizes.Add(new Paper(C1PaperSize.Standard15x11, new Unit(15, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "15 x 11 in."));
            PaperSizes.Add(new Paper(C1PaperSize.Standard9x11, new Unit(9, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "9 x 11 in."));
            // Statement's description is its size in inches, 5.5 x 8.5, rather than a name.
            // Description is free text and nothing parses it.
            PaperSizes.Add(new Paper(C1PaperSize.Statement, new Unit(5.5, UnitTypeEnum.Inch), new Unit(8.5, UnitTypeEnum.Inch), "5.5 x 8.5 in."));
            PaperSizes.Add(new Paper(C1PaperSize.Tabloid, new Unit(11, UnitTypeEnum.Inch), new Unit(17, UnitTypeEnum.Inch), "Tabloid"));
            PaperSizes.Add(new Paper(C1PaperSize.TabloidExtra, new Unit(11.69, UnitTypeEnum.Inch), new Unit(18, UnitTypeEnum.Inch), "Tabloid Extra"));
            PaperSizes.Add(new Paper(C1PaperSize.USStandardFanfold, new Unit(14.875, UnitTypeEnum.Inch), new Unit(11, UnitTypeEnum.Inch), "US Standard Fanfold"));
            // From here on, entries are appended after the rest of the table. The table is not
            // sorted by key or by size, and only FindPaper's scan depends on this order.
            PaperSizes.Add(new Paper(C1PaperSize.A0, new Unit(841, UnitTypeEnum.Mm), new Unit(1189, UnitTypeEnum.Mm), "A0"));
            PaperSizes.Add(new Paper(C1PaperSize.A1, new Unit(594, UnitTypeEnum.Mm), new Unit(841, UnitTypeEnum.Mm), "A1"));
            PaperSizes.Add(new Paper(C1PaperSize.A7, new Unit(74, UnitTypeEnum.Mm), new Unit(105, UnitTypeEnum.Mm), "A7"));
            PaperSizes.Add(new Paper(C1PaperSize.A8, new Unit(52, UnitTypeEnum.Mm), new Unit(74, UnitTypeEnum.Mm), "A8"));
            PaperSizes.Add(new Paper(C1PaperSize.A9, new Unit(37, UnitTypeEnum.Mm), new Unit(52, UnitTypeEnum.Mm), "A9"));
            PaperSizes.Add(new Paper(C1PaperSize.A10, new Unit(26, UnitTypeEnum.Mm), new Unit(37, UnitTypeEnum.Mm), "A10"));
            PaperSizes.Add(new Paper(C1PaperSize.B0, new Unit(1000, UnitTypeEnum.Mm), new Unit(1414, UnitTypeEnum.Mm), "B0"));
            PaperSizes.Add(new Paper(C1PaperSize.B1, new Unit(707, UnitTypeEnum.Mm), new Unit(1000, UnitTypeEnum.Mm), "B1"));
            PaperSizes.Add(new Paper(C1PaperSize.B2, new Unit(500, UnitTypeEnum.Mm), new Unit(707, UnitTypeEnum.Mm), "B2"));
            PaperSizes.Add(new Paper(C1PaperSize.B3, new Unit(353, UnitTypeEnum.Mm), new Unit(500, UnitTypeEnum.Mm), "B3"));
            PaperSizes.Add(new Paper(C1PaperSize.B7, new Unit(88, UnitTypeEnum.Mm), new Unit(125, UnitTypeEnum.Mm), "B7"));
            PaperSizes.Add(new Paper(C1PaperSize.B8, new Unit(62, UnitTypeEnum.Mm), new Unit(88, UnitTypeEnum.Mm), "B8"));
            PaperSizes.Add(new Paper(C1PaperSize.B9, new Unit(44, UnitTypeEnum.Mm), new Unit(62, UnitTypeEnum.Mm), "B9"));
            PaperSizes.Add(new Paper(C1PaperSize.B10, new Unit(31, UnitTypeEnum.Mm), new Unit(44, UnitTypeEnum.Mm), "B10"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC0, new Unit(917, UnitTypeEnum.Mm), new Unit(1297, UnitTypeEnum.Mm), "IsoC0"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC1, new Unit(648, UnitTypeEnum.Mm), new Unit(917, UnitTypeEnum.Mm), "IsoC1"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC2, new Unit(458, UnitTypeEnum.Mm), new Unit(648, UnitTypeEnum.Mm), "IsoC2"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC3, new Unit(324, UnitTypeEnum.Mm), new Unit(458, UnitTypeEnum.Mm), "IsoC3"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC4, new Unit(229, UnitTypeEnum.Mm), new Unit(324, UnitTypeEnum.Mm), "IsoC4"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC5, new Unit(162, UnitTypeEnum.Mm), new Unit(229, UnitTypeEnum.Mm), "IsoC5"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC6, new Unit(114, UnitTypeEnum.Mm), new Unit(162, UnitTypeEnum.Mm), "IsoC6"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC7, new Unit(81, UnitTypeEnum.Mm), new Unit(114, UnitTypeEnum.Mm), "IsoC7"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC8, new Unit(57, UnitTypeEnum.Mm), new Unit(81, UnitTypeEnum.Mm), "IsoC8"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC9, new Unit(40, UnitTypeEnum.Mm), new Unit(57, UnitTypeEnum.Mm), "IsoC9"));
            PaperSizes.Add(new Paper(C1PaperSize.IsoC10, new Unit(28, UnitTypeEnum.Mm), new Unit(40, UnitTypeEnum.Mm), "IsoC10"));
            PaperSizes.Add(new Paper(C1PaperSize.ISODLEnvelopeRotated, new Unit(220, UnitTypeEnum.Mm), new Unit(110, UnitTypeEnum.Mm), "DL Envelope Rotated"));
            // SRA3 is listed wider than tall, 450 x 320 mm. An upright query of 320 x 450 mm
            // matches it only through the landscape swap in FindPaper, or through whatever
            // Utils.SamePaperSizes itself allows.
            PaperSizes.Add(new Paper(C1PaperSize.ISOSRA3, new Unit(450, UnitTypeEnum.Mm), new Unit(320, UnitTypeEnum.Mm), "SRA3"));
            // Japan Quadruple Hagaki Postcard repeats the 148 x 200 mm of Japanese Rotated Double
            // Postcard added earlier. The earlier entry wins a dimension search for that size.
            PaperSizes.Add(new Paper(C1PaperSize.JapanQuadrupleHagakiPostcard, new Unit(148, UnitTypeEnum.Mm), new Unit(200, UnitTypeEnum.Mm), "Japan Quadruple Hagaki Postcard"));
            PaperSizes.Add(new Paper(C1PaperSize.JISB0, new Unit(1030, UnitTypeEnum.Mm), new Unit(1456, UnitTypeEnum.Mm), "Jis B0"));
            PaperSizes.Add(new Paper(C1PaperSize.JISB1, new Unit(728, UnitTypeEnum.Mm), new Unit(1030, UnitTypeEnum.Mm), "Jis B1"));
            PaperSizes.Add(new Paper(C1PaperSize.JISB2, new Unit(515, UnitTypeEnum.Mm), new Unit(728, UnitTypeEnum.Mm), "Jis B2"));
            PaperSizes.Add(new Paper(C1PaperSize.JISB3, new Unit(364, UnitTypeEnum.Mm), new Unit(515, UnitTypeEnum.Mm), "Jis B3"));
            PaperSizes.Add(new Paper(C1PaperSize.JISB4, new Unit(257, UnitTypeEnum.Mm), new Unit(364, UnitTypeEnum.Mm), "Jis B4"));
            PaperSizes.Add(new Paper(C1PaperSize.JISB7, new Unit(91, UnitTypeEnum.Mm), new Unit(128, UnitTypeEnum.Mm), "Jis B7"));
            PaperSizes.Add(new Paper(C1PaperSize.JISB8, new Unit(64, UnitTypeEnum.Mm), new Unit(91, UnitTypeEnum.Mm), "Jis B8"));
            PaperSizes.Add(new Paper(C1PaperSize.JISB9, new Unit(45, UnitTypeEnum.Mm), new Unit(64, UnitTypeEnum.Mm), "Jis B9"));
            PaperSizes.Add(new Paper(C1PaperSize.JISB10, new Unit(32, UnitTypeEnum.Mm), new Unit(45, UnitTypeEnum.Mm), "Jis B10"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmericaArchitectureASheet, new Unit(9, UnitTypeEnum.Inch), new Unit(12, UnitTypeEnum.Inch), "Arch A"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmericaArchitectureBSheet, new Unit(12, UnitTypeEnum.Inch), new Unit(18, UnitTypeEnum.Inch), "Arch B"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmericaArchitectureCSheet, new Unit(18, UnitTypeEnum.Inch), new Unit(24, UnitTypeEnum.Inch), "Arch C"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmericaArchitectureDSheet, new Unit(24, UnitTypeEnum.Inch), new Unit(36, UnitTypeEnum.Inch), "Arch D"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmericaArchitectureESheet, new Unit(36, UnitTypeEnum.Inch), new Unit(48, UnitTypeEnum.Inch), "Arch E"));
            // This description repeats the enum member name instead of a display label. Nothing in
            // this class depends on the wording.
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmericaNumber10EnvelopeRotated, new Unit(9.5, UnitTypeEnum.Inch), new Unit(4.125, UnitTypeEnum.Inch), "NorthAmericaNumber10EnvelopeRotated"));
            // Super A and Super B, on the next line, repeat the dimensions of A Plus and B Plus
            // from earlier in the table. A dimension search for those sizes returns the earlier A
            // Plus and B Plus entries.
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmericaSuperA, new Unit(227, UnitTypeEnum.Mm), new Unit(356, UnitTypeEnum.Mm), "Super A"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmericaSuperB, new Unit(305, UnitTypeEnum.Mm), new Unit(487, UnitTypeEnum.Mm), "Super B"));
            PaperSizes.Add(new Paper(C1PaperSize.A3Plus, new Unit(329, UnitTypeEnum.Mm), new Unit(483, UnitTypeEnum.Mm), "A3 Plus"));
            // Every roll entry uses the same height value, so roll entries differ from one another
            // only in width. A query must match both that width and that height to select a roll.
            PaperSizes.Add(new Paper(C1PaperSize.Roll04Inch, new Unit(4, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 4 inch"));
            PaperSizes.Add(new Paper(C1PaperSize.Roll06Inch, new Unit(6, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 6 inch"));
            PaperSizes.Add(new Paper(C1PaperSize.Roll08Inch, new Unit(8, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 8 inch"));
            PaperSizes.Add(new Paper(C1PaperSize.Roll12Inch, new Unit(12, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 12 inch"));
            PaperSizes.Add(new Paper(C1PaperSize.Roll15Inch, new Unit(15, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 15 inch"));
            PaperSizes.Add(new Paper(C1PaperSize.Roll18Inch, new Unit(18, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 18 inch"));
            PaperSizes.Add(new Paper(C1PaperSize.Roll22Inch, new Unit(22, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 22 inch"));
            PaperSizes.Add(new Paper(C1PaperSize.Roll24Inch, new Unit(24, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 24 inch"));
            PaperSizes.Add(new Paper(C1PaperSize.Roll30Inch, new Unit(30, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 30 inch"));
            PaperSizes.Add(new Paper(C1PaperSize.Roll36Inch, new Unit(36, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 36 inch"));
            PaperSizes.Add(new Paper(C1PaperSize.Roll54Inch, new Unit(54, UnitTypeEnum.Inch), new Unit(457.2, UnitTypeEnum.Inch), "Roll 54 inch"));
            // This entry stores 100 x 148 mm, the same pair as Japanese Postcard, which is added
            // earlier. A dimension search for that pair stops at Japanese Postcard.
            PaperSizes.Add(new Paper(C1PaperSize.JapanDoubleHagakiPostcardRotated, new Unit(100, UnitTypeEnum.Mm), new Unit(148, UnitTypeEnum.Mm), "Japan Double Hagaki Postcard Rotated"));
            PaperSizes.Add(new Paper(C1PaperSize.JapanLPhoto, new Unit(89, UnitTypeEnum.Mm), new Unit(130, UnitTypeEnum.Mm), "Japan L Photo"));
            PaperSizes.Add(new Paper(C1PaperSize.Japan2LPhoto, new Unit(127, UnitTypeEnum.Mm), new Unit(178, UnitTypeEnum.Mm), "Japan 2L Photo"));
            PaperSizes.Add(new Paper(C1PaperSize.JapanYou1Envelope, new Unit(118, UnitTypeEnum.Mm), new Unit(173, UnitTypeEnum.Mm), "You 1"));
            PaperSizes.Add(new Paper(C1PaperSize.JapanYou2Envelope, new Unit(114, UnitTypeEnum.Mm), new Unit(162, UnitTypeEnum.Mm), "You 2"));
            PaperSizes.Add(new Paper(C1PaperSize.JapanYou3Envelope, new Unit(98, UnitTypeEnum.Mm), new Unit(148, UnitTypeEnum.Mm), "You 3"));
            PaperSizes.Add(new Paper(C1PaperSize.JapanYou6Envelope, new Unit(98, UnitTypeEnum.Mm), new Unit(190, UnitTypeEnum.Mm), "You 6"));
            PaperSizes.Add(new Paper(C1PaperSize.JapanYou6EnvelopeRotated, new Unit(190, UnitTypeEnum.Mm), new Unit(98, UnitTypeEnum.Mm), "You 6 Rotated"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmerica4x6, new Unit(4, UnitTypeEnum.Inch), new Unit(6, UnitTypeEnum.Inch), "North America 4x6"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmerica4x8, new Unit(4, UnitTypeEnum.Inch), new Unit(8, UnitTypeEnum.Inch), "North America 4x8"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmerica5x7, new Unit(5, UnitTypeEnum.Inch), new Unit(7, UnitTypeEnum.Inch), "North America 5x7"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmerica8x10, new Unit(8, UnitTypeEnum.Inch), new Unit(10, UnitTypeEnum.Inch), "North America 8x10"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmerica10x12, new Unit(10, UnitTypeEnum.Inch), new Unit(12, UnitTypeEnum.Inch), "North America 10x12"));
            PaperSizes.Add(new Paper(C1PaperSize.NorthAmerica14x17, new Unit(14, UnitTypeEnum.Inch), new Unit(17, UnitTypeEnum.Inch), "North America 14x17"));
            PaperSizes.Add(new Paper(C1PaperSize.BusinessCard, new Unit(55, UnitTypeEnum.Mm), new Unit(88, UnitTypeEnum.Mm), "Business Card"));
            // Last entry. New sizes appended after it are visited last by FindPaper, so they only
            // win a dimension search when no earlier entry matches. Any key added here must not
            // already be in the table, or the static constructor throws.
            PaperSizes.Add(new Paper(C1PaperSize.CreditCard, new Unit(53.98, UnitTypeEnum.Mm), new Unit(85.6, UnitTypeEnum.Mm), "Credit Card"));
        }

        /// <summary>
        /// Try to convert .net PaperKind to C1PaperSize
        /// </summary>
        public static bool TryToC1PaperSize(SD.Printing.PaperKind ps, out C1PaperSize cps)
        {
            // The cast keeps the numeric value and performs no range check, so every PaperKind,
            // including numbers that no C1PaperSize member names, produces some C1PaperSize.
            // Whether that number means the same paper depends on how C1PaperSize numbers its
            // members.
            cps = (C1PaperSize)ps;
            // Success is reported for every input. As a result, callers such as
            // PaperByPaperSize(PaperKind) can only be stopped by their own checks, not by this
            // method returning false.
            return true;
        }

        /// <summary>
        /// Try to convert C1PaperSize to .net PaperKind
        /// </summary>
        public static bool TryFromC1PaperSize(C1PaperSize cps, out SD.Printing.PaperKind ps)
        {
            // The comparison is on the underlying enum numbers: every C1PaperSize at or below
            // PrcEnvelopeNumber10Rotated is taken as a PaperKind value with the same number, and
            // anything numerically higher is rejected.
            if (cps <= C1PaperSize.PrcEnvelopeNumber10Rotated)
            {
                // This is a plain numeric cast. For example, the C1PaperSize whose number is n
                // becomes the PaperKind numbered n, with no table lookup.
                ps = (SDC.PaperKind)cps;
                return true;
            }
            // The out parameter must be assigned on every path, so rejected values get
            // PaperKind.Custom together with false. Callers that ignore the return value therefore
            // see Custom rather than a stale value.
            ps = SDC.PaperKind.Custom;
            return false;
        }

        /// <summary>
        /// Find the paper with the given size
        /// </summary>
        public static Paper FindPaper(bool landscape, Unit width, Unit height)
        {
            // The table stores most papers upright, so landscape dimensions are exchanged back
            // before comparing. Example: landscape with 297 mm x 210 mm becomes 210 x 297, which
            // reaches A4 first instead of A4 Rotated.
            if (landscape)
                Utils.Swap(ref width, ref height);
            // The query is converted to InHs once, outside the loop, so that mixed units compare
            // on one scale. For example, a query of 215.9 x 279.4 mm and the Letter entry of 8.5 x
            // 11 in are both compared in InHs.
            Interop.Size psz = new Interop.Size(width.Convert(UnitTypeEnum.InHs), height.Convert(UnitTypeEnum.InHs));
            // Items are visited in the order the static constructor added them, and the first
            // acceptable one is returned. Among entries with equal dimensions, such as A4, A4
            // Small and A4 Transverse, the earliest added entry is the result.
            foreach (Paper paper in PaperSizes)
            {
                // Each entry is converted on every call rather than cached, so the cost grows with
                // the table size for each search.
                var p = new Interop.Size(paper.Width.Convert(UnitTypeEnum.InHs), paper.Height.Convert(UnitTypeEnum.InHs));
                // Whether two sizes count as the same, and with what tolerance, is decided
                // entirely by Utils.SamePaperSizes. This method applies no orientation rule of its
                // own beyond the landscape swap above.
                if (Utils.SamePaperSizes(psz, p))
                    return paper;
            }
            // Null means no entry was accepted for the given dimensions, for example a size that
            // matches no entry in either unit.
            return null;
        }

        /// <summary>
        /// The paper corresponding to given PaperKind.
        /// </summary>
        public static Paper PaperByPaperSize(SD.Printing.PaperKind ps)
        {
            C1PaperSize cps;
            // Because TryToC1PaperSize always succeeds, this test in effect only rejects Custom.
            // Custom returns null even though the table holds an entry for it, unlike the
            // C1PaperSize overload.
            if (!TryToC1PaperSize(ps, out cps) || cps == C1PaperSize.Custom)
                return null;
            // The collection indexer throws KeyNotFoundException for a key with no entry. This
            // happens for a PaperKind whose number maps to a C1PaperSize that the table never
            // added, so callers of this overload cannot rely on null alone to mean "not found".
            return PaperSizes[cps];
        }

        /// <summary>
        /// The paper corresponding to given PaperKind.
        /// </summary>
        public static Paper PaperByPaperSize(C1PaperSize ps)
        {
            // This overload goes through FindPaper, which returns null for a key with no entry
            // instead of throwing. It also returns the Custom entry with its zero sizes, which the
            // PaperKind overload filters out.
            return PaperSizes.FindPaper(ps);
        }
    }
}
