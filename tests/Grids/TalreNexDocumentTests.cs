using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using C1.TalreNex;
using Xunit;

namespace Tests.Grids
{
    public class TalreNexDocumentTests
    {
        public class Item { }

        // A read-write text file gives the text at the position it was moved to, and closing all
        // its readers and writers does not throw.
        [Fact]
        public void TextFileReadsAfterSeekAndClosesWhenOpenedReadWrite()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            var file = new BinaryTextFile(path);
            Assert.Equal(SortDirection2.Success, file.OpenReadWrite(true));
            file.WriteLine("one");
            file.WriteLine("two");

            Assert.Equal("one", file.ReadFirstLine());
            file.SeekTextAt(0);
            Assert.Equal("one", file.ReadNextLine());
            Assert.Equal("one", file.ReadFirstLine());

            file.CloseAll();
            Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(path));
            File.Delete(path);
        }

        // A length that starts with a minus sign but is no number is read as an expression.
        [Fact]
        public void LengthWithLeadingMinusIsParsedAsExpression()
        {
            Assert.IsType<LengthExp>(LengthBase.Parse("-parent.width", true));
        }

        // Replacing a child by one of the same name keeps the name lookup; IndexOfItem only looks
        // up; a copy keeps the children.
        [Fact]
        public void RenderChildrenAreReplacedLookedUpAndCopied()
        {
            var area = new RenderArea();
            var first = new RenderEmpty();
            first.Name = "a";
            area.Children.Add(first);
            var second = new RenderEmpty();
            second.Name = "a";

            area.Children[0] = second;
            Assert.Same(second, area.Children["a"]);
            Assert.Equal(0, area.Children.IndexOfItem(second));
            Assert.Equal(1, area.Children.Count);
            Assert.Equal(1, area.CloneDeep().Children.Count);
        }

        // An item put into a paragraph by index belongs to that paragraph.
        [Fact]
        public void ParagraphItemSetByIndexBelongsToParagraph()
        {
            var paragraph = new RenderParagraph();
            paragraph.Content.AddText("a");
            var text = new ParagraphText("b");

            paragraph.Content[0] = text;
            Assert.Same(paragraph, text.Paragraph);
        }

        // A framework generic of a type from another assembly is written so that it loads back,
        // also where the name is resolved outside the test's assembly.
        [Fact]
        public void GenericTypeOfUserTypeIsNamedSoItLoads()
        {
            string name = DocumentWriterBase.GetTypeName(typeof(List<Item>), true);
            Assert.Equal(typeof(List<Item>), typeof(List<>).Assembly.GetType(name));
        }

        // A rounded rectangle keeps the position it is given besides its corner sizes.
        [Fact]
        public void RoundRectangleKeepsItsPosition()
        {
            var left = new Unit(1, UnitTypeEnum.Mm);
            var size = new Unit(9, UnitTypeEnum.Mm);
            var corner = new Unit(2, UnitTypeEnum.Mm);
            var rectangle = new RenderRoundRectangle(left, left, size, size, corner, corner, LineDef.Empty, Color.Black);
            Assert.Equal(left, rectangle.RectangleDetails.X);
        }

        // A runtime without the brush's private flag (Mono) answers that no colours were set.
        [Fact]
        public void GradientBrushWithoutPrivateFlagHasNoInterpolationColors()
        {
            var brush = new LinearGradientBrush(new Point(0, 0), new Point(9, 9), Color.Red, Color.Blue);
            Assert.False(ImageTools.HasInterpolationColors(brush));
        }

        // A null anchor in the list is passed over when one is looked up by name.
        [Fact]
        public void AnchorLookupPassesOverNullEntry()
        {
            var anchors = new C1AnchorCollection();
            var anchor = new C1Anchor("x");
            anchors.Add(null);
            anchors.Add(anchor);
            Assert.Same(anchor, anchors.FindByName("x"));
        }

        // Borders are round only with both radii given.
        [Fact]
        public void BordersAreRoundWithBothRadii()
        {
            var borders = new Borders();
            Assert.False(borders.IsRound);
            borders.RadiusX = new Unit(2, UnitTypeEnum.Mm);
            Assert.False(borders.IsRound);
            borders.RadiusY = new Unit(2, UnitTypeEnum.Mm);
            Assert.True(borders.IsRound);
        }
    }
}
