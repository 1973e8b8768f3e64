using System ;
using System.Windows.Forms ;
using System.Runtime.CompilerServices ;
using System.Security.Cryptography ;
using System.Management ;
using ADODB ;
using ADOX ;
using PBYTE = System.Byte[] ;
using PPBYTE = System.Byte[][] ;
using PPPBYTE = System.Byte[][][] ;
using PPPPBYTE = System.Byte[][][][] ;
using TObject = System.Object;



namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Object collection type that adds no fields of its own, so it writes nothing beyond what the
	/// base object writes.
	/// </summary>
	internal class T_MAPObjCollection : T_Object
	{

		/// <inheritdoc/>
		public override void WriteObj(T_BlockObject _block)
		{
		  // no special data
		}

        /// <inheritdoc/>
        public override T_Object.MetaClass GetMetaClass()
        {
            // Returns the shared meta class so objects of this type can be rebuilt by type without
            // knowing the concrete class.
            return T_MAPObjCollection.MetaClass.Instance;
        }

    #region meta class
    /// <summary>
    /// Meta class required to construct objects by their type.
    /// </summary>
    public new class MetaClass : T_Object.MetaClass
    {
        /// <summary>
        /// Single shared meta instance, created once by the static constructor before first use.
        /// </summary>
        public readonly static T_MAPObjCollection.MetaClass Instance;
        static MetaClass( )
        {
            Instance = new T_MAPObjCollection.MetaClass();
        }
        protected internal MetaClass()
        {}
        public override System.Type ActualType()
        {
            return typeof( T_MAPObjCollection );
        }

        /// <summary>
        /// Creates a new instance of class T_MAPObjCollection.
        /// </summary>
        /// <returns>
        ///   Created class.
        /// </returns>
        public override System.Object @new()
        {
          // Used by type-driven construction, so this class must keep a public parameterless
          // constructor.
          return   new T_MAPObjCollection();
        }
      }
    #endregion

		/// <summary>
		///	Collections constructor.
		/// </summary>
		public T_MAPObjCollection()
		{
		}
	}
}
