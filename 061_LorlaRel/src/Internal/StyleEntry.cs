/*
 * Holds a named drawing style; Create returns a new entry, typed as object, that is enabled with
 * width 1, scale 1 and a solid pen.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;

    internal class StyleEntry
    {
        public string Name;
        public bool Enabled;
        public int Width;
        public int Scale;
        public DRAROVEL_PenStyle PenStyle;
        public string Description;
        public object Tag;

        public static object Create(string name)
        {
            // Description and Tag stay null, and callers cast the result back to StyleEntry.
            object result = new StyleEntry
            {
                Name = name,
                Enabled = true,
                Width = 1,
                Scale = 1,
                PenStyle = DRAROVEL_PenStyle.Solid
            };
            return result;
        }
    }
}
