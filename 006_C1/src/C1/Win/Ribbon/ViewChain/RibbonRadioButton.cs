namespace C1.Win.Ribbon
{
    /// <summary>
    /// A toggle button that a click presses but doesn't release: the radio buttons of the same list with the same
    /// <see cref="RibbonToggleButton.ToggleGroupName"/> (an empty one too), or all buttons of its
    /// <see cref="RibbonToggleGroup"/>, are one group of which one at most is pressed.
    /// </summary>
    public class RibbonRadioButton : RibbonToggleButton
    {
        /// <summary>Creates a radio button.</summary>
        public RibbonRadioButton()
            : base(false)
        {
        }

        internal override bool InToggleGroupWith(RibbonToggleButton other)
        {
            return base.InToggleGroupWith(other) || (other is RibbonRadioButton && other.ToggleGroupName == ToggleGroupName);
        }
    }
}
