// @file Properties\Resources.cs



namespace LorlaRel.RENNORIX.Properties
{
    /// <summary>
    /// Exposes the entries of this assembly's embedded resource set as static typed properties.
    /// Every getter sends its own name, spelled exactly as the resource key, through
    /// ResourceManager together with resourceCulture. The constructor is internal, so only code in
    /// this assembly can create an instance, and no member here uses instance state.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    public class Resources
    {
        /// <summary>
        /// Cache for the manager. It stays null until the ResourceManager getter first runs, and
        /// after that every property getter shares this one instance and whatever resource sets it
        /// has loaded.
        /// </summary>
        internal static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Culture passed to every GetObject call. While it is null, the manager resolves entries
        /// against the current thread's UI culture and falls back to the neutral resources when no
        /// satellite assembly matches.
        /// </summary>
        internal static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// The body is empty, so constructing an instance has no effect a caller can observe; all
        /// lookups go through the static members.
        /// </summary>
        internal Resources()
        {
        }

        /// <summary>
        /// Advanced browsability only lets editors hide this member from completion lists; code can
        /// still read it normally.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Creation is lazy: the first read builds the manager, and later reads skip this
                // branch and return the cached one. There is no lock, so two threads that both see
                // null each build a manager, and the later assignment replaces the earlier. Both
                // read the same named set from the same assembly.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must equal the manifest name of the embedded .resources file:
                    // namespace plus "Resources". If either is renamed without updating this
                    // string, construction still succeeds, but the first GetObject throws
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LorlaRel.RENNORIX.Properties.Resources", typeof(Resources).Assembly);
                    // Once this assignment runs, the null test above fails on every later read, so
                    // this instance is reused for the rest of the process.
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                // Returns exactly what was last assigned, which is null until a caller sets it.
                return resourceCulture;
            }
            set
            {
                // The field is static, so the new culture applies to every later getter call in
                // the process, from any thread. Assigning null returns lookups to the current UI
                // culture. Values already read are not affected.
                resourceCulture = value;
            }
        }

        internal static byte[] CAMPOS
        {
            get
            {
                // GetObject returns null when no entry of this name exists in the chosen culture
                // or any of its fallbacks, so the cast then yields null instead of throwing.
                object obj = ResourceManager.GetObject("CAMPOS", resourceCulture);
                // If the entry was stored as a type other than a byte array, this cast throws
                // InvalidCastException at the point of reading.
                return (byte[])obj;
            }
        }

        internal static byte[] CAMPOS_2X
        {
            get
            {
                // Names ending in _2X read their own separate entries. They share only the manager
                // and culture with the unsuffixed property of the same stem, so the two can be
                // present or missing independently.
                object obj = ResourceManager.GetObject("CAMPOS_2X", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] CAMROT
        {
            get
            {
                // GetObject runs on every read. The class keeps no copy of the result, so repeated
                // reads go back to the manager each time.
                object obj = ResourceManager.GetObject("CAMROT", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] CAMROT_2X
        {
            get
            {
                object obj = ResourceManager.GetObject("CAMROT_2X", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] CAMXY
        {
            get
            {
                // The key literal and the property name are kept identical. Renaming one without
                // the other breaks the link quietly: the getter then returns null instead of
                // failing at build time.
                object obj = ResourceManager.GetObject("CAMXY", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] CAMXY_2X
        {
            get
            {
                object obj = ResourceManager.GetObject("CAMXY_2X", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] CAMXYZ
        {
            get
            {
                // Lookup is case-sensitive unless IgnoreCase is set on the manager, and nothing
                // here sets it, so this literal must keep the exact case of the resource key.
                object obj = ResourceManager.GetObject("CAMXYZ", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] CAMXYZ_2X
        {
            get
            {
                object obj = ResourceManager.GetObject("CAMXYZ_2X", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] CAMZOOM
        {
            get
            {
                // Like the other byte-array getters, this one does no validation or decoding.
                // Callers receive the raw array and must interpret its contents themselves.
                object obj = ResourceManager.GetObject("CAMZOOM", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] CAMZOOM_2X
        {
            get
            {
                object obj = ResourceManager.GetObject("CAMZOOM_2X", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] HANDEDIT
        {
            get
            {
                // The same pattern repeats here. A missing key gives null, a wrong stored type
                // throws on the cast, and the current resourceCulture decides which satellite is
                // consulted.
                object obj = ResourceManager.GetObject("HANDEDIT", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] HANDEDIT_2X
        {
            get
            {
                object obj = ResourceManager.GetObject("HANDEDIT_2X", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] HANDGRAB
        {
            get
            {
                // Because resourceCulture is read at call time, not when the manager is created,
                // changing Culture between two reads of this property can return entries from
                // different cultures.
                object obj = ResourceManager.GetObject("HANDGRAB", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] HANDGRAB_2X
        {
            get
            {
                object obj = ResourceManager.GetObject("HANDGRAB_2X", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] HANDPNT
        {
            get
            {
                object obj = ResourceManager.GetObject("HANDPNT", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] HANDPNT_2X
        {
            get
            {
                object obj = ResourceManager.GetObject("HANDPNT_2X", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] HANDZOOM
        {
            get
            {
                // This getter and its _2X partner below are independent lookups. Nothing checks
                // that both exist or that they match each other.
                object obj = ResourceManager.GetObject("HANDZOOM", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] HANDZOOM_2X
        {
            get
            {
                object obj = ResourceManager.GetObject("HANDZOOM_2X", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_arrow1
        {
            get
            {
                // The numbered names in this group are separate keys with no indexing between
                // them. Callers choose a variant by naming the property, and adding a new number
                // needs both a new resource entry and a new getter.
                object obj = ResourceManager.GetObject("northarrow_arrow1", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_arrow2
        {
            get
            {
                object obj = ResourceManager.GetObject("northarrow_arrow2", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_disk1
        {
            get
            {
                // A numbered variant missing from the resource file gives null here, not a
                // fallback to a neighbouring number.
                object obj = ResourceManager.GetObject("northarrow_disk1", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_disk2
        {
            get
            {
                object obj = ResourceManager.GetObject("northarrow_disk2", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_disk3
        {
            get
            {
                object obj = ResourceManager.GetObject("northarrow_disk3", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_needle1
        {
            get
            {
                // This getter follows the same lookup and cast as the numbered entries around it,
                // with nothing shared between variants beyond the manager.
                object obj = ResourceManager.GetObject("northarrow_needle1", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_needle2
        {
            get
            {
                object obj = ResourceManager.GetObject("northarrow_needle2", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_needle3
        {
            get
            {
                object obj = ResourceManager.GetObject("northarrow_needle3", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_rose1
        {
            get
            {
                object obj = ResourceManager.GetObject("northarrow_rose1", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_rose2
        {
            get
            {
                object obj = ResourceManager.GetObject("northarrow_rose2", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_rose3
        {
            get
            {
                // The highest-numbered variants are ordinary keys too; nothing in this class
                // limits which numbers may exist.
                object obj = ResourceManager.GetObject("northarrow_rose3", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] northarrow_triangle1
        {
            get
            {
                // This name has only a single numbered entry. It follows the same lookup and
                // null-on-missing behaviour as the groups above.
                object obj = ResourceManager.GetObject("northarrow_triangle1", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static global::System.Drawing.Bitmap SKYBOX_SKY
        {
            get
            {
                // Unlike the byte-array getters, this one casts to System.Drawing.Bitmap, so the
                // entry must have been stored as an image. A byte-array entry under this name
                // would throw on the cast, and a missing one returns null.
                object obj = ResourceManager.GetObject("SKYBOX_SKY", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SKYBOX_SUN
        {
            get
            {
                // This is a separate image key from the one above. The two are looked up
                // independently, and either can be absent without affecting the other.
                object obj = ResourceManager.GetObject("SKYBOX_SUN", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] SUNPOS
        {
            get
            {
                // This returns to the byte-array form: the cast expects a byte array and passes
                // null through when the key is absent.
                object obj = ResourceManager.GetObject("SUNPOS", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static byte[] SUNPOS_2X
        {
            get
            {
                object obj = ResourceManager.GetObject("SUNPOS_2X", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_CONTROL3D_IMAGES_16x16
        {
            get
            {
                // The 16x16 and 32x32 names are distinct keys. This getter does no resizing or
                // selection, so a caller wanting the other size must read the other property.
                object obj = ResourceManager.GetObject("DRAROVEL_CONTROL3D_IMAGES_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_CONTROL3D_IMAGES_32x32
        {
            get
            {
                // Whatever pixel size the stored bitmap really has is returned unchanged; the size
                // in the name is not checked against the image.
                object obj = ResourceManager.GetObject("DRAROVEL_CONTROL3D_IMAGES_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_LEGENDFORMIMAGE_ADD
        {
            get
            {
                // This begins a run of image getters that differ only in their key strings; each
                // casts the looked-up object to Bitmap the same way.
                object obj = ResourceManager.GetObject("DRAROVEL_LEGENDFORMIMAGE_ADD", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_LEGENDFORMIMAGE_CLEAR
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_LEGENDFORMIMAGE_CLEAR", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_LEGENDFORMIMAGE_DELETE
        {
            get
            {
                // If a caller changes or disposes the returned Bitmap, it acts on the object
                // GetObject handed back. This class does nothing further with it after returning
                // it.
                object obj = ResourceManager.GetObject("DRAROVEL_LEGENDFORMIMAGE_DELETE", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_LEGENDFORMIMAGE_OPEN
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_LEGENDFORMIMAGE_OPEN", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_LEGENDFORMIMAGE_SAVE
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_LEGENDFORMIMAGE_SAVE", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_LEGENDIMAGE_BTNDN
        {
            get
            {
                // The DN and UP names are two unrelated keys here. The getters do not pair them or
                // switch between them; any toggling happens in calling code.
                object obj = ResourceManager.GetObject("DRAROVEL_LEGENDIMAGE_BTNDN", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_LEGENDIMAGE_BTNUP
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_LEGENDIMAGE_BTNUP", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_PRINTPREVIEW_HELP
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_PRINTPREVIEW_HELP", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_PRINTPREVIEW_NEXTPAGE
        {
            get
            {
                // The NEXTPAGE and PREVPAGE names are separate image keys, each looked up and cast
                // on its own.
                object obj = ResourceManager.GetObject("DRAROVEL_PRINTPREVIEW_NEXTPAGE", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_PRINTPREVIEW_PREVPAGE
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_PRINTPREVIEW_PREVPAGE", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_PRINTPREVIEW_PRINT
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_PRINTPREVIEW_PRINT", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_PRINTPREVIEW_PRINTSETUP
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_PRINTPREVIEW_PRINTSETUP", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_BACK
        {
            get
            {
                // The names in this prefix group each map one-to-one to a resource key. Removing a
                // key from the resource file leaves this getter compiling but returning null.
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_BACK", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_BOX
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_BOX", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_DEL
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_DEL", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_DOWN
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_DOWN", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_FRONT
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_FRONT", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_GRAPHICS
        {
            get
            {
                // This getter uses the same Bitmap cast as the rest of its group, and a stored
                // entry of any other type throws on read.
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_GRAPHICS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_LEGEND
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_LEGEND", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_NORTHARROW
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_NORTHARROW", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_SCALE
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_SCALE", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_TEXT
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_TEXT", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_UP
        {
            get
            {
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_UP", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DRAROVEL_TEMPLATEDESIGNER_VIEWERWND
        {
            get
            {
                // This is the last image getter. Any new resource added to the file needs a
                // matching property here with an identical key string, or it can only be reached
                // through ResourceManager directly.
                object obj = ResourceManager.GetObject("DRAROVEL_TEMPLATEDESIGNER_VIEWERWND", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
