/*
 * Holds how an image is placed in its area: a horizontal and a vertical alignment enum, five
 * on/off options packed as bits into one int, and seven optional string expressions kept beside
 * them. The boolean properties read and write their bit through GetFlag and SetFlag. BestFit
 * combines the two stretch bits with the aspect-ratio bit. The expression strings are stored
 * separately and never affect the flags. The IImageAlign members let callers treat the struct as
 * having every value set.
 */
namespace C1.TalreNex
{
internal struct ImageAlign : IImageAlign
{
    /// <summary>
    /// Bit masks for _flags. Each is a distinct power of two, so the five options can be combined
    /// with | and tested independently.
    /// </summary>
    internal const int c_flgStretchHorz = 0x1;
    internal const int c_flgStretchVert = 0x2;
    internal const int c_flgKeepAspectRatio = 0x4;
    internal const int c_flgTileHorz = 0x8;
    internal const int c_flgTileVert = 0x10;

    private ImageAlignHorzEnum _alignHorz;
    private ImageAlignVertEnum _alignVert;
    /// <summary>
    /// Bit set built from the c_flg masks; for example, StretchHorz plus KeepAspectRatio gives 0x1
    /// | 0x4 = 0x5.
    /// </summary>
    private int _flags;

    private string _alignHorzExpr;
    private string _alignVertExpr;
    private string _stretchHorzExpr;
    private string _stretchVertExpr;
    private string _keepAspectRatioExpr;
    private string _tileHorzExpr;
    private string _tileVertExpr;

    /// <summary>
    /// Left/Top alignment with only KeepAspectRatio set, so _flags is 0x4.
    /// </summary>
    static private ImageAlign s_Default = new ImageAlign(
        ImageAlignHorzEnum.Left, ImageAlignVertEnum.Top, false, false, true, false, false);

    public ImageAlign(ImageAlignHorzEnum alignHorz, ImageAlignVertEnum alignVert,
        bool stretchHorz, bool stretchVert, bool keepAspectRatio, bool tileHorz, bool tileVert)
    {
        this._alignHorz = alignHorz;
        this._alignVert = alignVert;
        this._flags =
            (stretchHorz ? c_flgStretchHorz : 0) | 
            (stretchVert ? c_flgStretchVert : 0) | 
            (keepAspectRatio ? c_flgKeepAspectRatio : 0) | 
            (tileHorz ? c_flgTileHorz : 0) | 
            (tileVert ? c_flgTileVert : 0);
        // A struct constructor must assign every field, so the expression strings are explicitly
        // set to null here.
        this._alignHorzExpr = null;
        this._alignVertExpr = null;
        this._stretchHorzExpr = null;
        this._stretchVertExpr = null;
        this._keepAspectRatioExpr = null;
        this._tileHorzExpr = null;
        this._tileVertExpr = null;
    }

    private bool GetFlag(int flagMask)
    {
        // Nonzero means a bit in the mask is set; every caller passes a single-bit mask, so this
        // tests exactly one option.
        return (this._flags & flagMask) != 0;
    }

    private void SetFlag(int flagMask, bool value)
    {
        if (value)
        {
            this._flags |= flagMask;
        }
        else
        {
            // Clears only the masked bit: with _flags 0x7 and mask 0x4, 0x7 & ~0x4 leaves 0x3.
            this._flags &= ~flagMask;
        }
    }

    public override string ToString()
    {
        // Doubled braces emit literal { and } around the list, so the text reads like {AlignHorz:
        // Left, ...}.
        return string.Format("{{AlignHorz: {0}, AlignVert: {1}, StretchHorz: {2}, StretchVert: {3}, KeepAspectRatio: {4}, TileHorz: {5}, TileVert: {6}}}",
            this.AlignHorz, this.AlignVert, this.StretchHorz, this.StretchVert, this.KeepAspectRatio, this.TileHorz, this.TileVert);
    }

    public ImageAlignHorzEnum AlignHorz
    {
        get { return this._alignHorz; }
        set
        {
            this._alignHorz = value;
        }
    }

    public ImageAlignVertEnum AlignVert
    {
        get { return this._alignVert; }
        set
        {
            this._alignVert = value;
        }
    }

    public bool StretchHorz
    {
        get { return this.GetFlag(c_flgStretchHorz); }
        set
        {
            this.SetFlag(c_flgStretchHorz, value);
        }
    }

    public bool StretchVert
    {
        get { return this.GetFlag(c_flgStretchVert); }
        set
        {
            this.SetFlag(c_flgStretchVert, value);
        }
    }

    public bool KeepAspectRatio
    {
        get { return this.GetFlag(c_flgKeepAspectRatio); }
        set
        {
            this.SetFlag(c_flgKeepAspectRatio, value);
        }
    }

    public bool TileHorz
    {
        get { return this.GetFlag(c_flgTileHorz); }
        set
        {
            this.SetFlag(c_flgTileHorz, value);
        }
    }

    public bool TileVert
    {
        get { return this.GetFlag(c_flgTileVert); }
        set
        {
            this.SetFlag(c_flgTileVert, value);
        }
    }

    public bool BestFit
    {
        // True only when StretchHorz, StretchVert and KeepAspectRatio are all set.
        get { return this.StretchHorz && this.StretchVert && this.KeepAspectRatio; }
        set
        {
            // Skipping when unchanged means that setting false on a struct that is not BestFit
            // leaves its KeepAspectRatio bit alone, e.g. 0x4 stays 0x4.
            if (this.BestFit != value)
            {
                if (value)
                {
                    this.SetFlag(c_flgStretchHorz, true);
                    this.SetFlag(c_flgStretchVert, true);
                    this.SetFlag(c_flgKeepAspectRatio, true);
                }
                else
                {
                    // Turning BestFit off clears just KeepAspectRatio and leaves both stretch
                    // bits: from 0x7 the flags become 0x3, so StretchHorz and StretchVert still
                    // read true.
                    this.SetFlag(c_flgKeepAspectRatio, false);
                }
            }
        }
    }

    /// <summary>
    /// The seven Expr properties are plain string storage with no parsing; null is their initial
    /// value from the constructor.
    /// </summary>
    public string AlignHorzExpr
    {
        get
        {
            return this._alignHorzExpr;
        }
        set
        {
            this._alignHorzExpr = value;
        }
    }

    public string AlignVertExpr
    {
        get
        {
            return this._alignVertExpr;
        }
        set
        {
            this._alignVertExpr = value;
        }
    }

    public string StretchHorzExpr
    {
        get
        {
            return this._stretchHorzExpr;
        }
        set
        {
            this._stretchHorzExpr = value;
        }
    }

    public string StretchVertExpr
    {
        get
        {
            return this._stretchVertExpr;
        }
        set
        {
            this._stretchVertExpr = value;
        }
    }

    public string KeepAspectRatioExpr
    {
        get
        {
            return this._keepAspectRatioExpr;
        }
        set
        {
            this._keepAspectRatioExpr = value;
        }
    }

    public string TileHorzExpr
    {
        get
        {
            return this._tileHorzExpr;
        }
        set
        {
            this._tileHorzExpr = value;
        }
    }

    public string TileVertExpr
    {
        get
        {
            return this._tileVertExpr;
        }
        set
        {
            this._tileVertExpr = value;
        }
    }

    /// <summary>
    /// ImageAlign is a struct, so each read returns a copy, and changing the result does not change
    /// s_Default.
    /// </summary>
    public static ImageAlign Default
    {
        get { return s_Default; }
    }

    #region IImageAlign interface implementation
    /// <summary>
    /// Every Reset method here does nothing and every Has property returns true, so through
    /// IImageAlign each value always counts as set.
    /// </summary>
    void IImageAlign.ResetAll()
    {
    }

    void IImageAlign.ResetAlignHorz()
    {
    }

    bool IImageAlign.HasAlignHorz
    {
        get { return true; }
    }

    void IImageAlign.ResetAlignVert()
    {
    }

    bool IImageAlign.HasAlignVert
    {
        get { return true; }
    }

    void IImageAlign.ResetStretchHorz()
    {
    }

    bool IImageAlign.HasStretchHorz
    {
        get { return true; }
    }

    void IImageAlign.ResetStretchVert()
    {
    }

    bool IImageAlign.HasStretchVert
    {
        get { return true; }
    }

    void IImageAlign.ResetKeepAspectRatio()
    {
    }

    bool IImageAlign.HasKeepAspectRatio
    {
        get { return true; }
    }

    void IImageAlign.ResetTileHorz()
    {
    }

    bool IImageAlign.HasTileHorz
    {
        get { return true; }
    }

    void IImageAlign.ResetTileVert()
    {
    }

    bool IImageAlign.HasTileVert
    {
        get { return true; }
    }
	
	#endregion
}

}
