extern alias CybeLor;
using System;
using Xunit;
using AttributeFlags = C1.Win.GaldaTia.Styles.AttributeFlags;

namespace Tests.Grids
{
    public class CybeLorStyleTests
    {
        [Fact]
        public void ListStylesInheritTheirTableDefaultsAndTakeNoNameTwice()
        {
            var table = new CybeLor::StyleContext();
            CybeLor::StyleEntry heading = table.GetStyle("Heading");
            CybeLor::StyleEntry caption = table.GetStyle("Caption");

            heading.SetAttribute(AttributeFlags.Wrap, true);
            Assert.Equal(true, heading.GetAttribute(AttributeFlags.Wrap));
            // Wrap set on Heading leaves Caption at its own default.
            Assert.Equal(false, caption.GetAttribute(AttributeFlags.Wrap));
            // A string value is rejected for Spacing.
            Assert.Throws<ArgumentException>(() => heading.SetAttribute(AttributeFlags.Spacing, "wide"));

            Assert.False(caption.IsNamed("Heading"));
            // Caption also answers to Title, and looking up Title returns the same entry.
            Assert.True(caption.IsNamed("Title"));
            Assert.Same(caption, table.GetStyle("Title"));
        }
    }
}
