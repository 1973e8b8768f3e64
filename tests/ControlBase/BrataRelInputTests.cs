using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using C1.Win.BrataRel;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BrataRelInputTests
    {
        // A masked text box that does not reset on space keeps that setting through a saved and
        // reloaded layout.
        [Fact]
        public void MaskedTextBoxKeepsResetOnSpaceThroughSaveAndLoad()
        {
            var stream = new MemoryStream();
            using (var panel = new BrataRel())
            {
                panel.Items.Add(new InputMaskedTextBox { Mask = "000", ResetOnSpace = false });
                panel.Save(stream);
            }
            stream.Position = 0;
            using (var panel = new BrataRel())
            {
                panel.Load(stream);
                Assert.False(panel.Items.OfType<InputMaskedTextBox>().Single().ResetOnSpace);
            }
        }

        // In HTML mode a tag that is never closed ends the search for a free letter: the text
        // comes back unchanged instead of the search starting over for ever.
        [Fact]
        public void AddAcceleratorEndsOnAnUnclosedTag()
        {
            MethodInfo add = typeof(InputUtil).GetMethod("AddAccelerator", BindingFlags.Static | BindingFlags.NonPublic);
            object used = Activator.CreateInstance(typeof(InputUtil).GetNestedType("AcceleratorTable", BindingFlags.NonPublic), true);
            object result = null;
            var worker = new Thread(() => result = add.Invoke(null, new object[] { "<b", true, used })) { IsBackground = true };
            worker.Start();
            Assert.True(worker.Join(5000), "AddAccelerator did not return");
            Assert.Equal("<b", result);
        }
    }
}
