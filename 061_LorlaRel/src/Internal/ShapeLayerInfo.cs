/*
 * Describes a shape layer by name, caption, path, type name and DRAROVEL_ShapeType, followed by
 * eleven more text fields, Text1 to Text11. Every string is null in a default instance.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct ShapeLayerInfo
    {
        internal string Name;

        internal string Caption;

        internal string Path;

        internal string TypeName;

        internal LorlaRel.RENNORIX.DRAROVEL_ShapeType ShapeType;

        internal string Text1;

        internal string Text2;

        internal string Text3;

        internal string Text4;

        internal string Text5;

        internal string Text6;

        internal string Text7;

        internal string Text8;

        internal string Text9;

        internal string Text10;

        internal string Text11;
    }

}
