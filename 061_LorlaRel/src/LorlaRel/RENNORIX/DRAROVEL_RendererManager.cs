namespace LorlaRel.RENNORIX
{
  #region DRAROVEL_RendererManager

  /// <summary>
  ///   Register of the renderers available to the application, by name
  ///   (see __Global.RegisterRenderer and __Global.RendererManager).
  /// </summary>
  public class DRAROVEL_RendererManager
  {
    internal System.Collections.Generic.Dictionary<string, DRAROVEL_RendererAbstract.MetaClass> FList =
      new System.Collections.Generic.Dictionary<string, DRAROVEL_RendererAbstract.MetaClass>(
        System.StringComparer.OrdinalIgnoreCase ) ;

    /// <summary>
    ///   Register a renderer; a renderer registered under the same name is replaced.
    /// </summary>
    /// <param name="_name">renderer name</param>
    /// <param name="_class">renderer class</param>
    public void Add( string _name, DRAROVEL_RendererAbstract.MetaClass _class )
    {
      lock ( FList )
        FList[ _name ] = _class ;
    }

    /// <summary>
    ///   Unregister a renderer. An unknown name is ignored.
    /// </summary>
    /// <param name="_name">renderer name</param>
    public void Remove( string _name )
    {
      lock ( FList )
        FList.Remove( _name ) ;
    }

    /// <summary>
    ///   True if a renderer of the given name is registered.
    /// </summary>
    /// <param name="_name">renderer name</param>
    public bool IsRegistered( string _name )
    {
      lock ( FList )
        return FList.ContainsKey( _name ) ;
    }

    /// <summary>
    ///   Create a renderer of the given name; null if none is registered.
    /// </summary>
    /// <param name="_name">renderer name</param>
    public object CreateInstance( string _name )
    {
      DRAROVEL_RendererAbstract.MetaClass cls ;
      lock ( FList )
        if ( !FList.TryGetValue( _name, out cls ) )
          return null ;
      return System.Activator.CreateInstance( cls.ActualType() ) ;
    }
  }

  #endregion
}
