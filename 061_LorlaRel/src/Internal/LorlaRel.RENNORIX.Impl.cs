using System ;
using System.Collections.Generic ;
using System.Text ;
using System.Runtime.InteropServices ;
using System.Security ;

namespace Internal
{
   /// <summary>
   /// The color space conversion.
    /// <para>
    /// Colorspace encodes a color space from and to ARGB space.
    /// </para>
   /// </summary>
    internal class ColorSpaceConverter 
    {
        /// <summary>
        /// The constant epsilon.
        /// </summary>
        public const int    LabEpsilon   = 18;

        /// <summary>
        /// The constant white x.
        /// </summary>
        public const double WhiteX      = 0.96422;

        /// <summary>
        /// The constant white y.
        /// </summary>
        public const int    WhiteY      = 1;

        /// <summary>
        /// The constant white z.
        /// </summary>
        public const double WhiteZ      = 0.82521;

        /// <summary> 
        /// The constant offset.
        /// </summary>
        public const double LabOffset      =  4.0/ 29.0;

        /// <summary>
        /// The constant delta.
        /// </summary>
        public const double LabDelta  = 6.0/ 29.0;

        /// <summary>
        /// The constant slope.
        /// </summary>
        public const double LabSlope      = 3.0*LabDelta*LabDelta ;

        /// <summary>
        /// The constant delta cubed.
        /// </summary>
        public const double LabDeltaCubed = LabDelta*LabDelta*LabDelta  ;

        /// <summary>
        /// Norm functions L*a*bcap.
        /// </summary>
        /// <param name="a">The value.</param>
        /// <returns>Converted value.</returns>
        public static double LabForward(
                               double a
                               )
        {
            double result ;

            // The cube root applies only above (6/29)^3 ≈ 0.008856. Below that the linear segment
            // a / (3·(6/29)^2) + 4/29 takes over. Both pieces meet at the threshold, so the curve
            // stays continuous. For example, a = 0 gives 4/29 ≈ 0.1379, which later yields L =
            // 116·0.1379 − 16 = 0.
            if ( a > LabDeltaCubed )
                result = LorlaRel.RTL.__Global.Power(a, 1.0/ 3.0) ;
            else
                result   = a  / LabSlope  + LabOffset ;

            return result ;
        }

        /// <summary>
        /// Norm functions L*a*bcap.
        /// </summary>
        /// <param name="a">The value.</param>
        /// <returns>Converted value.</returns>
        public static double LabInverse(
                              double a
                              )
        {
            double result ;

            // The threshold here is 6/29, not its cube, because this undoes LabForward on its
            // output side. Above 6/29 the value is cubed. Below it the linear segment is inverted,
            // so LabInverse(LabForward(t)) returns t on both branches.
            if ( a > LabDelta )
                result = LorlaRel.RTL.__Global.Power(a, 3.0) ;

            else
                result = LabSlope    * ( a  - LabOffset ) ;

            return result ;
        }

        /// <summary>
        /// TransformsRGB.
        /// </summary>
        /// <param name="a">The value.</param>
        /// <returns>Converted value.</returns>
        public static double LinearToSrgb(
                               double a
                               )
        {
            double result ;

            // This is the sRGB encoding curve. The linear part at or below 0.0031308 and the 1/2.4
            // power part above it meet at about 0.04045 encoded. The input is expected in 0..1
            // linear light, and the result is not clamped.
            if ( a <= 0.0031308 )
                result  = 12.92 * a  ;
            else
                result = 1.055 * LorlaRel.RTL.__Global.Power(a, 1.0 / 2.4) - 0.055 ;

            // Scales to the 0..255 byte range. A linear 1.0 gives 1.055 − 0.055 = 1.0, so 255.
            // Out-of-gamut Lab input can produce values below 0 or above 255, and callers must
            // clamp them.
            result   = 255.0 * result  ;

            return result  ;
        }

        /// <summary>
        /// TransformsRGB.
        /// </summary>
        /// <param name="a">The value.</param>
        /// <returns>Converted value.</returns>
        public static double SrgbToLinear(
                               double a
                               )
        {
            // The input is an sRGB channel on the 0..255 scale. For example, 128 becomes 0.50196
            // and then about 0.2158 linear.
            double value = a  / 255.0 ;
            double result ;

            // 0.04045 is the encoded-side counterpart of 0.0031308 in LinearToSrgb, so the two
            // functions are inverses of each other.
            if ( value <= 0.04045 )
                result = value / 12.92 ;
            else
                result  = LorlaRel.RTL.__Global.Power((value + 0.055) / 1.055, 2.4) ;

            return result  ;
        }

        /// <summary>
        /// ARGB to LAB.
        /// </summary>
        /// <param name="a">Value.</param>
        /// <returns>Color.</returns>
        public static tqk RgbToLab( 
                              Oqx a
                              )
        {
            tqk lab ;

            double r = SrgbToLinear( a.Ot8N ) ;
            double g = SrgbToLinear( a.wt8A ) ;
            double b = SrgbToLinear( a.Nt8g ) ;

            // Y uses the sRGB-to-XYZ row adapted to a D50 white. Dividing by WhiteY, which is 1,
            // keeps the form uniform with X and Z.
            double fy = LabForward((0.2225045*r + 0.7168786*g + 0.0606169*b)/WhiteY);
            double fx, fz ;

            // When r, g and b are equal the colour is neutral. Setting fx and fz to fy forces a
            // and b to exactly 0, which avoids small non-zero chroma from rounding in the matrix
            // rows. LabToLch then gives chroma 0 for greys.
            if ( LorlaRel.RTL.__Global.SameValue(r, g) && LorlaRel.RTL.__Global.SameValue(g, b) ) {
                fx = fy ;
                fz = fy ;
            } else {
                // X and Z are divided by the D50 white point values (WhiteX, WhiteZ) so that white
                // (r = g = b = 1) maps to fx = fy = fz = 1, which gives L = 100 and a = b = 0.
                fx = LabForward((0.4360747*r + 0.3850649*g + 0.1430804*b)/WhiteX);
                fz = LabForward((0.0139322*r + 0.0971045*g + 0.7141733*b)/WhiteZ);
            }

            // L = 116·fy − 16, a = 500·(fx − fy), b = 200·(fy − fz). For example, white with fy =
            // 1 gives L = 100.
            lab.lt8b    = 116.0  * fy - 16.0  ;
            lab.yt8V = 500.0 * ( fx - fy ) ;
            lab.wt8Q = 200.0 * ( fy - fz ) ;
            // The RGB input has no alpha that is read here, so the result is always fully opaque
            // (1.0).
            lab.Wt8e = 1.0 ;

            return lab  ;
        }

        /// <summary>
        /// Convert Lightness to LAB.
        /// </summary>
        /// <param name="a">Lightness.</param>
        /// <param name="b">Alpha.</param>
        /// <returns>Color.</returns>
        public static tqk LabFromLightness (
                              double a,
                              double b
                              )
        {
            tqk lab ;

            // A lightness-only Lab colour has zero a and b, so it is a neutral grey.
            lab.lt8b    = a ;
            lab.yt8V = 0.0 ;
            lab.wt8Q = 0.0 ;
            lab.Wt8e = b ;

            return lab ;
        }

        /// <summary>
        /// Convert to  LAB. 
        /// </summary>
        /// <param name="a">Lightness.</param>
        /// <param name="b">A component.</param>
        /// <param name="c">B component.</param>
        /// <param name="d">Alpha.</param>
        /// <returns>Color.</returns>
        public static tqk LabFromComponents (
                              double a,
                              double b,
                              double c,
                              double d
                              )
        {
            tqk lab ;

            lab.lt8b    = a ;
            lab.yt8V = b ;
            lab.wt8Q = c ;
            lab.Wt8e = d ;

            return lab ;
        }

        /// <summary>
        /// Convert to  LAB. 
        /// </summary>
        /// <param name="a">Color.</param>
        /// <returns>Color.</returns>
        public static tqk LchToLab (
                              nq2 a
                              )
        {
            tqk lab ;
            double L ;

            // A NaN hue marks an achromatic LCh colour. In that case chroma is ignored and only
            // lightness and alpha carry over, because cos and sin of NaN would make a and b NaN.
            if ( LorlaRel.RTL.__Global.IsNan( a.qt8X ) )
                lab = LabFromLightness (a.Jt8K, a.Qt80) ;
            else {
                // The hue is stored in degrees, and the trig functions need radians.
                L    = LorlaRel.RTL.__Global.DegToRad( a.qt8X ) ;
                // Polar to Cartesian: a = C·cos(h), b = C·sin(h). For example, C = 10 and h = 90°
                // give a ≈ 0 and b = 10.
                lab = LabFromComponents (a.Jt8K, LorlaRel.RTL.__Global.Cos(L) * a.Pt83, LorlaRel.RTL.__Global.Sin(L) * a.Pt83, a.Qt80) ;
            }

            return lab ;
        }

        /// <summary>
        /// LAB to argb.
        /// </summary>
        /// <param name="a">Value.</param>
        /// <returns>Color.</returns>
        public static Oqx LabToRgb (
                              tqk a
                              )
        {
            Oqx rgb ;

            double x;
            // This reverses RgbToLab: fy = (L + 16) / 116, fx = fy + a / 500, fz = fy − b / 200. L
            // = 100 with a = b = 0 gives 1, 1, 1.
            double y = (a.lt8b + 16.0) / 116.0 ;
            x = y   + a.yt8V / 500.0 ;
            double z = y   - a.wt8Q / 200.0 ;

            // Multiplying by the D50 white point undoes the division done in RgbToLab.
            x = WhiteX   * LabInverse(x  ) ;
            y = WhiteY * LabInverse(y  ) ;
            z = WhiteZ * LabInverse(z  ) ;

            // These rows are the inverse of the XYZ matrix used in RgbToLab. If either matrix
            // changes, the other must be updated to match, or round trips will drift.
            rgb.Ot8N = LinearToSrgb( 3.1338561*x  - 1.6168667*y   - 0.4906146*z   ) ;
            rgb.wt8A = LinearToSrgb(-0.9787684*x  + 1.9161415*y   + 0.0334540*z   ) ;
            // The result carries no alpha channel, so the Lab alpha is dropped here.
            rgb.Nt8g = LinearToSrgb( 0.0719453*x  - 0.2289914*y   + 1.4052427*z   ) ;

            return rgb  ;
        }

        /// <summary>
        /// LAB to HLS.
        /// </summary>
        /// <param name="a">Color.</param>
        /// <returns>Color.</returns>
        public static nq2 LabToLch(
                              tqk a
                              ) 
        {
            nq2 lch = default( nq2 ) ;

            // ArcTan2 takes (b, a), so a hue of 0° points along +a and 90° along +b. This matches
            // the cos/sin order in LchToLab.
            lch.qt8X = LorlaRel.RTL.__Global.RadToDeg( LorlaRel.RTL.__Global.ArcTan2(a.wt8Q, a.yt8V) ) ;
            // ArcTan2 returns a value in −180..180. Adding 360 to negatives keeps the hue in
            // 0..360. For example, −90 becomes 270.
            if ( lch.qt8X < 0.0 )
                lch.qt8X = lch.qt8X + 360.0 ;

            // Chroma is the Euclidean length of (a, b). It is 0 for greys, and the hue is then 0
            // rather than NaN.
            lch.Pt83 = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( a.yt8V ) + LorlaRel.RTL.__Global.Sqr( a.wt8Q ) )  ;
            lch.Jt8K = a.lt8b    ;
            lch.Qt80 = a.Wt8e ;

            return lch  ;
        }
    }

    /// <summary>
    /// DRAROVEL_ExtentedInfo
    /// </summary>
    internal class ExtendedInfo : object 
    {
        /// <summary>
        /// Annotation location.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Point Location;

        /// <summary>
        /// Extent (text position and size).
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Extent Extent;

        /// <summary>
        /// Last point size.
        /// </summary>
        public int LastPointSize;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExtendedInfo() 
        {
          }
    }

    /// <summary>
    /// Calling helper class.
    /// </summary>
    internal class WaitForNotBusyThread : LorlaRel.RTL.TThread 
    {                

        /// <summary>
        /// Proc to be called.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_WaitForNotBusyProc Proc;

        /// <summary>
        /// <see cref="LorlaRel.RENNORIX.DRAROVEL_Viewer"/> instance.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_Viewer Viewer;

        /// <summary>
        /// Argument to be passed.
        /// </summary>
        internal object Argument;

        protected internal override void Execute()
        {
            // A counter greater than zero means a wait is already running on this viewer. A second
            // thread returns without calling Proc, so that call is dropped, not queued.
            if ( Viewer.Qtaa > 0 ){
                // prevent re-entry if nested call
                return ;
            }

            // The counter is raised before the wait, and the finally block lowers it. It is
            // restored even if Proc throws, so later waits are not blocked forever.
            Viewer.Qtaa = Viewer.Qtaa + 1;
            try {
                // wait until painting is finished and viewer is not busy
                while ( Viewer.InPaint || Viewer.IsBusy )
                    LorlaRel.RTL.__Global.Sleep( 10 );

                // Runs on this worker thread, not on the viewer's thread, after painting and busy
                // state have cleared.
                Proc(Argument) ;
            }
            finally{
                Viewer.Qtaa = Viewer.Qtaa - 1;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="aCreateSuspended">True if thread should be created suspended.</param>
        public WaitForNotBusyThread( bool aCreateSuspended ) : base( aCreateSuspended )
        {
        }
    }

    /// <summary>
    /// Internal class used by MapKey functionalities in .Layer.ImportPRJExtendedWKT
    /// </summary>
    internal class MapKeyList 
    {
        /// <summary>
        /// List of items.
        /// </summary>
        private LorlaRel.RTL.TList<Aqp> items;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MapKeyList () : base() 
        {
            items = new LorlaRel.RTL.TList<Aqp>() ;
        }

        /// <summary>
        /// Add Item
        /// </summary>
        /// <param name="_Code"></param>
        /// <param name="_Name"></param>
        public void AddItem(
                         string _Code,
                         string _Name
                        )
        {
            Aqp pt  ;
            pt.ntFX = _Code;
            pt.LtF3 = _Name;
            // Duplicate codes are allowed. Lookups return the earliest added entry.
            this.items.Add(pt);
        }

        /// <summary>
        /// Get the name of the item
        /// </summary>
        /// <param name="_Name"></param>
        /// <returns></returns>
        public string GetName(
                           string _Name
                           ) 
        {
            int i;
            string lResult = "" ;
            // Looks up by code and returns the name of the first match. It returns an empty string
            // when nothing matches, so callers cannot tell a missing code from an empty name.
            int stop = this.items.Count - 1 ;
            for ( i=0; i<=stop; i++) {
                // Despite the parameter name, the comparison is against the code field set from
                // _Code in AddItem.
                if (_Name == this.items[i].ntFX ) {
                    lResult = this.items[i].LtF3;
                    break ;
                }
            }
            return lResult ;
        }

        /// <summary>
        /// Check if exists in tab 
        /// </summary>
        /// <param name="_Name"></param>
        /// <returns></returns>
        public bool ContainsName(
                         string _Name
                        ) 
        {
            int i;
            bool lResult = false ;
            int stop = this.items.Count - 1 ;
            for ( i=0; i<=stop; i++) {
                // This compares against the name field, unlike GetName, which matches on the code
                // field. The comparison is exact and case-sensitive.
                if (_Name == this.items[i].LtF3) {
                    lResult = true;
                    break ;
                }
            }
            return lResult ;
        }

    }

    /// <summary>
    /// Content handler.
    /// </summary>
    internal class XMLDocumentContentHandler : LorlaRel.XML.DRAROVEL_SAXContentHandler 
    {
        private LorlaRel.XML.DRAROVEL_XMLDocument document;
        private global::LorlaRel.XML.DRAROVEL_XMLNode currentNode;

        /// <summary>
        /// Constructor.
        /// </summary>
        public XMLDocumentContentHandler(LorlaRel.XML.DRAROVEL_XMLDocument aDocument)
        {
            document = aDocument;
            // Bit value 4 of ParseOptions selects preserving white space. It is read once here, so
            // later changes to ParseOptions do not affect this handler.
            bPreserveWhiteSpace = (4 & document.ParseOptions) != 0;
        }

        public override void StartDocument()
        {
            // Clears any previous content so the document can be reused. The root node must be
            // taken after the reset.
            document.Reset();

            currentNode = document.dtFd;
        }

        public override void EndDocument()
        {
        }

        public override void StartElement(string uri, string localName, string name, LorlaRel.XML.IVBSAXAttributes atts)
        {
            // The new node becomes current, so attributes and children attach to it. EndElement
            // steps back to its parent.
            currentNode = currentNode.mtDR(uri, localName, name, LorlaRel.XML.TNodeType.ntElement, "");

            for (int i = 0, stop = atts.Length - 1; i <= stop; i++ )
                currentNode.TtDn(atts.GetURI(i), atts.GetLocalName(i), atts.GetQName(i), atts.GetType(i), atts.GetValue(i));
        }

        public override void EndElement(string uri, string localName, string name)
        {
            // Relies on start and end events being balanced. An extra end event would leave
            // currentNode null or non-XML, and the next event would fail.
            currentNode = currentNode.ParentNode as LorlaRel.XML.DRAROVEL_XMLNode ;
        }

        public override void Characters(string b)
        {
        }

        public override void StartPrefixMapping(string prefix, string uri)
        {
            // Declared on the current node, which at this point is still the parent of the element
            // about to start.
            currentNode.DeclareNamespace(prefix, uri);
        }

        public override void EndPrefixMapping(string prefix)
        {
        }

        public override void ProcessingInstruction(string target, string data)
        {
            // Processing instructions are stored as child nodes of the current element, in
            // document order.
            currentNode.mtDR("", target, target, LorlaRel.XML.TNodeType.ntProcessingInstr, data);
        }

        public override void FatalError(
			LorlaRel.XML.ISAXLocator_ p0,
			string p1,
			int p2
		)
        {
            // Resets before throwing so no half-built tree remains in the document.
            document.Reset() ;
            throw new LorlaRel.XML.EXMLDocError( p1);
        }

        public override void _XMLDecl(string version, string encoding, string standalone)
        {
            document.Version = version;
            document.Encoding = encoding;
            document.StandAlone = standalone;
        }

        public override void _DocType(string dt_name)
        {
            currentNode.mtDR("", "#doctype", "#doctype", LorlaRel.XML.TNodeType.ntDocType, dt_name);
        }

        public override void _Content(string b)
        {
            // Text is added as a separate #text node per event. Adjacent chunks are not merged.
            currentNode.mtDR("", "#text", "#text", LorlaRel.XML.TNodeType.ntText, b);
        }

        public override void _Comment(string comment)
        {
            currentNode.mtDR("", "#comment", "#comment", LorlaRel.XML.TNodeType.ntComment, comment);
        }

        public override void _CDATA(string c)
        {
            currentNode.mtDR("", "#cdata-section", "#cdata-section", LorlaRel.XML.TNodeType.ntCData, c);
        }
    }

    /// <summary>
    /// Fast string builder.
    /// </summary>
    internal class FastStringBuilder : object 
    {
        /// <summary>
        /// Only stored. The list capacity is also preset so that Add does not reallocate below this
        /// many items.
        /// </summary>
        private int capacity;

        /// <summary>
        /// List of Items. 
        /// </summary>
        public List<string> Items;

        /// <summary>
        /// List size.
        /// </summary>
        public int Count = 0;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FastStringBuilder(int aCapacity) 
        {
            capacity  = aCapacity ;
            Items = new List<string>();
            Items.Capacity = aCapacity;
        }

        /// <summary>
        /// Add an item.
        /// </summary>
        /// <param name="aValue">Item to add</param>
        public void Add(
                          string aValue
                          ) 
        {
            Items.Add( aValue );
            // Count mirrors Items.Count only while items are changed through Add and Clear. Items
            // is public, so direct changes desynchronise it, and AsText uses Count.
            this.Count ++;
        }

        /// <summary>
        /// Clear a list.
        /// </summary>
        public void Clear()
        {
            Items.Clear() ;
            Count = 0;
        }
        
        /// <summary>
        /// Convert list into a string.
        /// </summary>
        /// <returns>String representation of a list.</returns>
        public string AsText() 
        {
            StringBuilder sb  ;
            string result ;
            int i, stop;
            object obj ;

            sb = new StringBuilder();
            try {
                {
                    // Joins the first Count items with no separator. When Count is 0 the result is
                    // an empty string.
                    stop = Count - 1;
                    i = 0;
                    if (i <= stop) {
                        stop++;
                        do
                        {
                            sb.Append(Items[i]);
                            i ++;
                        } while (i != stop);
                    }
                }
                result = sb.ToString();
            }
            finally {
                obj = sb ;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
            return result;
        }
    }

    /// <summary>
    /// Base class for readers with ContentHandler 
    /// </summary>
    internal class NamespaceStack : object 
    {
        /// <summary>
        /// Originally was attached directly to ContentHandler
        /// </summary>
	    internal LorlaRel.XML.DRAROVEL_SAXContentHandler ContentHandler;

        /// <summary>
        /// Keep URI stack.
        /// </summary>
	    internal List<string> UriStack;

        /// <summary>
        /// See URI prefixes.
        /// </summary>
        internal List<fq0> Prefixes;

        /// <summary>
        /// Constructor.
        /// </summary>	        
        public NamespaceStack() 
        {
            UriStack = new List<string>();
            Prefixes = new List<fq0>();
        }

        /// <summary>
        /// Return a number of stacked elements. 
        /// </summary>
        /// <returns></returns>
        internal int GetCount() 
        {
            int result = UriStack.Count;
            return result ;
        }

        /// <summary>
        /// Get top of stacked elements.
        /// </summary>
        /// <returns></returns>
        internal string GetTop() 
        {
            string result ;

            // An empty stack gives an empty string rather than throwing. Pop's prefix comparison
            // depends on this.
            if ( UriStack.Count > 0 )
                result = UriStack[UriStack.Count - 1];
            else
                result = "";

            return result ;
        }
       
        /// <summary>
        /// Add namespace to stack.
        /// </summary>
        /// <param name="aURI">Uri.</param>
        /// <param name="aPrefixes">Collection of namespaces.</param>
        public void PushNamespaces(
                  string aURI,
                  List<fq0> aPrefixes 
                 ) 
        {
            // The URI is pushed first, and its prefixes are appended after it. Pop relies on a
            // scope's prefixes sitting at the tail of Prefixes.
            this.Push  (aURI  );

            int i, stop ;
            {
              stop= aPrefixes.Count - 1 ;
              i = 0 ;
              if ( i <= stop) {
                stop ++;
                do
                {
                 Prefixes.Add( aPrefixes[i] ) ;
                  i ++ ;
                } while ( i != stop) ;
              }
            }
        }

        /// <summary>
        /// Add URI to stack.
        /// </summary>
        /// <param name="aURI">Uri.</param>
        public void Push(
                  string aURI
                 ) 
        {
            UriStack.Add( aURI  );
        }

        /// <summary>
        /// Pop top level from stack.
        /// </summary>
        public void Pop() 
        {
            // Popping an empty stack does nothing instead of throwing.
            if ( UriStack.Count == 0 )
                return  ;

            int i ;
            // Walks backwards from the newest prefix and removes entries bound to the URI being
            // popped. It stops at the first mismatch, so only the tail block of the top scope is
            // removed.
            for ( i = Prefixes.Count - 1; i >= 0; i-- )
            {
                // The comparison is case-insensitive text, matching how URIs are compared
                // elsewhere in this class.
                if ( LorlaRel.RTL.__Global.CompareText(Prefixes[i].gtrh, Peek()) == 0) 
                {
                    // The default namespace has an empty or null prefix. No end-mapping event is
                    // sent for it, but the entry is still removed.
                    if ( (Prefixes[i].GtrG != null ? Prefixes[i].GtrG.Length : 0) > 0) 
                    {
                        string prefix = Prefixes[i].GtrG ;
                        // ContentHandler must be set before Pop meets a non-empty prefix, or this
                        // call fails.
                        ContentHandler.EndPrefixMapping( prefix );
                    }
                    Prefixes.RemoveAt( i ) ;
                }
                else
                  break  ;
            }
            // The URI entry is removed only after its prefixes, because Peek must still return it
            // inside the loop.
            UriStack.RemoveAt( UriStack.Count-1  ) ;
        }

        /// <summary>
        /// Pop unclosed elements from stack.
        /// </summary>
        /// <param name="aURI">Uri.</param>
        public void PopUnclosed(
                  string aURI
                 )
        {
            int i ;
            // Pops entries from the top whose URI differs from aURI, and stops at the first entry
            // that matches, so i always indexes the current top.
            for ( i = UriStack.Count - 1; i >= 0; i-- )
            {
                if ( LorlaRel.RTL.__Global.CompareText(aURI, UriStack[i]) != 0 ) 
                {
                    this.Pop()  ;
                }
                else
                  break  ;
            }
        }

        /// <summary>
        /// Search for namespace.
        /// </summary>
        /// <param name="aPrefix">Namespace prefix.</param>
        /// <returns>Namespace URI.</returns>
        public string FindUri(
                   string aPrefix
                  ) 
        {
            int i, stop ;
            string result = default( string ) ;
            if ( Prefixes.Count == 0)
                return result ;
            {
                stop= 0 ;
                // Searches from the newest prefix back to the oldest, so an inner redeclaration
                // hides an outer one. The result is null when the prefix is not found.
                i = Prefixes.Count - 1 ;
                if ( i >= stop)  {
                    stop -- ;
                    do
                    {
                      if (  LorlaRel.RTL.__Global.CompareText(Prefixes[i].GtrG, aPrefix ) == 0 ) 
                      {
                        result = Prefixes[i].mtro ;
                        break ;
                      }
                    i-- ;
                    } while ( i != stop) ;
                }
            }
            return result ;
        }

        /// <summary>
        /// Clear URI stack.
        /// </summary>
        public void Clear() 
        {
            Prefixes.Clear();
            UriStack.Clear();
        }

	    /// <summary>
        /// Peek URI at the top of stack.
        ///  </summary>
        public string Peek()
        {
            return GetTop(); 
        }

        /// <summary>
        /// Count of URI's on stack.
        /// </summary>
        public int Count
        {
            get {
                return GetCount();
            }
        }
    }

    /// <summary>
    /// Content handler detecting the encoding of an XML file.
    /// </summary>
    internal class XMLEncodingDetector : LorlaRel.XML.DRAROVEL_SAXContentHandler 
    {
        public int CodePage;

        /// <summary>
        /// Constructor.
        /// </summary>
        public XMLEncodingDetector () : base()
        {
            // The read is limited to the start of the file. The parse is stopped early as soon as
            // the declaration, the first element or an error has been seen.
            this.bEncoding = false ;
            this.bReadLineOnly = true ;
            // Defaults to UTF-8 (code page 65001). This value stays when the file has no
            // declaration or names an encoding that is not listed.
            CodePage = 65001 ;
        }

        public override void StartElement(string uri, string localName, string name, LorlaRel.XML.IVBSAXAttributes atts)
        {
            // Reaching an element without a declaration means none exists, so the default code
            // page stands.
            bBreak = true;
        }

        public override void _XMLDecl(string version, string encoding, string standalone)
        {
            // Names are compared without regard to case, so "utf-8" and "UTF-8" both match.
            if ( LorlaRel.RTL.__Global.CompareText( encoding, "UTF-8" ) == 0 )
                CodePage = 65001 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "UTF-16" ) == 0 )
                CodePage = 1200 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-10646-UCS-2" ) == 0 )
                CodePage = 1200 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-10646-UCS-4" ) == 0 )
                CodePage = 12000 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-1" ) == 0 ||
                      LorlaRel.RTL.__Global.CompareText( encoding, "Windows-1252" ) == 0 )
                CodePage = 28591 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-2" ) == 0 )
                CodePage = 28592 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-3" ) == 0 )
                CodePage = 28593 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-4" ) == 0 )
                CodePage = 28594 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-5" ) == 0 )
                CodePage = 28595 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-6" ) == 0 )
                CodePage = 28596 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-7" ) == 0 )
                CodePage = 28597 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-8" ) == 0 )
                CodePage = 28598 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-9" ) == 0 )
                CodePage = 28599 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-2022-JP" ) == 0 )
                CodePage = 50220 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "SHIFT_JIS" ) == 0 )
                CodePage = 932 ;
            else if ( LorlaRel.RTL.__Global.CompareText( encoding, "EUC-JP" ) == 0 )
                CodePage = 20932 ;

            // Stops parsing after the declaration, because nothing later in the file can change
            // the encoding.
            bBreak = true;
        }

        public override void Error(
            LorlaRel.XML.ISAXLocator_ p0,
            string p1,
            int p2
        )
        {
            // Parse errors end detection quietly and keep the current code page instead of
            // raising.
            bBreak = true;
        }

        public override void FatalError(
		    LorlaRel.XML.ISAXLocator_ p0,
		    string p1,
		    int p2
        )
        {
            bBreak = true;
        }
    }

    /// <summary>
    /// Grid of z values for 2.5D.
    /// </summary>
    internal class ZGrid : object 
    {
        private float[][] values;
        private int width;
        private int height;
        private int left;
        private int top;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="aBitmap"><see cref="LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock"/> instance.</param>
        public ZGrid(LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock aBitmap) 
        {
            System.Drawing.Rectangle  bounds     ;

            bounds     = aBitmap.Bounds;
            // The grid is one cell wider and taller than Bounds, so coordinates up to and
            // including Right and Bottom are valid. For example, Left = 10 with Width = 5 allows x
            // from 10 to 15.
            width  = bounds.Width + 1  ;
            bounds      = aBitmap.Bounds;
            height = bounds.Height + 1  ;
            bounds      = aBitmap.Bounds;
            left = bounds.Left  ;
            bounds      = aBitmap.Bounds;
            top  = bounds.Top    ;

            // resize manually to preserve data
            int count = 0 ;
            // Existing rows are kept only if their width matches. A width change sets count to 0,
            // so every row is resized.
            if ( values != null )
                count = values.Length ;

            if ( (count > 0) && !(values[0].Length == width) )
                count = 0 ;

            Array.Resize( ref values, height ) ;
            // Rows from count upward are created or resized. Array.Resize on a null row allocates
            // a new one.
            for ( int i = count; i < height; i++ )
                Array.Resize( ref values[i], width ) ;

            // Every cell starts at −99999, which marks no depth written yet.
            ClearValues();
        }

        /// <summary>
        /// Clear all values to -99999.
        /// </summary>
        public void ClearValues() 
        {
            int     row, stop;

            stop = height-1;
            row = 0;
            if (row <= stop) {
                stop++;
                do {
                    int stop1 = width - 1;
                    int i1 = 0;
                    if (i1 <= stop1) {
                        stop1++;
                        do {
                            // −99999 is the empty-cell marker that GetValue returns for cells
                            // never set.
                            values[row][i1] = -99999;
                            i1++;
                        } while (i1 != stop1);
                    }
                    row++;
                } while (row != stop);
            }
        }

        /// <summary>
        /// Set z value at aX, aY.
        /// </summary>
        /// <param name="aX">X index.</param>
        /// <param name="aY">Y index.</param>
        /// <param name="aValue">Z value.</param>
        public void SetValue(
                         int    aX, 
                         int    aY, 
                         float  aValue
                        )
        {
            // Coordinates are absolute bitmap positions, shifted by the Bounds origin. Anything
            // outside Left..Left+Width or Top..Top+Height throws IndexOutOfRangeException.
            values[aY - top][aX - left] = aValue;
        }

        /// <summary>
        /// Return z value at aX, aY.
        /// </summary>
        /// <param name="aX">X index.</param>
        /// <param name="aY">Y index.</param>
        /// <returns>Z value.</returns>
        public float GetValue(
                          int aX, 
                          int aY
                        )
        {
            float lt = values[aY - top][aX - left];
            return lt;
        }
    }

    /// <summary>
    /// Internal class assImp String.
    /// </summary>
    [ 
     StructLayout( LayoutKind.Sequential ), 
     CLSCompliantAttribute( false )
    ] 
    internal struct AssimpString
    {
        /// <summary>
        /// String length.
        /// </summary>
        internal uint Length;

        /// <summary>
        /// String data.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1023)]
        internal byte[] Data;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AssimpString()
        {
            Length = 0;
            // The marshalling layout is fixed by the MarshalAs attribute on Data, not by the
            // length of this array.
            Data = new byte[1024];
        }
    }

    /// <summary>
    /// AssImp wrapper.
    /// </summary>
    internal static class AssimpLibrary 
    {
        /// <summary>
        /// Library instance.
        /// </summary>
        private static nint libraryHandle;

        /// <summary>
        /// True if library is active.
        /// </summary>
        private static bool isActive;

        /// <summary>
        /// Constructor.
        /// </summary>
        static AssimpLibrary()
        {
            isActive = false;
        }

        /// <summary>
        /// Wrapper for aiImportFile.
        /// </summary>
        [ 
         DllImport( "assimp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, 
                    EntryPoint="aiImportFile" ), 
         SuppressUnmanagedCodeSecurity()
       ]
        public static extern nint ImportFile( 
                                      [In][MarshalAs( UnmanagedType.LPStr)] string a,
                                      int b
                                    ) ;

	    /// <summary>
	    /// Wrapper for aiReleaseImport.
        /// </summary>
        [ 
         DllImport( "assimp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, 
                    EntryPoint="aiReleaseImport" ), 
         SuppressUnmanagedCodeSecurity()
        ]
        public static extern void ReleaseImport( nint a ) ;
			
	    /// <summary>
	    /// Wrapper for aiGetErrorString.
        /// </summary>
        [ 
         DllImport( "assimp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, 
                    EntryPoint="aiGetErrorString" ), 
         SuppressUnmanagedCodeSecurity()
        ]
        public static extern nint GetErrorString();

	    /// <summary>
	    /// Wrapper for aiGetExtensionList.
        /// </summary>
        [ 
         DllImport( "assimp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, 
                    EntryPoint="aiGetExtensionList" ), 
         SuppressUnmanagedCodeSecurity()
        ]
        public static extern void GetExtensionList( 
                                       ref AssimpString chars  
                                      ) ;
        
        /// <summary>
        /// Load the library.
        /// </summary>
        /// <param name="aDllPath">DLL file path.</param>
        /// <returns>True if file has been loaded. False otherwise.</returns>
        public static bool Load(
                                string aDllPath
                                )
        {
            bool lResult;

            // Loading happens once. Later calls return the cached state, and aDllPath is ignored
            // after a handle exists.
            if (isActive || (libraryHandle != 0))            // return quickly if already done
                return isActive;
            libraryHandle = LorlaRel.RENNORIX.__Global.LoadLibraryWithinHinstance(aDllPath);
            lResult = (libraryHandle != 0);
            // The flag stays false until the handle is confirmed, so a failed load never reports
            // active.
            isActive = false;
            // On failure this throws instead of returning false, and the message includes the path
            // and the system error text.
            if (!lResult)
                throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEMAPPING), aDllPath + "\r\n" + LorlaRel.RENNORIX.__Global.SystemErrorMessage(), 0);

            isActive = true;

            lResult = isActive;
            return lResult;
        }

        internal static void GetProc(ref nint a, string b)
        {
            // The result is zero when the library is not loaded or the export is missing. Callers
            // must check it before use.
            a = LorlaRel.RTL.__Global.GetProcAddress( libraryHandle, b ) ;
        }

    }

    internal class OpenGLConstants
    {           
        /// <summary>
        /// OpenGL 4.2 infinite value
        /// </summary>
        public const int InfiniteCount = 1000000;

        /// <summary>
        /// OpenGL 4.2 infinite value
        /// </summary>
        public const int InfiniteSize = 1000000;

        /// <summary>
        /// Size of a single value.
        /// </summary>
        public const int ValueSize = 4;

        /// <summary>
        /// Size of an element.
        /// </summary>
        public const int ElementSize = 4 * 3;

        /// <summary>
        /// OpenGL 4.2 infinite value
        /// </summary>
        public const int InfiniteShort = 32767;                         

        /// <summary>
        /// Max value when reading a buffer.
        /// </summary>
        public const int MaxBufferRead = 2147483647;					 

        /// <summary>
        /// OpenGL 4.2 infinite value
        /// </summary>
        public const int InfiniteInt = 2147483647;          

        /// <summary>
        /// OpenGL 4.2 infinite value
        /// </summary>
        public const int InfiniteIndex = 2147483647;

        /// <summary>
        /// Size of an element.
        /// </summary>
        public const int ElementSize2D = 4 * 2;

        /// <summary>
        /// Element size (3D).
        /// </summary>
        public const int ElementSize3D = 4 * 2;

        /// <summary>
        /// Element size (4D).
        /// </summary>
        public const int ElementSize4D = 60;
        
        /// <summary>
        /// Identity.
        /// </summary>
        public const double Identity = 1.0;

        /// <summary>
        /// Buffer size.
        /// </summary>
        public const int BufferSize = 1024;

        /// <summary>
        /// Default material name.
        /// </summary>
        public const string DefaultMaterialName = "DefaultMaterial";

        /// <summary>
        /// Textured default material name.
        /// </summary>
        public const string TexturedDefaultMaterialName = "TexturedDefaultMaterial";
    }

    /// <summary>
    /// Internal math for vTX 4x4
    /// </summary>
    internal class MatrixMath 
    {
        /// <summary>
	    /// Create identify.
	    /// </summary>
	    /// <returns>Result.</returns>
	    public static vTX Identity() 
        {
		    vTX m;

            // The element names run column by column. The diagonal is lt41, vt4j, vt4v and Htfi,
            // and the translation sits in Ut4m, Bt4P and Ot4U, as Transform uses them.
            m.lt41 = 1.0f  ;
            m.rt4B = 0.0f  ;
            m.Bt4J = 0.0f  ;
            m.Ut4m = 0.0f  ;
            m.ut4Z = 0.0f  ;
            m.vt4j = 1.0f  ;
            m.kt42 = 0.0f  ;
            m.Bt4P = 0.0f  ;
            m.mt4L = 0.0f  ;
            m.It45 = 0.0f  ;
            m.vt4v = 1.0f  ;
            m.Ot4U = 0.0f  ;
            m.zt4O = 0.0f  ;
            m.Jt4z = 0.0f  ;
            m.Jtfd = 0.0f  ;
            m.Htfi = 1.0f  ;

		    return m;
	    }

        /// <summary>
	    /// Multiply matrix.
	    /// </summary>
	    /// <param name="aLeft">Left.</param>
	    /// <param name="aRight">Right.</param>
	    /// <returns>Result.</returns>
	    public static vTX Multiply(
                              vTX aLeft, 
                              vTX aRight
                             )
        {
            vTX result;

            // Standard 4×4 product, left times right, over the column layout used by Identity. The
            // order matters, because Multiply(A, B) differs from Multiply(B, A) in general.
            result.lt41 = aLeft.lt41 * aRight.lt41 + aLeft.ut4Z * aRight.rt4B + aLeft.mt4L  * aRight.Bt4J + aLeft.zt4O * aRight.Ut4m;
		    result.rt4B = aLeft.rt4B * aRight.lt41 + aLeft.vt4j * aRight.rt4B + aLeft.It45  * aRight.Bt4J + aLeft.Jt4z * aRight.Ut4m;
		    result.Bt4J = aLeft.Bt4J * aRight.lt41 + aLeft.kt42 * aRight.rt4B + aLeft.vt4v  * aRight.Bt4J + aLeft.Jtfd * aRight.Ut4m;
		    result.Ut4m = aLeft.Ut4m * aRight.lt41 + aLeft.Bt4P * aRight.rt4B + aLeft.Ot4U  * aRight.Bt4J + aLeft.Htfi * aRight.Ut4m;

		    result.ut4Z = aLeft.lt41 * aRight.ut4Z + aLeft.ut4Z * aRight.vt4j + aLeft.mt4L  * aRight.kt42 + aLeft.zt4O * aRight.Bt4P;
		    result.vt4j = aLeft.rt4B * aRight.ut4Z + aLeft.vt4j * aRight.vt4j + aLeft.It45  * aRight.kt42 + aLeft.Jt4z * aRight.Bt4P;
		    result.kt42 = aLeft.Bt4J * aRight.ut4Z + aLeft.kt42 * aRight.vt4j + aLeft.vt4v  * aRight.kt42 + aLeft.Jtfd * aRight.Bt4P;
		    result.Bt4P = aLeft.Ut4m * aRight.ut4Z + aLeft.Bt4P * aRight.vt4j + aLeft.Ot4U  * aRight.kt42 + aLeft.Htfi * aRight.Bt4P;

		    result.mt4L = aLeft.lt41 * aRight.mt4L + aLeft.ut4Z * aRight.It45 + aLeft.mt4L  * aRight.vt4v + aLeft.zt4O * aRight.Ot4U;
		    result.It45 = aLeft.rt4B * aRight.mt4L + aLeft.vt4j * aRight.It45 + aLeft.It45  * aRight.vt4v + aLeft.Jt4z * aRight.Ot4U;
		    result.vt4v = aLeft.Bt4J * aRight.mt4L + aLeft.kt42 * aRight.It45 + aLeft.vt4v  * aRight.vt4v + aLeft.Jtfd * aRight.Ot4U;
		    result.Ot4U = aLeft.Ut4m * aRight.mt4L + aLeft.Bt4P * aRight.It45 + aLeft.Ot4U  * aRight.vt4v + aLeft.Htfi * aRight.Ot4U;

		    result.zt4O = aLeft.lt41 * aRight.zt4O + aLeft.ut4Z * aRight.Jt4z + aLeft.mt4L  * aRight.Jtfd + aLeft.zt4O * aRight.Htfi;
		    result.Jt4z = aLeft.rt4B * aRight.zt4O + aLeft.vt4j * aRight.Jt4z + aLeft.It45  * aRight.Jtfd + aLeft.Jt4z * aRight.Htfi;
		    result.Jtfd = aLeft.Bt4J * aRight.zt4O + aLeft.kt42 * aRight.Jt4z + aLeft.vt4v  * aRight.Jtfd + aLeft.Jtfd * aRight.Htfi;
		    result.Htfi = aLeft.Ut4m * aRight.zt4O + aLeft.Bt4P * aRight.Jt4z + aLeft.Ot4U  * aRight.Jtfd + aLeft.Htfi * aRight.Htfi;

		    return result;
	    }

        /// <summary>
        /// Multiply matrix with coordinates.
        /// </summary>
        /// <param name="aMat">Matrix.</param>
        /// <param name="aPt">Coordinates</param>
        public static yTa Transform(
                              vTX aMat, 
                              yTa aPt
                             )
        {
            yTa result;

            // The point is treated as w = 1, so the translation terms are added. The fourth output
            // row is skipped and no perspective divide is done.
            result.stfN = aMat.lt41 * aPt.stfN + aMat.rt4B * aPt.itfA + aMat.Bt4J * aPt.Rtfg + aMat.Ut4m;
		    result.itfA = aMat.ut4Z * aPt.stfN + aMat.vt4j * aPt.itfA + aMat.kt42 * aPt.Rtfg + aMat.Bt4P;
		    result.Rtfg = aMat.mt4L * aPt.stfN + aMat.It45 * aPt.itfA + aMat.vt4v * aPt.Rtfg + aMat.Ot4U;

            return result;
	    }
	
	    /// <summary>
	    /// Create rotation from 3D vector.
	    /// </summary>
	    /// <param name="aVec">Rotation angles.</param>
	    /// <returns>Result.</returns>
	    public static vTX Rotation(
                   LorlaRel.RENNORIX.DRAROVEL_SingleVector aVec 
                   ) 
        {
	          // The angles are in radians, as passed straight to Cos and Sin.
	          vTX vMatX = Identity()  ;
		      vMatX.vt4j = LorlaRel.RTL.__Global.Cos( aVec.X );
		      vMatX.vt4v = vMatX.vt4j;
		      vMatX.It45 = LorlaRel.RTL.__Global.Sin( aVec.X );
		      vMatX.kt42 = - vMatX.It45;

          vTX vMatY = Identity()  ;
		      vMatY.lt41 = LorlaRel.RTL.__Global.Cos( aVec.Y );
		      vMatY.vt4v = vMatY.lt41;
		      vMatY.Bt4J = LorlaRel.RTL.__Global.Sin( aVec.Y );
		      vMatY.mt4L = - vMatY.Bt4J;

          vTX vMatZ = Identity()  ;
		      vMatZ.lt41 = LorlaRel.RTL.__Global.Cos( aVec.Z );
		      vMatZ.vt4j = vMatZ.lt41;
		      vMatZ.ut4Z = LorlaRel.RTL.__Global.Sin( aVec.Z );
		      vMatZ.rt4B = - vMatZ.ut4Z;

          // Starting from identity leaves the first product equal to vMatY.
          vTX vMatFn = Identity()  ;

          // The order is identity·Y·X·Z. Reordering these calls changes the resulting rotation for
          // any non-trivial angles.
          vMatFn = Multiply( vMatFn  , vMatY  );
          vMatFn = Multiply( vMatFn  , vMatX  );
          vMatFn = Multiply( vMatFn  , vMatZ  );

		  return vMatFn;
	    }
    }

    /// <summary>
    /// Internal class assImp Material.
    /// </summary>
    [ 
     StructLayout( LayoutKind.Sequential ), 
     CLSCompliantAttribute( false )
    ] 
    internal struct AssimpMaterial
    {
        /// <summary>
        /// Material name.
        /// </summary>
        internal AssimpString Name;

        /// <summary>
        /// Diffuse color.
        /// </summary>
        internal vTX DiffuseColor;

		/// <summary>
		/// Texture.
		/// </summary>
		internal nint Texture;
	
		/// <summary>
		/// Texture (external char).
		/// </summary>
		internal uint TextureChar;

        /// <summary>
        /// Texture.
        /// </summary>
        internal nint Texture2;

        /// <summary>
        /// Texture (external char).
        /// </summary>
        internal uint Texture2Char;

		/// <summary>
		/// Texture locator.
		/// </summary>
		internal nint TextureLocator;
		
		/// <summary>
		/// Texture locator.
		/// </summary>
		internal nint TextureLocator2;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AssimpMaterial()
        {
            // Arrays in by-value fields must be allocated before marshalling, so Name gets its
            // buffer here.
            Name = new AssimpString();
        }
    }

    /// <summary>
    /// Internal class assImp Mesh.
    /// </summary>
    [ 
     StructLayout( LayoutKind.Sequential ), 
     CLSCompliantAttribute( false )
    ] 
    internal struct AssimpMesh
    {
        /// <summary>
        /// Mesh name.
        /// </summary>
        internal AssimpString Name;

		/// <summary>
		/// Vector primitive types.
		/// </summary>
		internal uint PrimitiveTypes;
	
		/// <summary>
		/// Vertices.
		/// </summary>
		internal nint Vertices;

		/// <summary>
		/// Normals.
		/// </summary>
		internal nint Normals;

		/// <summary>
		/// Indices.
		/// </summary>
		internal nint Indices;

		/// <summary>
		/// Transform.
		/// </summary>
		internal vTX Transform;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AssimpMesh()
        {
            // Name needs its byte buffer allocated before the struct is marshalled.
            Name = new AssimpString();
        }
    }

    /// <summary>
    /// Internal class for a few variables in OpenGL scene.
    /// </summary>
    [ 
     StructLayout( LayoutKind.Sequential ), 
     CLSCompliantAttribute( false )
    ] 
    internal struct SceneVariables
    {
        /// <summary>
        /// Field order and types define the native memory layout under LayoutKind.Sequential.
        /// Reordering or retyping any field breaks interop.
        /// </summary>
        internal uint Value1;
        internal uint Value2;
        internal uint Value3;
        internal nint Handle1;
        internal nint Handle2;
        internal nint Handle3;
        internal nint Handle4;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal nint[] Handles1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal nint[] Handles2;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal uint[] Values;

        internal nint Handle5;
        internal uint Value4;
        internal nint Handle6;
        internal uint Value5;
        internal AssimpString Name;
        internal uint Value6;
        internal nint Handle7;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SceneVariables()
        {
            // The arrays must have exactly the SizeConst length, 8, for by-value marshalling to
            // match the native layout.
            Handles1 = new nint[8];
            Handles2 = new nint[8];
            Values = new uint[8];
            Name = new AssimpString();
        }
    }
}
