/*
 * Reads a fly-over description from SAX parser events into the FlyOver object. StartElement
 * records which top-level block is open (Settings or Cameras) and which child element is open, as
 * small integer codes. Characters uses those codes to decide where the text goes: to a FlyOver
 * setting, or to a point field of currentCamera. EndElement clears the element code and, when a
 * Camera element closes, hands the camera it has built to FlyOver.
 */
namespace Internal
{
    internal class FlyOverXmlHandler : LorlaRel.XML.DRAROVEL_SAXContentHandler
    {
        /// <summary>
        /// Working camera that Characters fills in. It is never reset between cameras, so a field
        /// that a later Camera omits keeps the value set for an earlier one.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_3DCamera currentCamera;

        /// <summary>
        /// 0 before any block has opened, 1 after Settings starts, 2 after Cameras starts. It
        /// changes only when one of those two elements starts, never when an element ends.
        /// </summary>
        private int section;

        /// <summary>
        /// The meaning of a code depends on section. For example, 1 is PathType under Settings but
        /// Position under Cameras. A value of 0 makes Characters ignore text, except under
        /// Settings, where the switch simply has no case for it.
        /// </summary>
        private int element;

        /// <summary>
        /// Must be assigned before parsing starts, because Characters and EndElement use it without
        /// any null check.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_3DFlyOver FlyOver;

        public override void StartElement(string uri, string localName, string qName, LorlaRel.XML.IVBSAXAttributes attributes)
        {
            if (LorlaRel.RTL.__Global.CompareText(localName, "Settings") == 0)
            {
                section = 1;
                return;
            }
            if (LorlaRel.RTL.__Global.CompareText(localName, "Cameras") == 0)
            {
                section = 2;
                return;
            }
            // Any other element under Settings sets the code to 0, so text from unknown elements
            // is dropped.
            if (section == 1)
            {
                if (LorlaRel.RTL.__Global.CompareText(localName, "PathType") == 0)
                {
                    element = 1;
                }
                else
                {
                    if (LorlaRel.RTL.__Global.CompareText(localName, "FPS") == 0)
                    {
                        element = 2;
                    }
                    else
                    {
                        if (LorlaRel.RTL.__Global.CompareText(localName, "TimeSpan") == 0)
                        {
                            element = 3;
                        }
                        else
                        {
                            if (LorlaRel.RTL.__Global.CompareText(localName, "AutoSpeed") == 0)
                            {
                                element = 4;
                            }
                            else
                            {
                                if (LorlaRel.RTL.__Global.CompareText(localName, "Looped") == 0)
                                {
                                    element = 5;
                                }
                                else
                                {
                                    element = 0;
                                }
                            }
                        }
                    }
                }
                return;
            }
            if (section == 2)
            {
                // A Camera start takes only its attributes and leaves element as it was. After a
                // previous end tag that value is 0, so whitespace before the first child element
                // is ignored.
                if (LorlaRel.RTL.__Global.CompareText(localName, "Camera") == 0)
                {
                    // Attributes are read by position rather than by name. The first is taken as
                    // the name and the second as the active flag, and any value other than "yes"
                    // counts as inactive.
                    currentCamera.Name = attributes.GetValue(0);
                    if (LorlaRel.RTL.__Global.CompareText(attributes.GetValue(1), "yes") == 0)
                    {
                        currentCamera.Active = true;
                    }
                    else
                    {
                        currentCamera.Active = false;
                    }
                }
                else
                {
                    if (LorlaRel.RTL.__Global.CompareText(localName, "Position") == 0)
                    {
                        element = 1;
                    }
                    else
                    {
                        if (LorlaRel.RTL.__Global.CompareText(localName, "PositionEx") == 0)
                        {
                            element = 2;
                        }
                        else
                        {
                            if (LorlaRel.RTL.__Global.CompareText(localName, "Rotation") == 0)
                            {
                                element = 3;
                            }
                            else
                            {
                                if (LorlaRel.RTL.__Global.CompareText(localName, "Reference") == 0)
                                {
                                    element = 4;
                                }
                                else
                                {
                                    element = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text is routed by the current section and element pair.
        /// </summary>
        public override void Characters(string text)
        {
            if (section == 1)
            {
                switch (element)
                {
                    case 1:
                        // Any value other than "Linear", including empty text, selects
                        // CubicSplines.
                        if (LorlaRel.RTL.__Global.CompareText(text, "Linear") == 0)
                        {
                            FlyOver.PathType = LorlaRel.RENNORIX.DRAROVEL_3DPathType.Linear;
                        }
                        else
                        {
                            FlyOver.PathType = LorlaRel.RENNORIX.DRAROVEL_3DPathType.CubicSplines;
                        }
                        break;
                    case 2:
                        // The text is parsed directly, so surrounding whitespace or a non-numeric
                        // value reaches StrToInt unchanged.
                        FlyOver.FPS = LorlaRel.RTL.__Global.StrToInt(text);
                        break;
                    case 3:
                        FlyOver.TimeSpan = LorlaRel.RTL.__Global.DotStrToFloat(text);
                        break;
                    case 4:
                        if (LorlaRel.RTL.__Global.CompareText(text, "yes") == 0)
                        {
                            FlyOver.AutoSpeed = true;
                        }
                        else
                        {
                            FlyOver.AutoSpeed = false;
                        }
                        break;
                    case 5:
                        if (LorlaRel.RTL.__Global.CompareText(text, "yes") == 0)
                        {
                            FlyOver.Looped = true;
                        }
                        else
                        {
                            FlyOver.Looped = false;
                        }
                        break;

                }
            }
            else
            {
                // The point is built and stored only for element codes 1 to 4 under Cameras.
                if (section == 2 && element != 0)
                {
                    LorlaRel.RENNORIX.DRAROVEL_Tokenizer tokenizer = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
                    LorlaRel.RENNORIX.DRAROVEL_Point3D point;
                    try
                    {
                        // The text is split on single spaces and read as X Y Z M. For example,
                        // "1.5 2 0 1" gives X=1.5, Y=2, Z=0, M=1. At least four tokens are
                        // expected, and any beyond the fourth are ignored.
                        tokenizer.Execute(text, new char[1] { ' ' });
                        point.X = LorlaRel.RTL.__Global.DotStrToFloat(tokenizer.Result[0]);
                        point.Y = LorlaRel.RTL.__Global.DotStrToFloat(tokenizer.Result[1]);
                        point.Z = LorlaRel.RTL.__Global.DotStrToFloat(tokenizer.Result[2]);
                        point.M = LorlaRel.RTL.__Global.DotStrToFloat(tokenizer.Result[3]);
                    }
                    finally
                    {
                        // The tokenizer is freed in the finally block, so it is released even if a
                        // number fails to parse.
                        object tokenizerObject = tokenizer;
                        LorlaRel.RTL.__Global.FreeObject(ref tokenizerObject);
                        tokenizer = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer)tokenizerObject;
                    }
                    // Text under element code 0 is skipped before the point is built.
                    switch (element)
                    {
                        case 1:
                            currentCamera.Position = point;
                            break;
                        case 2:
                            currentCamera.PositionEx = point;
                            break;
                        case 3:
                            currentCamera.Rotation = point;
                            break;
                        case 4:
                            currentCamera.Reference = point;
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Clearing element here stops the whitespace after a closing tag from being read as the
        /// value of the element that just ended.
        /// </summary>
        public override void EndElement(string uri, string localName, string qName)
        {
            element = 0;
            if (LorlaRel.RTL.__Global.CompareText(localName, "Camera") == 0)
            {
                // The camera is added only when its closing tag arrives, after all of its child
                // elements have filled in its fields.
                FlyOver.AddCamera(currentCamera);
            }
        }
    }
}
