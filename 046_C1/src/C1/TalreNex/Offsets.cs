/*
 * Stores left, top, right and bottom lengths as Unit values, each with an optional string
 * expression stored next to it and never linked to it. Constructors fill the sides from four
 * strings, from one string, or from one Unit. The write-only All property assigns one Unit to
 * every side at once. Through IOffsets, resets do nothing and each side reports itself as present.
 */
namespace C1.TalreNex
{
internal struct Offsets : IOffsets
{
    #region fields
    private Unit _left;
    private Unit _top;
    private Unit _right;
    private Unit _bottom;

    private string _leftExpr;
    private string _topExpr;
    private string _rightExpr;
    private string _bottomExpr;
    #endregion

    #region ctor
    public Offsets(string left, string top, string right, string bottom)
    {
        _left = new Unit(left);
        _top = new Unit(top);
        _right = new Unit(right);
        _bottom = new Unit(bottom);

        // Every field of a struct must be assigned in its constructor, so the expressions start as
        // null.
        _leftExpr = null;
        _topExpr = null;
        _rightExpr = null;
        _bottomExpr = null;
    }

    public Offsets(string all)
    {
        // The string is turned into a Unit once, and that result is assigned to the other three
        // sides.
        _left = new Unit(all);
        _top = _left;
        _right = _left;
        _bottom = _left;

        _leftExpr = null;
        _topExpr = null;
        _rightExpr = null;
        _bottomExpr = null;
    }

    public Offsets(Unit all)
    {
        _left = all;
        _top = all;
        _right = all;
        _bottom = all;

        _leftExpr = null;
        _topExpr = null;
        _rightExpr = null;
        _bottomExpr = null;
    }
    #endregion

    #region public
    public Unit Left { get { return _left; } set { _left = value; } }
    public Unit Top { get { return _top; } set { _top = value; } }
    public Unit Right { get { return _right; } set { _right = value; } }
    public Unit Bottom { get { return _bottom; } set { _bottom = value; } }

    /// <summary>
    /// Write-only: read each side back through Left, Top, Right or Bottom.
    /// </summary>
    public Unit All 
    { 
        set 
        { 
            _left = value; 
            _top = value; 
            _right = value; 
            _bottom = value; 
        } 
    }

    public string LeftExpr { get { return _leftExpr; } set { _leftExpr = value; } }
    public string TopExpr { get { return _topExpr; } set { _topExpr = value; } }
    public string RightExpr { get { return _rightExpr; } set { _rightExpr = value; } }
    public string BottomExpr { get { return _bottomExpr; } set { _bottomExpr = value; } }
    #endregion

    #region IOffsets interface implementation
    void IOffsets.ResetAll()
    {
    }

    void IOffsets.ResetLeft()
    {
    }

    bool IOffsets.HasLeft
    {
        get { return true; }
    }

    void IOffsets.ResetTop()
    {
    }

    bool IOffsets.HasTop
    {
        get { return true; }
    }

    void IOffsets.ResetRight()
    {
    }

    bool IOffsets.HasRight
    {
        get { return true; }
    }

    void IOffsets.ResetBottom()
    {
    }

    bool IOffsets.HasBottom
    {
        get { return true; }
    }
    #endregion
}
}
