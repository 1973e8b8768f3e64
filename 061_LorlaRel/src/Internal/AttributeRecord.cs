/*
 * Holds one record of fifteen string fields and a shape type placed between the fourth and fifth
 * strings. All strings are null in a default instance.
 */
#pragma warning disable 1591
using LorlaRel.RENNORIX;

namespace Internal
{

  internal struct AttributeRecord
  {
    internal string Text1;

    internal string Text2;

    internal string Text3;

    internal string Text4;

    internal DRAROVEL_ShapeType ShapeType;

    internal string Text5;

    internal string Text6;

    internal string Text7;

    internal string Text8;

    internal string Text9;

    internal string Text10;

    internal string Text11;

    internal string Text12;

    internal string Text13;

    internal string Text14;

    internal string Text15;
  }
}
