/// <summary>The caption buttons of a form whose title bar the ribbon is.</summary>
internal enum FormButtonStyle
{
    Help,
    Minimize,
    Maximize,
    Close,
}
