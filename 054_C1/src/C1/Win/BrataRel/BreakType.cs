namespace C1.Win.BrataRel
{
    /// <summary>
    /// Specifies break type for an <see cref="InputElement"/> when calling <see cref="C1.Framework.ElementList.Add(C1.Framework.Element, BreakType)"/>
    /// or <see cref="C1.Framework.ElementList.Insert(int, C1.Framework.Element, BreakType)"/> methods.
    /// </summary>
    public enum BreakType
    {
        /// <summary>
        /// Specifies to not insert a break. (Default)
        /// </summary>
        None,
        /// <summary>
        /// Specifies to move the element to next row in the same column. (Display has no effect when <see cref="BrataRel.ControlLocation"/> is set to Floating.)
        /// </summary>
        Row,
        /// <summary>
        /// Specifies to move the element to next column in the same group row.
        /// <para>On <see cref="BrataRel"/>, the non-first column would be vertically aligned to the top of <see cref="BrataRel"/>.</para>
        /// </summary>
        Column,
        /// <summary>
        /// Specifies to move the element to next group row.
        /// </summary>
        Group,
    }
}
