/*
 * Holds one named database field with two separate slots: a scalar value (string, double, int or
 * an Unassigned marker) and an object payload that may be a PackedInteger or a
 * DRAROVEL_Point3DList. The constructor overload decides which slot an argument lands in, and
 * SetValue and SetData can overwrite either slot afterwards. The public Get* members delegate to
 * the internal protected helpers, which convert the value through the RTL VarTo* functions or test
 * and cast the payload. GetEquation turns scalar fields into name=value text, CreateCopy clones a
 * field, and doDestroy frees the payload when the object is destroyed.
 */
using System.Text;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace Internal
{
    internal class FieldValue : DRAROVEL_Object
    {
        #region Export
        /// <summary>
        /// Scalar slot. The string, double and int constructors set it, as does SetValue, and the
        /// name-and-type constructor sets it to Unassigned. The ValueTo* conversions read only this
        /// slot.
        /// </summary>
        private object fieldValue  ;
        private object fieldData ;
        private string fieldName ;
        private DRAROVEL_FieldType fieldType;
        #endregion // Export
        #region Protected
        internal protected double ValueToDouble(  // convert value to double
                            )
        {
            double res = LorlaRel.RTL.__Global.VarToDouble( fieldValue ) ;

            return res ;
        }

        internal protected string ValueToString(  // convert value to string
                            )
        {
            string res = LorlaRel.RTL.__Global.VarToString( fieldValue ) ;

            return res ;
        }

        internal protected int ValueToInt(  // convert value to int
                            )
        {
            int res = LorlaRel.RTL.__Global.VarToInt32( fieldValue ) ;

            return res ;
        }

        internal protected bool DataIsPointList(      // check if data is list of points
                            )
        {
            // Yields false when no data is set, since a null reference never matches the type
            // test.
            bool res = fieldData != null && fieldData is LorlaRel.RENNORIX.DRAROVEL_Point3DList ;

            return res ;
        }

        internal protected Internal.PackedInteger DataToPackedInteger(  // get data as packed integer
                            )
        {
            // Direct cast: it throws InvalidCastException when the data is of another type and
            // returns null when no data is set, so callers test GetIsPackedInteger first.
            Internal.PackedInteger res = (Internal.PackedInteger)fieldData ;

            return res ;
        }

        internal protected LorlaRel.RENNORIX.DRAROVEL_Point3DList DataToPointList(  // get data as list of points
                            )
        {
            // Same cast rules as DataToPackedInteger; DataIsPointList is the matching test.
            LorlaRel.RENNORIX.DRAROVEL_Point3DList res = (LorlaRel.RENNORIX.DRAROVEL_Point3DList)fieldData ;

            return res ;
        }

        internal protected bool DataIsPackedInteger(      // check if data is packed integer
                            )
        {
            bool res = fieldData != null && fieldData is Internal.PackedInteger ;

            return res ;
        }

        protected internal override void doDestroy(               // destructor
            )
        {
            // Releases the data payload through FreeObject and stores back whatever the call
            // leaves in the reference, before the base destructor runs. fieldValue is not passed
            // to FreeObject.
            object obj = fieldData;
            LorlaRel.RTL.__Global.FreeObject(
                ref obj
            );
            fieldData = (object) obj;
            base.doDestroy();
        } // doDestroy
        #endregion // Protected
        #region Public
        public string Name
        {
            get {
                return fieldName;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public LorlaRel.RENNORIX.DRAROVEL_FieldType GetFieldType(            )
        {
            return fieldType;
        }

        public object Value
        {
            get {
                return fieldValue;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double GetAsDouble(            )
        {
            FieldValue this_ = this as FieldValue ;

            return this_.ValueToDouble( ) ;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string GetAsString(            )
        {
            FieldValue this_ = this as FieldValue ;

            return this_.ValueToString( ) ;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int GetAsInt(            )
        {
            FieldValue this_ = this as FieldValue ;

            return this_.ValueToInt( ) ;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Internal.PackedInteger GetAsPackedInteger(            )
        {
            FieldValue this_ = this as FieldValue ;

            return this_.DataToPackedInteger( ) ;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public LorlaRel.RENNORIX.DRAROVEL_Point3DList GetAsPointList(            )
        {
            FieldValue this_ = this as FieldValue ;

            return this_.DataToPointList( ) ;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetIsPointList(            )
        {
            FieldValue this_ = this as FieldValue ;

            return this_.DataIsPointList( ) ;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetIsPackedInteger(            )
        {
            FieldValue this_ = this as FieldValue ;

            return this_.DataIsPackedInteger( ) ;
        }

        public FieldValue CreateCopy(          // create a clone of column
            )
        {
            FieldValue this_ = this as FieldValue ;

            // The name-and-type constructor first sets the value to Unassigned, which SetValue
            // then replaces with this field's value reference.
            Internal.FieldValue res = new Internal.FieldValue( fieldName,
                                                fieldType
                                              );
            res.SetValue(fieldValue                                                 ) ;
            if ( fieldData != null )
            {
                // Only PackedInteger data is carried over, rewrapped around the array GetBytes
                // returns, so both objects share the same bytes. Point-list data is not placed in
                // the copy.
                if ( this_.GetIsPackedInteger() )
                {

                    res.SetData( new Internal.PackedInteger(( fieldData as Internal.PackedInteger ).GetBytes() ) ) ;
                }
            }
            return res ;
        }

        public string GetEquation(
                                // provides equation for database operations
            )
        {
            FieldValue this_ = this as FieldValue ;
            string res ;

            // Fields holding point-list or packed-integer data give an empty string. Others give
            // name=value, so a field "ID" whose value converts to "5" gives "ID=5".
            if ( this_.GetIsPointList() )
                res = "" ;
            else if ( this_.GetIsPackedInteger() )
                res = "" ;
            else
                res = LorlaRel.RTL.__Global.Format( "%s=%s", new object[] { fieldName, this_.GetAsString() } ) ;
            return res ;
        }

        public void SetData(                // set data
                                object _value
                              )
        {
            fieldData = _value ;
        }

        public void SetValue(                // set value
                                object _value
                              )
        {
            fieldValue = _value ;
        }
        #endregion // Public
        #region Constructor
        /// <summary>
        /// Overload choice places the argument. String, double and int values go to the value slot,
        /// while anything typed as object goes to the data slot, even a string held in an object
        /// variable.
        /// </summary>
        public FieldValue( string _n, string _v, DRAROVEL_FieldType _t)
            :base()
        {
            this.fieldName   = _n ;
            this.fieldValue = _v ;
            this.fieldType = _t ;
        }

        public FieldValue( string _n, double _v, DRAROVEL_FieldType _t)
            :base()
        {
            this.fieldName   = _n ;
            this.fieldValue = _v ;
            this.fieldType = _t ;
        }

        public FieldValue( string _n, int _v, DRAROVEL_FieldType _t)
            :base()
        {
            this.fieldName   = _n ;
            this.fieldValue = _v ;
            this.fieldType = _t ;
        }

        public FieldValue( string _n, object _v, DRAROVEL_FieldType _t)
            :base()
        {
            this.fieldName   = _n ;
            this.fieldData = _v ;
            this.fieldType = _t ;
        }

        /// <summary>
        /// Leaves fieldType at its enum default and the value slot at null.
        /// </summary>
        public FieldValue( string _n, object _v)
            :base()
        {
            this.fieldName   = _n ;
            this.fieldData = _v ;
        }

        public FieldValue( string _n, DRAROVEL_FieldType _t)
            :base()
        {
            this.fieldName   = _n ;
            this.fieldValue = LorlaRel.RTL.__Global.Unassigned() ;
            this.fieldType = _t ;
        }
        #endregion
    } // eof Class FieldValue
}
