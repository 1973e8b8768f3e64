/*
 * Saves and loads a fly-over camera path as XML. Save writes a root element holding a Settings
 * block (path type, frame rate, time span, auto speed, looping) and a Cameras block. That block
 * has one Camera element per entry, carrying name and active attributes and four space-separated
 * number lists. Load passes the same FlyOver object to a content handler, which reads the file
 * into it. Both methods do nothing when FlyOver is null, and each frees its helper objects in a
 * finally block even when an exception is thrown.
 */
using System;
using System.Linq;
using System.Text;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// FlyOver file descriptor.
    /// </summary>
    internal class T_3DFlyOverFile // must be class
    {
        /// <summary>
        /// Save reads this object and Load fills it in place; Load never creates a new one.
        /// </summary>
        public DRAROVEL_3DFlyOver FlyOver;

        // Save flyover
        public void Save(string _path)
        {
            // With nothing to write, no file is created.
            if (FlyOver == null)
                return;

            DRAROVEL_FileStream fs = new DRAROVEL_FileStream(_path, 65280u);
            // The writer writes into fs, so in the finally block it is freed before the stream.
            XML.DRAROVEL_SAXWriter writer = new XML.DRAROVEL_SAXWriter(fs);
            // One attribute list is shared by every element; it stays empty everywhere except on
            // Camera.
            XML.DRAROVEL_SAXAttributes atts = new XML.DRAROVEL_SAXAttributes();
            DRAROVEL_3DCamera camera;
            // Reused for each number list and cleared after each one.
            StringBuilder sb = new StringBuilder();

            try
            {

                writer.StartDocument();
                writer._XMLDecl("1.0", "UTF-8", "yes");
                writer.StartElement("", "LorlaRel_FlyOver",
                                    "LorlaRel_FlyOver", atts);

                writer.StartElement("", "Settings",
                                    "Settings", atts);

                writer.StartElement("", "PathType",
                                    "PathType", atts);
                // Only Linear and CubicSplines produce text; any other path type leaves the
                // PathType element empty.
                switch (FlyOver.PathType)
                {
                    case DRAROVEL_3DPathType.Linear:
                        writer.Characters("Linear");
                        break;
                    case DRAROVEL_3DPathType.CubicSplines:
                        writer.Characters("CubicSplines");
                        break;
                }
                writer.EndElement("", "PathType",
                                  "PathType");

                writer.StartElement("", "FPS",
                                    "FPS", atts);
                // The frame rate is written as integer text.
                writer.Characters(LorlaRel.RTL.__Global.IntToStr(FlyOver.FPS));
                writer.EndElement("", "FPS",
                                  "FPS");

                writer.StartElement("", "TimeSpan",
                                    "TimeSpan", atts);
                // Uses the same float formatter as the camera vectors, so a reader can parse both
                // the same way.
                writer.Characters(
                    LorlaRel.RTL.__Global.DotFloatToStr(FlyOver.TimeSpan));
                writer.EndElement("", "TimeSpan",
                                  "TimeSpan");

                writer.StartElement("", "AutoSpeed",
                                    "AutoSpeed", atts);
                // The settings flags pass "yes"/"no" through UpperCase, while the camera active
                // attribute below writes "yes"/"no" unchanged. A reader has to accept both
                // spellings.
                if (FlyOver.AutoSpeed)
                    writer.Characters(LorlaRel.RTL.__Global.UpperCase("yes"));
                else
                    writer.Characters(LorlaRel.RTL.__Global.UpperCase("no"));
                writer.EndElement("", "AutoSpeed",
                                  "AutoSpeed");

                writer.StartElement("", "Looped",
                                    "Looped", atts);
                if (FlyOver.Looped)
                    writer.Characters(LorlaRel.RTL.__Global.UpperCase("yes"));
                else
                    writer.Characters(LorlaRel.RTL.__Global.UpperCase("no"));
                writer.EndElement("", "Looped",
                                  "Looped");

                writer.EndElement("", "Settings",
                                  "Settings");

                writer.StartElement("", "Cameras",
                                    "Cameras", atts);
                // Cameras are written in index order, so loading keeps the order of the path
                // points.
                for (int i = 0; i < FlyOver.Count; i++)
                {
                    camera = FlyOver[i];

                    // Cleared first so attributes from the previous camera are not carried over.
                    atts.Clear();
                    atts.AddAttribute("", "name", "name", "", camera.Name);
                    if( camera.Active )
                        atts.AddAttribute("", "active", "active", "", "yes");
                    else
                        atts.AddAttribute("", "active", "active", "", "no");
                    writer.StartElement("", "Camera",
                                    "Camera", atts);
                    // Cleared again straight after the Camera start tag, so the child elements get
                    // no attributes.
                    atts.Clear();

                    writer.StartElement("", "Position",
                                        "Position", atts);
                    // Writes X, Y, Z and M joined by single spaces, giving text of the form "X Y Z
                    // M". PositionEx, Rotation and Reference follow the same pattern.
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Position.X));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Position.Y));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Position.Z));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Position.M));
                    writer.Characters(sb.ToString());
                    // Without this clear, the next vector would be appended after the previous
                    // one.
                    sb.Clear();
                    writer.EndElement("", "Position",
                                      "Position");

                    writer.StartElement("", "PositionEx",
                                        "PositionEx", atts);
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.PositionEx.X));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.PositionEx.Y));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.PositionEx.Z));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.PositionEx.M));
                    writer.Characters(sb.ToString());
                    sb.Clear();
                    writer.EndElement("", "PositionEx",
                                      "PositionEx");

                    writer.StartElement("", "Rotation",
                                        "Rotation", atts);
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Rotation.X));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Rotation.Y));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Rotation.Z));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Rotation.M));
                    writer.Characters(sb.ToString());
                    sb.Clear();
                    writer.EndElement("", "Rotation",
                                      "Rotation");

                    writer.StartElement("", "Reference",
                                        "Reference", atts);
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Reference.X));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Reference.Y));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Reference.Z));
                    sb.Append(' ');
                    sb.Append(LorlaRel.RTL.__Global.DotFloatToStr(camera.Reference.M));
                    writer.Characters(sb.ToString());
                    sb.Clear();
                    writer.EndElement("", "Reference",
                                      "Reference");

                    writer.EndElement("", "Camera",
                                      "Camera");
                }
                writer.EndElement("", "Cameras",
                                  "Cameras");

                writer.EndElement("", "LorlaRel_FlyOver",
                                  "LorlaRel_FlyOver");
                writer.EndDocument();
            }
            finally
            {
{
    // Frees the objects in the order builder, attributes, writer, stream.
    Object __o1 = (Object)sb;
    __Global.FreeObject(ref __o1);
    sb = (StringBuilder)__o1;
};
{
    Object __o1 = (Object)atts;
    __Global.FreeObject(ref __o1);
    atts = (XML.DRAROVEL_SAXAttributes)__o1;
};
{
    Object __o1 = (Object)writer;
    __Global.FreeObject(ref __o1);
    writer = (XML.DRAROVEL_SAXWriter)__o1;
};
{
    Object __o1 = (Object)fs;
    __Global.FreeObject(ref __o1);
    fs = (DRAROVEL_FileStream)__o1;
};
            }
        }


        // Load flyover
        public void Load(string _path)
        {
            // The handler needs an existing FlyOver to fill, so a null one means nothing is
            // loaded.
            if (FlyOver == null)
                return;

            T_3DFlyOverContentHandler handler = 
                new T_3DFlyOverContentHandler();

            try
            {
                // The handler gets the same reference, so whatever it reads lands in this
                // descriptor's FlyOver.
                handler.FlyOver = FlyOver;

                // do it
                handler.LoadFromFile(_path);
            }
            finally
            {
{
    // The handler is freed even if LoadFromFile throws; with no catch block, the exception still
    // reaches the caller.
    Object __o1 = (Object)handler;
    __Global.FreeObject(ref __o1);
    handler = (T_3DFlyOverContentHandler)__o1;
};
            }
        }
    }
}
