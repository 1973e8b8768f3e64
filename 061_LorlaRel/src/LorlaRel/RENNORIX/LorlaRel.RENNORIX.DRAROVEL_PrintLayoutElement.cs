/*
 * Base of the print layout elements: it keeps an element's type, location, name and index and
 * writes them as attributes of an XML node. A nested MetaClass, one singleton per class, stands
 * for the class at run time and converts implicitly to a Type through the virtual ActualType.
 * Subclasses override ActualType, CreateDefault and GetMetaClass, so a metaclass chosen at run
 * time builds the matching element. Here both CreateDefault methods throw and
 * MetaClass_CreateDefault returns null, so defaults come only from subclasses.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    /// <summary>
    ///   Base class for all print layout elements.
    /// </summary>
    public class DRAROVEL_PrintLayoutElement
    {
        public class MetaClass
        {
            /// <summary>
            ///  Singleton instance
            /// </summary>
            public static readonly DRAROVEL_PrintLayoutElement.MetaClass Instance = new DRAROVEL_PrintLayoutElement.MetaClass();

            protected internal MetaClass() 
            {
            }

            public virtual Type ActualType() 
            {
                return typeof(DRAROVEL_PrintLayoutElement);
            }

            /// <summary>
            /// Calls the virtual ActualType, so a subclass metaclass converts to its own Type; a
            /// null aInst throws NullReferenceException.
            /// </summary>
            public static implicit operator Type(DRAROVEL_PrintLayoutElement.MetaClass aInst)
            {
                return aInst.ActualType();
            }
            
            /// <summary>
            /// Builds a plain element of the given type; subclass metaclasses add their own
            /// overloads with more arguments.
            /// </summary>
            public Object @new( DRAROVEL_PrintLayoutLocation _location,  DRAROVEL_PrintLayoutElementType _elementType,  int _index)
            {
                return new DRAROVEL_PrintLayoutElement( _location, _elementType, _index );
            }
            
            public virtual DRAROVEL_PrintLayoutElement CreateDefault() 
            {
                // Subclass metaclasses override this, as DRAROVEL_PrintLayoutBox.MetaClass does;
                // calling it on the base metaclass throws a plain Exception.
                throw new Exception("abstract method");
            }
        } // MetaClass



        /// <summary>
        /// Element type.
        /// </summary>
        protected internal DRAROVEL_PrintLayoutElementType FElementType;
        /// <summary>
        /// Element location.
        /// </summary>
        protected internal DRAROVEL_PrintLayoutLocation   FLocation;
        protected internal string                     FName ;
        protected internal int                        FIndex;
        
        public DRAROVEL_PrintLayoutElement(DRAROVEL_PrintLayoutLocation _location, DRAROVEL_PrintLayoutElementType _elementType, int _index)
        {
            FLocation = _location;
            FElementType = _elementType;
            // Starts empty, and subclasses set their own name after this runs; Write leaves out
            // the name attribute while it is empty.
            FName = "";
            FIndex = _index;
        }
        
        public static DRAROVEL_PrintLayoutElement CreateDefault()
        {
            throw new Exception("abstract method");
        }
                
        public override string ToString() 
        {
            // Returns Name, so a base element with no name set shows as an empty string.
            return this.Name;
        }


        #region Properties

        /// <summary>Element type.</summary>
        public DRAROVEL_PrintLayoutElementType ElementType { get { return FElementType; } }
        
        /// <summary>Location of the printed element.</summary>
        public DRAROVEL_PrintLayoutLocation Location { get { return FLocation; } set { FLocation = value; } }
        
        /// <summary>
        /// Local unique name.
        /// </summary>
        public string Name { get { return FName; } set { FName = value; } }

        /// <summary>
        /// Element index in printout.
        /// </summary>
        public int Index { get { return FIndex; } set { FIndex = value; } }

        #endregion Properties

        /// <summary>
        /// Writes the element's index, name and location as attributes of _node, in the form the
        /// template reader takes them back.
        /// </summary>
        /// <param name="_node">node of the element</param>
        protected internal virtual void Write( LorlaRel.XML.IXMLNode _node )
        {
            // The index is written every time, the name only when it is non-empty.
            _node[ "index" ] = LorlaRel.RTL.__Global.IntToStr( FIndex );
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( FName ) )
                _node[ "name" ] = FName;
            // Without a location, Write stops after index and name and writes no edge attributes.
            if ( FLocation == null )
                return;
            // Each edge uses DRAROVEL_PrintLayoutPosition.AsTplText. The attribute name records
            // which edge it is, because the text carries only the margin or border marker, the
            // signs and the unit.
            _node[ "left"   ] = FLocation.Left.AsTplText();
            _node[ "right"  ] = FLocation.Right.AsTplText();
            _node[ "top"    ] = FLocation.Top.AsTplText();
            _node[ "bottom" ] = FLocation.Bottom.AsTplText();
        }

        public virtual MetaClass GetMetaClass() 
        {
            return DRAROVEL_PrintLayoutElement.MetaClass.Instance;
        }

        /// <summary>
        /// Returns null for the base class; DRAROVEL_PrintLayoutBox declares its own static of the
        /// same name.
        /// </summary>
        public static DRAROVEL_PrintLayoutElement MetaClass_CreateDefault( DRAROVEL_PrintLayoutElement.MetaClass _Self )
        {
            return null;
        }
        
    } // DRAROVEL_PrintLayoutElement

   
} // namespace LorlaRel.RENNORIX
