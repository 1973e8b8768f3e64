// Stand-in (C1.Framework element engine): one side of the size set by layout code.
namespace C1.Framework
{
    public partial class Element
    {
        /// <summary>Sets the width worked out by layout without turning automatic width off.</summary>
        public void SetWidth(int width)
        {
            SetSize(new System.Drawing.Size(width, Height));
        }

        /// <summary>Sets the height worked out by layout without turning automatic height off.</summary>
        public void SetHeight(int height)
        {
            SetSize(new System.Drawing.Size(Width, height));
        }
    }
}
