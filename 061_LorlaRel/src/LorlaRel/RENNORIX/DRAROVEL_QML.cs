/*
 * Plain holders for classification entries: categories, ranges and rules. Each is filled by a
 * readXML that copies the attributes of one element and reads no children. Every value stays text
 * except a rule's two scale denominators, which become integers; matching values or evaluating
 * filters is left to callers.
 */
namespace LorlaRel.RENNORIX
{
  #region T_category
  internal class T_category
  {
    #region Variables
      internal string      fsymbol;
      internal string      fvalue;
      internal string      flabel;
    #endregion //Variables

    #region Public

    /// <summary>
    /// Overwrites all three fields on every call, so an object can be reread from another node
    /// without keeping old values.
    /// </summary>
    public void readXML(
      LorlaRel.XML.IXMLNode _node
    )
    {
      fsymbol = RTL.__Global.VarToString(_node["symbol"]);
      fvalue  = RTL.__Global.VarToString(_node["value"]);
      flabel  = RTL.__Global.VarToString(_node["label"]);
    }
    #endregion //Public
    #region Public properties
    /// <summary>
    /// Symbol name
    /// </summary>
    public string Symbol
    {
      get{
        return fsymbol;
      }
    }
    /// <summary>
    /// Symbol value
    /// </summary>
    public string Value
    {
      get{
        return fvalue;
      }
    }
    /// <summary>
    /// Symbol label
    /// </summary>
    public string Label
    {
      get{
        return flabel;
      }
    }

    #endregion //Public Properties
  }
  #endregion //T_category

  #region T_range
  internal class T_range
  {
    #region Variables
      internal string      fsymbol;
      /// <summary>
      /// Range bounds are kept as raw strings; no numeric parsing and no check that lower is below
      /// upper happens here.
      /// </summary>
      internal string      flower;
      internal string      fupper;
      internal string      flabel;
    #endregion //Variables

    #region Public

    /// <summary>
    /// Copies four attributes and replaces any values from an earlier call.
    /// </summary>
    public void readXML(
      LorlaRel.XML.IXMLNode _node
    )
    {
      fsymbol = RTL.__Global.VarToString(_node["symbol"]);
      flower  = RTL.__Global.VarToString(_node["lower"]);
      fupper  = RTL.__Global.VarToString(_node["upper"]);
      flabel  = RTL.__Global.VarToString(_node["label"]);
    }
    #endregion //Public
    #region Public properties
    /// <summary>
    /// Symbol name.
    /// </summary>
    public string Symbol
    {
      get{
        return fsymbol;
      }
    }
    /// <summary>
    /// Lower value/value.
    /// </summary>
    public string Lower
    {
      get{
        return flower;
      }
    }
    /// <summary>
    /// Upper value/value.
    /// </summary>
    public string Upper
    {
      get{
        return fupper;
      }
    }

    /// <summary>
    /// Label.
    /// </summary>
    public string Label
    {
      get{
        return flabel;
      }
    }

    #endregion //Public Properties
  }
  #endregion //T_range

  #region T_rule
  internal class T_rule
  {
    #region Variables
      /// <summary>
      /// ScaleMin and ScaleMax come from the scalemindenom and scalemaxdenom attributes, converted
      /// through VarToInt32.
      /// </summary>
      internal int           fscalemin;
      internal int           fscalemax;
      internal string        ffilter;
      internal string        fsymbol;
      internal string        flabel;
    #endregion //Variables

    #region Public

    public void readXML(
      LorlaRel.XML.IXMLNode _node
    )
    {
      fscalemax = RTL.__Global.VarToInt32(_node["scalemaxdenom"]);
      // The filter is kept as its raw expression text and is not parsed here.
      ffilter = RTL.__Global.VarToString(_node["filter"]);
      fsymbol  = RTL.__Global.VarToString(_node["symbol"]);
      fscalemin  = RTL.__Global.VarToInt32(_node["scalemindenom"]);
      flabel  = RTL.__Global.VarToString(_node["label"]);
    }
    #endregion //Public
    #region Public properties
    /// <summary>
    /// Symbol name.
    /// </summary>
    public string Symbol
    {
      get{
        return fsymbol;
      }
    }
    /// <summary>
    /// Filter string.
    /// </summary>
    public string Filter
    {
      get{
        return ffilter;
      }
    }
    /// <summary>
    /// Label.
    /// </summary>
    public string Label
    {
      get{
        return flabel;
      }
    }

    /// <summary>
    /// Minimum scale for this rule
    /// </summary>
    public int ScaleMin
    {
      get{
        return fscalemin;
      }
    }

    /// <summary>
    /// Maximum scale for this rule
    /// </summary>
    public int ScaleMax
    {
      get{
        return fscalemax;
      }
    }
    #endregion //Public Properties
  }
  #endregion //T_rule

}
