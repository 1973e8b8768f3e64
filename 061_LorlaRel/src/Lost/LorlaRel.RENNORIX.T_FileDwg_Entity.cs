namespace LorlaRel.RENNORIX
{
  using System;

  /// <summary>
  /// Base of the entities of an imported drawing (T_FileDwg_Point, _Line, _Block, ...), written
  /// from its callers (the entity kinds of FileDwg and the DWG reader's callback): each entity
  /// has the handle and the kind it was read with, the block (or hatch) that holds it, its
  /// drawing layer, its style (colour, pen, width) and the application data that came with it.
  /// Each kind has one shared MetaClass that reports the concrete type and makes new entities.
  /// </summary>
  public class T_FileDwg_Entity
  {
    /// <summary>Handle of the entity in the drawing.</summary>
    public uint Handle ;

    /// <summary>Kind of the entity.</summary>
    public T_FileDwg_EntityType EType ;

    /// <summary>Entity that holds this one (its block, or the hatch of a loop edge); null at first.</summary>
    public T_FileDwg_Entity Parent ;

    /// <summary>Drawing layer of the entity; null where it takes its style from its parent.</summary>
    public T_FileDwg_Layer Layer ;

    /// <summary>Colour, pen and width of the entity.</summary>
    public T_FileDwg_Style Style ;

    /// <summary>Extended (application) data of the entity; null where it has none.</summary>
    public LorlaRel.RTL.TStringList ExtData ;

    /// <summary>Creates an entity of kind _eType with handle _handle.</summary>
    public T_FileDwg_Entity( uint _handle, T_FileDwg_EntityType _eType )
    {
      Handle = _handle ;
      EType  = _eType ;
      Style  = new T_FileDwg_Style() ;
    }

    /// <summary>Shared metaclass of the entity's kind.</summary>
    public virtual MetaClass GetMetaClass()
    {
      return MetaClass.Instance ;
    }

    /// <summary>
    /// Metaclass of an entity kind: reports the concrete type and makes new entities of it.
    /// </summary>
    public class MetaClass
    {
      /// <summary>Singleton of the base kind.</summary>
      public static readonly MetaClass Instance = new MetaClass() ;

      /// <summary>Constructor for the singletons.</summary>
      protected internal MetaClass()
      {
      }

      /// <summary>Concrete type of the kind.</summary>
      public virtual Type ActualType()
      {
        return typeof( T_FileDwg_Entity ) ;
      }

      /// <summary>New entity of the kind with handle _handle and kind _eType.</summary>
      public virtual object @new( uint _handle, T_FileDwg_EntityType _eType )
      {
        return new T_FileDwg_Entity( _handle, _eType ) ;
      }
    }
  }
}
