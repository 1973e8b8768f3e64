/*
 * Maps records produced by the assimp importer into managed objects. Structs mirror native node,
 * bone, mesh, material, texture and light records. GIS_AssimpObject supplies the shared readers:
 * IsAssigned tests pointers, GetString decodes a GIS_AiString, and ReadArray walks a native array
 * element by element. The node, metadata, face and bone classes use these readers in their
 * constructors to copy native data into managed lists and dictionaries, and they free what they
 * create in doDestroy. GIS_AiMatrix provides 4×4 matrix arithmetic on Gd5 values.
 */
using System ;
using System.Text ;
using System.Collections ;
using System.Runtime.InteropServices ;
using System.Collections.Generic ;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace Internal
{
	/// <summary>
	/// Shared numeric flag values and limits. MAXLEN also sizes GIS_AiString, so changing it
	/// changes the marshalled layout of every struct that embeds that string.
	/// </summary>
	internal class GIS_AssimpConsts
	{
		public const  int GIS_ASSIMP_AI_PROCESS_REMOVE_REDUNDANT_MATERIALS = 1000000 ;
		public const  int GIS_ASSIMP_AI_PROCESS_OPTIMIZE_MESHES = 1000000 ;

		public const  int GIS_ASSIMP_AI_PROCESS_SORT_BY_PTYPE = 4 ;

		public const  int GIS_ASSIMP_AI_POST_PROCESS_STEP_BASIC = 12 ;

		public const  int GIS_ASSIMP_AI_POST_PROCESS_STEP_COMPLEXITY = 32767 ;

		public const  int GIS_ASSIMP_AI_POST_PROCESS_STEP_MODIFIER = 2147483647 ;

		public const  int GIS_ASSIMP_AI_POST_PROCESS_STEP_OPTIMIZATION = 2147483647 ;

		public const  int GIS_ASSIMP_AI_POST_PROCESS_STEP_MESHES = 2147483647 ;

		public const  int GIS_ASSIMP_AI_POST_PROCESS_STEP_TO_GL = 8 ;

		public const  int GIS_ASSIMP_AI_POST_PROCESS_STEP_FIX_LENGTH = 8 ;

		public const  int GIS_ASSIMP_AI_POST_PROCESS_STEP_REMOVE_COBS = 60 ;

		public const  double GIS_ASSIMP_HITMESH_TOLERANCE = 1 ;

		public const  int MAXLEN = 1024 ; // Maximum length of a string

		public const  string GIS_ASSIMP_DEFAULT_MATERIAL_NAME = "DefaultMaterial" ;
		public const  string GIS_ASSIMP_DEFAULT_TEXTURE_MATERIAL_NAME = "TexturedDefaultMaterial" ;
	}

	internal class GIS_AiMatrix
	{
	  /// <summary>
	  /// Puts ones in upGS, apGt, spGL and wpGy and zeros everywhere else, so MultiplyMatrix with
	  /// this on either side returns the other operand unchanged.
	  /// </summary>
	  public static Gd5 IdentityMatrix(
	  )
	  {
		// identity matrix
		Gd5 graphics ;
		graphics.upGS = 1 ; graphics.hpGO = 0 ; graphics.wpGX = 0 ; graphics.ypGR = 0 ;
		graphics.OpGP = 0 ; graphics.apGt = 1 ; graphics.JpGo = 0 ; graphics.gpGr = 0 ;
		graphics.KpGH = 0 ; graphics.NpGA = 0 ; graphics.spGL = 1 ; graphics.MpG6 = 0 ;
		graphics.IpGu = 0 ; graphics.RpGJ = 0 ; graphics.jpGd = 0 ; graphics.wpGy = 1 ;
		return graphics ;
	  }

	  /// <summary>
	  /// The sixteen fields form four groups of four: upGS..ypGR, OpGP..gpGr, KpGH..MpG6 and
	  /// IpGu..wpGy. Each result field takes position i of every group of matrix1, weighted by the
	  /// four fields of one group of matrix2; for example, result.OpGP = m1.upGS*m2.OpGP +
	  /// m1.OpGP*m2.apGt + m1.KpGH*m2.JpGo + m1.IpGu*m2.gpGr. The product is not commutative, so
	  /// swapping the arguments changes the result.
	  /// </summary>
	  public static Gd5 MultiplyMatrix(
		  Gd5 matrix1, Gd5 matrix2
	  )
	  {
		Gd5 result ;
		result.upGS = matrix1.upGS*matrix2.upGS
					+ matrix1.OpGP*matrix2.hpGO + matrix1.KpGH*matrix2.wpGX + matrix1.IpGu*matrix2.ypGR ;
		result.hpGO = matrix1.hpGO*matrix2.upGS
					+ matrix1.apGt*matrix2.hpGO + matrix1.NpGA*matrix2.wpGX + matrix1.RpGJ*matrix2.ypGR ;
		result.wpGX = matrix1.wpGX*matrix2.upGS
					+ matrix1.JpGo*matrix2.hpGO + matrix1.spGL*matrix2.wpGX + matrix1.jpGd*matrix2.ypGR ;
		result.ypGR = matrix1.ypGR*matrix2.upGS
					+ matrix1.gpGr*matrix2.hpGO + matrix1.MpG6*matrix2.wpGX + matrix1.wpGy*matrix2.ypGR ;
		result.OpGP = matrix1.upGS*matrix2.OpGP
					+ matrix1.OpGP*matrix2.apGt + matrix1.KpGH*matrix2.JpGo + matrix1.IpGu*matrix2.gpGr ;
		result.apGt = matrix1.hpGO*matrix2.OpGP
					+ matrix1.apGt*matrix2.apGt + matrix1.NpGA*matrix2.JpGo + matrix1.RpGJ*matrix2.gpGr ;
		result.JpGo = matrix1.wpGX*matrix2.OpGP
					+ matrix1.JpGo*matrix2.apGt + matrix1.spGL*matrix2.JpGo + matrix1.jpGd*matrix2.gpGr ;
		result.gpGr = matrix1.ypGR*matrix2.OpGP
					+ matrix1.gpGr*matrix2.apGt + matrix1.MpG6*matrix2.JpGo + matrix1.wpGy*matrix2.gpGr ;
		result.KpGH = matrix1.upGS*matrix2.KpGH
					+ matrix1.OpGP*matrix2.NpGA + matrix1.KpGH*matrix2.spGL + matrix1.IpGu*matrix2.MpG6 ;
		result.NpGA = matrix1.hpGO*matrix2.KpGH
					+ matrix1.apGt*matrix2.NpGA + matrix1.NpGA*matrix2.spGL + matrix1.RpGJ*matrix2.MpG6 ;
		result.spGL = matrix1.wpGX*matrix2.KpGH
					+ matrix1.JpGo*matrix2.NpGA + matrix1.spGL*matrix2.spGL + matrix1.jpGd*matrix2.MpG6 ;
		result.MpG6 = matrix1.ypGR*matrix2.KpGH
					+ matrix1.gpGr*matrix2.NpGA + matrix1.MpG6*matrix2.spGL + matrix1.wpGy*matrix2.MpG6 ;
		result.IpGu = matrix1.upGS*matrix2.IpGu
					+ matrix1.OpGP*matrix2.RpGJ + matrix1.KpGH*matrix2.jpGd + matrix1.IpGu*matrix2.wpGy ;
		result.RpGJ = matrix1.hpGO*matrix2.IpGu
					+ matrix1.apGt*matrix2.RpGJ + matrix1.NpGA*matrix2.jpGd + matrix1.RpGJ*matrix2.wpGy ;
		result.jpGd = matrix1.wpGX*matrix2.IpGu
					+ matrix1.JpGo*matrix2.RpGJ + matrix1.spGL*matrix2.jpGd + matrix1.jpGd*matrix2.wpGy ;
		result.wpGy = matrix1.ypGR*matrix2.IpGu
					+ matrix1.gpGr*matrix2.RpGJ + matrix1.MpG6*matrix2.jpGd + matrix1.wpGy*matrix2.wpGy ;
		return result ;
	  }

	  /// <summary>
	  /// Each output coordinate is one group dotted with (x, y, z), plus that group's fourth field
	  /// as an offset; the IpGu..wpGy group is not read. With an identity matrix whose ypGR is 5,
	  /// the vector (1, 2, 3) becomes (6, 2, 3).
	  /// </summary>
	  public static Adz TransformVector(
		  Gd5 matrix, Adz vec
	  )
	  {
		Adz result ;
		result.cpGE = matrix.upGS*vec.cpGE + matrix.hpGO*vec.TpGY + matrix.wpGX*vec.kpGI + matrix.ypGR;
		result.TpGY = matrix.OpGP*vec.cpGE + matrix.apGt*vec.TpGY + matrix.JpGo*vec.kpGI + matrix.gpGr;
		result.kpGI = matrix.KpGH*vec.cpGE + matrix.NpGA*vec.TpGY + matrix.spGL*vec.kpGI + matrix.MpG6;
		return result;
	  }

	  /// <summary>
	  /// The angles go to Math.Cos and Math.Sin, so they are in radians. Three single-axis
	  /// rotations are combined as MultiplyMatrix(MultiplyMatrix(MultiplyMatrix(I, rotY), rotX),
	  /// rotZ), and changing that order changes the result. A zero delta gives cos 1 and sin 0 on
	  /// every axis, so the identity comes back.
	  /// </summary>
	  public static Gd5 RotationMatrix(
         DRAROVEL_SingleVector _delta )
	  {
		  Gd5 rotX = GIS_AiMatrix.IdentityMatrix()     ;
		  rotX.apGt = (float)Math.Cos(_delta.X)        ; rotX.spGL = rotX.apGt;
		  rotX.NpGA = (float)Math.Sin(_delta.X)        ; rotX.JpGo = -rotX.NpGA;
		  Gd5 rotY = GIS_AiMatrix.IdentityMatrix()     ;
		  rotY.upGS = (float)Math.Cos(_delta.Y)        ; rotY.spGL = rotY.upGS;
		  rotY.wpGX = (float)Math.Sin(_delta.Y)        ; rotY.KpGH = -rotY.wpGX;
		  Gd5 rotZ = GIS_AiMatrix.IdentityMatrix()     ;
		  rotZ.upGS = (float)Math.Cos(_delta.Z)        ; rotZ.apGt = rotZ.upGS;
		  rotZ.OpGP = (float)Math.Sin(_delta.Z)        ; rotZ.hpGO = -rotZ.OpGP;
		  Gd5 rot = GIS_AiMatrix.IdentityMatrix()      ;
		  rot = GIS_AiMatrix.MultiplyMatrix(rot, rotY) ; rot = GIS_AiMatrix.MultiplyMatrix(rot, rotX);
		  rot = GIS_AiMatrix.MultiplyMatrix(rot, rotZ) ;

		  return rot                                   ;
	  }
	}

	/// <summary>
	/// Field order and types define the sequential layout read from native memory, so the fields
	/// must keep this order and these types; the same holds for the structs below.
	/// </summary>
	[ CLSCompliant(false) ]
	internal struct GIS_AiNode
	{

	  internal GIS_AiString mName ;

	  internal Gd5 mTransformation ;

	  internal IntPtr mParent;

	  internal uint mNumChildren ;

	  internal IntPtr mChildren;

	  internal uint mNumMeshes ;

	  internal IntPtr mMeshes;

	  internal IntPtr mMetaData ;

		public GIS_AiNode(
			 )
		{
			mName = new GIS_AiString();
		}
	}

	/// <summary>
	/// Single-bit values that can be OR-ed together into one flags argument.
	/// </summary>
	internal class GIS_AiProcessFlags
	{
		public const int GIS_AI_PROCESS_CALC_TANGENT_SPACE = 1 ;
		public const int GIS_AI_PROCESS_JOIN_IDENTICAL_VERTICES = 2 ;
		public const int GIS_AI_PROCESS_MAKE_LEFT_HANDED = 4 ;
		public const int GIS_AI_PROCESS_TRIANGULATE = 8 ;
	}

	[ CLSCompliant(false) ]
	internal struct GIS_AiBone
	{
	  internal GIS_AiString mName ;

	  internal uint mNumWeights ;

	  internal IntPtr mArmature;

	  internal IntPtr mNode;

	  internal IntPtr mWeights ;

	  internal Gd5 mOffsetMatrix ;

		public GIS_AiBone(
			 )
		{
			mName = new GIS_AiString();
		}
	}

	[ CLSCompliant(false) ]
	internal struct GIS_AiMesh
	{

	  internal uint mPrimitiveTypes ;

	  internal uint mNumVertices ;

	  internal uint mNumFaces ;

	  internal IntPtr mVertices ;

	  internal IntPtr mNormals ;

	  internal IntPtr mTangents ;

	  internal IntPtr mBitangents ;

	  /// <summary>
	  /// The three inline arrays are marshalled as exactly 8 elements each, and the constructor
	  /// allocates 8 of each to match.
	  /// </summary>
	  [MarshalAs( UnmanagedType.ByValArray,
		SizeConst = 8 )]
	  internal IntPtr[] mColors ;

	  [MarshalAs( UnmanagedType.ByValArray,
		SizeConst = 8 )]
	  internal IntPtr[] mTextureCoords ;

	  [MarshalAs( UnmanagedType.ByValArray,
		SizeConst = 8 )]
	  internal uint[] mNumUVComponents ;

	  internal IntPtr mFaces ;

	  internal uint mNumBones ;

	  internal IntPtr mBones ;

	  internal uint mMaterialIndex ;

	  internal GIS_AiString mName ;

	  internal uint mNumAnimMeshes;

	  internal IntPtr mAnimMeshes ;

		public GIS_AiMesh(
			 )
		{
			mColors=new IntPtr[8];
			mTextureCoords=new IntPtr[8];
			mNumUVComponents=new uint[8];

			mName = new GIS_AiString();
		}
	}

	[ CLSCompliant(false) ]
	internal struct GIS_AiMaterialProperty
	{

	  internal GIS_AiString mKey ;

	  internal uint mSemantic ;

	  internal uint mIndex ;

	  internal uint mDataLength ;

	  internal uint mType;

	  internal IntPtr mData ;

		public GIS_AiMaterialProperty(
			 )
		{
			mKey = new GIS_AiString();
		}
	}

	[ CLSCompliant(false) ]
	internal struct GIS_AiTexture
	{

	  internal uint mWidth ;

	  internal uint mHeight ;

	  [MarshalAs( UnmanagedType.ByValArray,
		SizeConst = 3 )]
	  internal byte[] achFormatHint ;

	  [MarshalAs( UnmanagedType.ByValArray,
		SizeConst = 7 )]
	  internal byte[] achFormatHintExt ;

	  internal IntPtr pcData ;

	  internal GIS_AiString mFilename ;

		public GIS_AiTexture(
			 )
		{
			achFormatHint = new byte[sizeof( uint )];
			achFormatHintExt = new byte[sizeof( ulong )];
			mFilename = new GIS_AiString();
		}
	}

	[ CLSCompliant(false) ]
	internal struct GIS_AiLight
	{

	  public GIS_AiString mName ;

	  public uint mType ;

	  public Adz mPosition ;

	  public Adz mDirection ;

	  public Adz mUp ;

	  public float mAttenuationConstant ;

	  public float mAttenuationLinear ;

	  public float mAttenuationQuadratic ;

	  public whu mColorDiffuse ;

	  public whu mColorSpecular ;

	  public whu mColorAmbient ;

	  public float mAngleInnerCone ;

	  public float mAngleOuterCone ;

	  public hdw mSize ;

		public GIS_AiLight(
			 )
		{
			mName=new GIS_AiString();
		}
	}

	internal partial class GIS_AssimpObject : DRAROVEL_ObjectDisposable
	{

	  /// <summary>
	  /// Returns true for any non-zero pointer; the readers below use it to skip absent native
	  /// data.
	  /// </summary>
	  protected internal bool IsAssigned(
		  IntPtr act
	  )
	  {
		if( act == IntPtr.Zero )
		  return false ;
		else
		  return true ;
	  }

	  /// <summary>
	  /// Copies the first length bytes of data and decodes them as UTF-8. A zero length returns an
	  /// empty string without touching data, and a length larger than data makes Buffer.BlockCopy
	  /// throw ArgumentException. For example, length 3 with bytes 'a', 'b', 'c' yields "abc".
	  /// </summary>
	  protected internal string GetString(
		  GIS_AiString act
	  )
	  {
		byte[] tmpData = null                   ;
		string result = ""                      ;

		if( act.length == 0 )
		  return result                         ;

		System.Array.Resize<byte>(
			ref tmpData, (int)act.length
		)                                       ;
		System.Buffer.BlockCopy(
			act.data, 0, tmpData, 0, (int)act.length
		)                                       ;
		result = System.Text.Encoding.UTF8.GetString(
			tmpData, 0, (int)act.length
		)                                       ;

		// Pascal compatibility
		if( result == null )
		  result = ""                           ;

		return result                           ;
	  }

	  /// <summary>
	  /// Returns null for a null pointer. Otherwise it reads cnt items laid out back to back, each
	  /// Marshal.SizeOf(T) bytes apart; for uint the stride is 4, so item 2 is read at _ptr + 8. A
	  /// cnt of 0 gives an empty array, and a negative cnt makes Array.Resize throw.
	  /// </summary>
	  protected internal T[] ReadArray<T>(
		  IntPtr _ptr, int cnt
	  )
	  {
		int i        ;
		IntPtr item  ;
		int inc      ;
		T[] res      = default(T[]) ;

		if( IsAssigned( _ptr ) ) {

		  System.Array.Resize<T>(
			ref res, cnt
		  ) ;

		  inc = System.Runtime.InteropServices.Marshal.SizeOf( typeof( T ) ) ;
		  for( i = 0 ; i < cnt ; i++ ) {
			  // Does the address arithmetic through Int64, so offsets are added the same way in
			  // 32-bit and 64-bit processes.
			  item = new System.IntPtr( _ptr.ToInt64() + i * inc ) ;
			  res[i] = jpER<T>( item ) ;
		  }
		}
		else
		  res = null;

		return res ;
	  }
	}

	/// <summary>
	/// Holds one metadata value: MetaType records which kind was read, and Value holds that value
	/// boxed.
	/// </summary>
	internal class GIS_AssimpMetadataEntry
	{

	  public PhK MetaType ;

	  public object Value ;
	}

	internal class GIS_AssimpMetadata : GIS_AssimpObject
	{

	  public uint Count ;

	  public LorlaRel.RTL.TDictionary<string, GIS_AssimpMetadataEntry> Entries ;

	  /// <summary>
	  /// Frees every entry before the dictionary that holds them, then writes whatever FreeObject
	  /// leaves in obj back to Entries.
	  /// </summary>
	  protected internal override void doDestroy()
	  {
		if( Entries != null ) {
		  if( Entries != null )
			foreach( var entry in Entries.Values )
				LorlaRel.RTL.__Global.FreeObjectNotNil( entry ) ;

		  object obj = Entries ;
		  LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
		  Entries = (LorlaRel.RTL.TDictionary<string, GIS_AssimpMetadataEntry>)obj ;
		}
		base.doDestroy() ;
	  }

	  /// <summary>
	  /// A null pointer leaves Count at 0 and Entries null. Otherwise act.LpEV gives the entry
	  /// count, act.ypEq the key array and act.UpEN the value array; both arrays are read in
	  /// parallel, so key i pairs with value i. Value stays null for kinds other than the five
	  /// handled, and becomes Unassigned() when the value pointer is null. AddOrSetValue means a
	  /// repeated key keeps the last value read.
	  /// </summary>
	  public GIS_AssimpMetadata(
		  IntPtr _ptr
	  )
	  {
		GIS_AiString[] ptrKey  ;
		khV[] ptrVal           ;
		int i                  ;
		khV cur                ;
		string curKey          ;
		GIS_AssimpMetadataEntry curVal ;

		if( !IsAssigned( _ptr ) )
		  return ;

		Uhr act = this.jpER<Uhr>( _ptr );
		Count = act.LpEV;
		Entries = null;

		// With zero entries Entries stays null, so readers must check it before use.
		if( Count == 0 )
		  return ;

		ptrKey = this.ReadArray<GIS_AiString>( act.ypEq, (int)act.LpEV );
		ptrVal = this.ReadArray<khV>( act.UpEN, (int)act.LpEV );
		Entries = new LorlaRel.RTL.TDictionary<string, GIS_AssimpMetadataEntry>() ;

		// The bound LpEV - 1 + 1 equals LpEV, so indices 0 through Count - 1 are visited.
		for( i = 0 ; i < act.LpEV - 1 + 1 ; i++ )
		{
		  cur = ptrVal[i];
		  curKey = GetString( ptrKey[ i ] ) ;
		  curVal = new GIS_AssimpMetadataEntry();

		  curVal.MetaType = cur.rpET;

		  if( !IsAssigned( cur.bpEc ) )
			curVal.Value = LorlaRel.RTL.__Global.Unassigned() ;
		  else {
			  switch( cur.rpET ) {
				case PhK.AI_BOOL :
				  curVal.Value = vpEP<bool>( cur.bpEc ) ;
				  break ;

				case PhK.AI_INT32 :
				  curVal.Value = vpEP<int>( cur.bpEc ) ;
				  break ;

				case PhK.AI_UINT64 :
				  curVal.Value = vpEP<ulong>( cur.bpEc ) ;
				  break ;

				case PhK.AI_FLOAT :
				  curVal.Value = vpEP<float>( cur.bpEc ) ;
				  break ;

				case PhK.AI_AISTRING :
				  curVal.Value = GetString( vpEP<GIS_AiString>( cur.bpEc ) ) ;
				  break ;
			  }
		  }

		  Entries.AddOrSetValue( curKey, curVal );
		}
	  }
	}

	internal class GIS_AssimpNode : GIS_AssimpObject
	{

	  public string Name ;

	  public Gd5 Transformation ;

	  public GIS_AssimpNode Parent ;

	  public LorlaRel.RTL.TObjectList<GIS_AssimpNode> Children ;

	  public TList<uint> Meshes ;

	  public GIS_AssimpMetadata MetaData ;

	  /// <summary>
	  /// Frees Children, Meshes and MetaData, which this node creates. Parent is only a back
	  /// reference and is not freed here.
	  /// </summary>
	  protected internal override void doDestroy()
	  {
		object obj = Children ;
		LorlaRel.RTL.__Global.FreeObject( ref obj );
		Children = (LorlaRel.RTL.TObjectList<GIS_AssimpNode>)obj ;
		obj = Meshes ;
		LorlaRel.RTL.__Global.FreeObject( ref obj );
		Meshes = (TList<uint>)obj ;
		obj = MetaData ;
		LorlaRel.RTL.__Global.FreeObject( ref obj );
		MetaData = (GIS_AssimpMetadata)obj ;
		base.doDestroy() ;
	  }

	  /// <summary>
	  /// A null pointer leaves every field at its default. Children is created only when both the
	  /// child count and the pointer are set, and each child's Parent is then pointed at this node
	  /// so the tree can be walked both ways. Meshes receives the raw uint values of the native
	  /// mesh array, and MetaData is built only when its native pointer is non-null.
	  /// </summary>
	  public GIS_AssimpNode(
		  IntPtr _ptr
	  )
	  {
		GIS_AiNode aiNode ;
		int i ;
		System.Collections.Generic.IEnumerable<GIS_AssimpNode>
			idxNodeChildren ;

		if( !IsAssigned( _ptr ) )
		  return ;

		aiNode = this.jpER<GIS_AiNode>( _ptr );
		Name = GetString( aiNode.mName );
		Transformation = aiNode.mTransformation;
		Parent = null;
		Meshes = null;
		Children = null ;

		if ((aiNode.mNumChildren > 0) && IsAssigned( aiNode.mChildren ))
		{
		  Children = new LorlaRel.RTL.TObjectList<GIS_AssimpNode>();
		  idxNodeChildren = this.dpEX<GIS_AssimpNode, GIS_AiNode>(
			  aiNode.mChildren, (int)aiNode.mNumChildren, true)
			  as System.Collections.Generic.IEnumerable<GIS_AssimpNode> ;

		  Children.AddRange( idxNodeChildren ) ;

		  for( i = 0 ; i <= Children.Count - 1 ; i++ )
			Children[i].Parent = this;
		}

		if ((aiNode.mNumMeshes > 0) && IsAssigned( aiNode.mMeshes ))
		{
		  Meshes = new TList<uint>() ;
		  Meshes.AddRange( this.ReadArray<uint>(
			  aiNode.mMeshes, (int)aiNode.mNumMeshes)
			  as System.Collections.Generic.IEnumerable<uint>
		  );
		}

		if( IsAssigned( aiNode.mMetaData ) )
		  MetaData = new GIS_AssimpMetadata( aiNode.mMetaData );
	  }
	}

	internal class GIS_AssimpFace : GIS_AssimpObject
	{

	  public uint[] Indices ;

		/// <summary>
		/// _ptr is read directly, so it must point at a face record. Indices stays null when the
		/// face reports zero indices.
		/// </summary>
		public GIS_AssimpFace(
			IntPtr _ptr
		)
		{
			Ah8 act ;

			act = this.jpER<Ah8>( _ptr ) ;

			if( act.mpW5 > 0 )
			  Indices = this.ReadArray<uint>( act.fpWp, (int)act.mpW5 ) ;
		}
	}

	internal class GIS_AssimpBone : GIS_AssimpObject
	{

	  public string Name ;

	  public LorlaRel.RTL.TList<Ph9> Weights ;

	  public Gd5 OffsetMatrix ;

	  protected internal override void doDestroy()
	  {
		object obj = Weights ;
		LorlaRel.RTL.__Global.FreeObject( ref obj );
		Weights = (LorlaRel.RTL.TList<Ph9>)obj ;
		base.doDestroy() ;
	  }

	  /// <summary>
	  /// A null pointer leaves all fields at their defaults. Weights stays null unless both the
	  /// weight count and the pointer are set, in which case it holds one Ph9 per native weight.
	  /// OffsetMatrix is copied unchanged.
	  /// </summary>
	  public GIS_AssimpBone(
		  IntPtr _ptr
	  )
	  {
		GIS_AiBone res;

		if( !IsAssigned( _ptr ) )
		  return ;

		res = this.jpER<GIS_AiBone>( _ptr );
		Weights = null;

		Name = GetString( res.mName );

		if ((res.mNumWeights > 0) && IsAssigned( res.mWeights ) )
		{
			Weights = new LorlaRel.RTL.TList<Ph9>();
			Weights.AddRange( this.ReadArray<Ph9>( res.mWeights, (int)res.mNumWeights )
						 as System.Collections.Generic.IEnumerable<Ph9>
			);
		}

		OffsetMatrix = res.mOffsetMatrix;
	  }
	}
}
