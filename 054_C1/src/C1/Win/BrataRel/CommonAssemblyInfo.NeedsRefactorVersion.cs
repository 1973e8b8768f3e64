/*
 * Declares the two combo box styles, DropDown (0) and DropDownList (1).
 */
namespace C1.Win.BrataRel
{
    public enum InputComboBoxStyle
    {
        DropDown,
        DropDownList,
    }
}
