using System;


namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Operation class enabling a pipeline skipping. Used for debug purposes.
  /// </summary>
  internal class T_Dummy :
    DRAROVEL_PipelineOperationExtendedAbstract
  {
    /// <summary>
    /// Operation meta class.<br />
    /// </summary>
    public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
    {
      /// <summary>
      /// One shared meta class instance is returned by GetMetaClass, so all T_Dummy operations
      /// report the same meta class.
      /// </summary>
      public static readonly MetaClass Instance = new MetaClass() ;

      protected internal MetaClass() { }

      public override Type ActualType()
      {
        return typeof(T_Dummy );
      }

      /// <summary>
      /// Factory that builds the operation from the pipeline, name and line given when a script is
      /// parsed.
      /// </summary>
      public Object @new( 
        DRAROVEL_Pipeline _pipeline, string _name, int _line )
      {
        return new T_Dummy( _pipeline, _name, _line );
      }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_pipeline">See DRAROVEL_PipelineOperationAbstract.Create notes.</param>
    /// <param name="_line">See DRAROVEL_PipelineOperationAbstract.Create notes.</param>
    /// <param name="_name">See DRAROVEL_PipelineOperationAbstract.Create notes.</param>
    public T_Dummy( DRAROVEL_Pipeline     _pipeline,
                      string                _name,
                      int                   _line
                    ) : base( _pipeline, _name, _line )
    {
      
    }

    /// <summary>
    /// Get associated class object.
    /// </summary>
    /// <returns>MetaClass</returns>
    public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
    {
      return T_Dummy.MetaClass.Instance ;
    }
  }
}
