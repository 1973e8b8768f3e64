using System.Reflection;
using C1.Framework;
using C1.Win.Ribbon;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class RibbonGalleryTests
    {
        // A click on a gallery item raises the item's Click.
        [Fact]
        public void ClickingAGalleryItemRaisesItsClick()
        {
            var gallery = new RibbonGallery();
            var item = new RibbonGalleryItem { Text = "Blue" };
            gallery.Items.Add(item);
            int clicks = 0;
            item.Click += (o, e) => clicks++;
            // The click is raised on the item's inner button element, which is reached by
            // reflection because neither property is public.
            object el = typeof(RibbonItem).GetProperty("XRibbonElement", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(item);
            ButtonElement content = (ButtonElement)el.GetType().GetProperty("ContentElement", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(el);
            content.PerformClick();
            // Exactly one Click must reach the handler. Counting also catches the event being
            // raised twice.
            Assert.Equal(1, clicks);
        }
    }
}
