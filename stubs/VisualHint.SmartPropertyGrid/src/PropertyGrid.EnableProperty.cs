// Stand-in for VisualHint's Smart PropertyGrid: switching a row on without naming the state.
namespace VisualHint.SmartPropertyGrid
{
    public partial class PropertyGrid
    {
        /// <summary>Switches a row on.</summary>
        public void EnableProperty(PropertyEnumerator propEnum)
        {
            EnableProperty(propEnum, true);
        }
    }
}
