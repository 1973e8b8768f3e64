// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): the base of a control's style theme.
namespace C1.Framework
{
    /// <summary>The default element styles of one kind of control; the control kind names the theme.</summary>
    public abstract class Theme
    {
        /// <summary>The name of the control this theme is for.</summary>
        protected abstract string ComponentType { get; }

        protected Theme() { }

        /// <summary>A theme with the given name.</summary>
        protected Theme(string name) { Name = name; }

        public string Name { get; }

        public override string ToString() => ComponentType;
    }
}
