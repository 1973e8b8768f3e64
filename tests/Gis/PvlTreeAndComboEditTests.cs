using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorlaRel.RENNORIX.PVL;
using Xunit;

namespace Tests.Gis
{
    public class PvlTreeAndComboEditTests
    {
        static DRAROVEL_PvlContext NewContext()
        {
            return new DRAROVEL_PvlContext(new Panel(), 96, 1, 1, false);
        }

        [Fact]
        public void ANodeCreatedAtAnIndexIsInsertedThere()
        {
            var tree = new DRAROVEL_PvlTree(NewContext());
            tree.Root.CreateNode("a");
            tree.Root.CreateNode("c");
            tree.Root.CreateNode("b", 1);
            // The native TreeView is checked, not only the wrapper, because an index insert must
            // reach the native nodes in the same place.
            var view = (TreeView)tree.NativeControl;
            Assert.Equal(new[] { "a", "b", "c" }, view.Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void AKeyPressHandlerReplacesOrDropsTheTypedKey()
        {
            var edit = new DRAROVEL_PvlComboEdit(NewContext());
            // The handler takes the key by ref: 'a' becomes 'b', and any other key becomes '\0'.
            edit.OnKeyPress = (object s, ref char k) => { k = k == 'a' ? 'b' : '\0'; };
            // Control.OnKeyPress is protected, so it is called by reflection to run the handler
            // without a real key press.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            var replaced = new KeyPressEventArgs('a');
            var dropped = new KeyPressEventArgs('x');
            onKeyPress.Invoke(edit.NativeControl, new object[] { replaced });
            onKeyPress.Invoke(edit.NativeControl, new object[] { dropped });
            Assert.Equal('b', replaced.KeyChar);
            // A key set to '\0' must be marked handled, so it is dropped rather than typed.
            Assert.True(dropped.Handled);
        }
    }
}
