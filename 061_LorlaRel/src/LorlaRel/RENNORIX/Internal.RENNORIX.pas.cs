using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX {
	using RTL = LorlaRel.RTL;
	/// <summary>
	/// Pen settings for one drawing call. Setters flag prIsDiff only when the new value differs
	/// from the stored one.
	/// </summary>
	internal class T_Pen : DRAROVEL_ObjectDisposable {
		#region Private

		/// <summary>
		///   Shadow variable for <see cref="Color"/> property.
		/// </summary>
		DRAROVEL_Color prColor;

		/// <summary>
		///   Shadow variable for <see cref="Width"/> property.
		/// </summary>
		int prWidth;

		/// <summary>
		///   Shadow variable for <see cref="Style"/> property.
		/// </summary>
		DRAROVEL_PenStyle prStyle;

		/// <summary>
		///   Shadow variable for <see cref="LineCap"/> property.
		/// </summary>
		DRAROVEL_LineCap prLineCap;

		/// <summary>
		///   Shadow variable for <see cref="LineJoin"/> property.
		/// </summary>
		DRAROVEL_LineJoin prLineJoin;

		/// <summary>
		///   Shadow variable for <see cref="Bitmap"/> property.
		/// </summary>
		DRAROVEL_Bitmap prBitmap;

		/// <summary>
		///   Shadow variable for <see cref="Pattern"/> property.
		/// </summary>
		DRAROVEL_BrushStyle prPattern;

		/// <summary>
		///   Shadow variable for <see cref="Origin"/> property.
		/// </summary>
		System.Drawing.Point prOrigin;
		/// <summary>
		/// Set by any setter that actually changes a value. The constructor clears it.
		/// </summary>
		bool prIsDiff;
		#endregion //Private

		#region Protected
		#region protected fset

		protected void fset_Color( DRAROVEL_Color _value )
		{
			// Colors are compared by ARGB alone, so two colors with the same ARGB count as no
			// change.
			if ( prColor.ARGB != _value.ARGB ) {
				prColor = _value;
				prIsDiff = true;
			}
		}

		protected void fset_Width( int _value )
		{
			if ( prWidth != _value ) {
				prWidth = _value;
				prIsDiff = true;
			}
		}

		protected void fset_Style( DRAROVEL_PenStyle _value )
		{
			if ( prStyle != _value ) {
				prStyle = _value;
				prIsDiff = true;
			}
		}

		protected void fset_LineCap( DRAROVEL_LineCap _value )
		{
			if ( prLineCap != _value ) {
				prLineCap = _value;
				prIsDiff = true;
			}
		}

		protected void fset_LineJoin( DRAROVEL_LineJoin _value )
		{
			if ( prLineJoin != _value ) {
				prLineJoin = _value;
				prIsDiff = true;
			}
		}

		protected void fset_Bitmap( DRAROVEL_Bitmap _value )
		{
			// Any change of reference flags a change, including from null to a bitmap and back.
			if ( ((object)prBitmap != (object)_value) || ((prBitmap != null) && !prBitmap.Equals(_value)) ) {
				prBitmap = _value;
				prIsDiff = true;
			}
		}

		protected void fset_Pattern( DRAROVEL_BrushStyle _value )
		{
			if ( prPattern != _value ) {
				prPattern = _value;
				prIsDiff = true;
			}
		}

		protected void fset_Origin(System.Drawing.Point _origin)
		{
			if ( prOrigin != _origin ) {
				prOrigin = _origin;
				prIsDiff = true;
			}
		}


		#endregion //protected fset

		/// <summary>
		///   Free unmanaged resources assigned to object.
		/// </summary>
		protected internal override void doDestroy()
		{
			base.doDestroy();
		}
		#endregion //Protected
		#region public
		/// <summary>
		/// Defaults are a black, 1-pixel, solid pen with round caps and joins and a solid pattern
		/// at origin (0,0).
		/// </summary>
		public T_Pen()
			: base()
		{
			prColor = DRAROVEL_Color.Black;
			prWidth = 1;
			prStyle = DRAROVEL_PenStyle.Solid;
			prPattern = DRAROVEL_BrushStyle.Solid;
			prLineCap = DRAROVEL_LineCap.Round;
			prLineJoin = DRAROVEL_LineJoin.Round;
			prBitmap = null;
			prOrigin = new System.Drawing.Point(0, 0);
			prIsDiff = false;
		}

		public T_dxPen SelectPen(T_CanvasEncapsulation _canvas, T_dxBrushCache _cache)
		{
			T_dxPen result;
			// A Clear style or zero width gives no pen at all, so callers must accept a null
			// result.
			if ((prStyle == DRAROVEL_PenStyle.Clear) || (prWidth == 0))
				result = null;
			else
				result = new T_dxPen(_canvas.Target, _cache, prColor, prPattern, prBitmap, prLineCap, prLineJoin, prWidth, prStyle);
			// Only bitmap and hatched patterns get the origin offset. Solid and Clear brushes have
			// no pattern to align. For example, Origin (5,3) shifts the pattern 5 px right and 3
			// px down, so adjacent shapes keep their tiles in step.
			if ((result != null) && ((prBitmap != null) || ((prPattern != DRAROVEL_BrushStyle.Solid) && (prPattern != DRAROVEL_BrushStyle.Clear)))) {
				result.DXBrush.Transform = global::SharpDX.Matrix3x2.Translation(prOrigin.X, prOrigin.Y);
			}
			return result;
		}

		#endregion //Public
		#region Properties

		/// <summary>
		///   Shape color.
		/// </summary>
		public DRAROVEL_Color Color {
			get {
				return prColor;
			}
			set {
				fset_Color(value);
			}
		}

		/// <summary>
		///   Outline width.
		/// </summary>
		public int Width {
			get {
				return prWidth;
			}
			set {
				fset_Width(value);
			}
		}

		/// <summary>
		///   Dash style.
		/// </summary>
		public DRAROVEL_PenStyle Style {
			get {
				return prStyle;
			}
			set {
				fset_Style(value);
			}

		}

		/// <summary>
		///   Sets a way how line ends will be drawn.
		/// </summary>
		public DRAROVEL_LineCap LineCap {
			get {
				return prLineCap;
			}
			set {
				fset_LineCap(value);
			}
		}

		/// <summary>
		///   Sets a way how line joins will be drawn.
		/// </summary>
		public DRAROVEL_LineJoin LineJoin {
			get {
				return prLineJoin;
			}
			set {
				fset_LineJoin(value);
			}
		}

		/// <summary>
		///   Setup shape background pattern.
		/// </summary>
		public DRAROVEL_BrushStyle Pattern {
			get {
				return prPattern;
			}
			set {
				fset_Pattern(value);
			}
		}

		/// <summary>
		///   Setup shape background bitmap.
		/// </summary>
		public DRAROVEL_Bitmap Bitmap {
			get {
				return prBitmap;
			}
			set {
				fset_Bitmap(value);
			}
		}

		/// <summary>
		///   Setup shape background pattern origin.
		/// </summary>
		public System.Drawing.Point Origin {
			get {
				return prOrigin;
			}
			set {
				fset_Origin(value);
			}
		}

		#endregion //Properties
	}

	/// <summary>
	/// Brush settings for one fill. Unlike T_Pen, the Color, Style and Bitmap setters flag a change
	/// even when the value is the same. Only Origin compares first.
	/// </summary>
	internal class T_Brush : DRAROVEL_ObjectDisposable {
		#region Protected fset
		protected void fset_Color( DRAROVEL_Color _color )
		{
			prColor = _color;
			prIsDiff = true;
		}

		protected void fset_Style( DRAROVEL_BrushStyle _style )
		{
			prStyle = _style;
			prIsDiff = true;
		}

		protected void fset_Bitmap( DRAROVEL_Bitmap _bitmap )
		{
			prBitmap = _bitmap;
			prIsDiff = true;
		}

		protected void fset_Origin( System.Drawing.Point _origin )
		{
			if ( prOrigin != _origin ) {
				prOrigin = _origin;
				prIsDiff = true;
			}
		}


		#endregion //Protected fset
		#region Private
		DRAROVEL_Color prColor;
		DRAROVEL_BrushStyle prStyle;
		DRAROVEL_Bitmap prBitmap;
		System.Drawing.Point prOrigin;
		bool prIsDiff;
		#endregion //Private
		#region Protected
		/// <summary>
		///   Free unmanaged resources assigned to object.
		/// </summary>
		protected internal override void doDestroy()
		{
			base.doDestroy();
		}
		#endregion //Protected
		#region Public

		/// <summary>
		///   Constructor.
		/// </summary>
		public T_Brush()
			: base()
		{
			// Defaults are a white solid brush with no bitmap, anchored at (0,0).
			prColor = DRAROVEL_Color.White;
			prStyle = DRAROVEL_BrushStyle.Solid;
			prBitmap = null;
			prOrigin = new System.Drawing.Point(0, 0);
			prIsDiff = false;
		}

		public T_dxBrush SelectBrush(T_CanvasEncapsulation _canvas, T_dxBrushCache _cache)
		{
			// A brush is always built, even for a Clear style, so this never returns null.
			var result = new T_dxBrush(_canvas.Target, _cache, prColor, prStyle, prBitmap);
			// Same rule as T_Pen.SelectPen: only bitmap or hatched patterns are shifted by Origin.
			if ((prBitmap != null) || ((prStyle != DRAROVEL_BrushStyle.Solid) && (prStyle != DRAROVEL_BrushStyle.Clear))) {
				result.DXBrush.Transform = global::SharpDX.Matrix3x2.Translation(prOrigin.X, prOrigin.Y);
			}
			return result;
		}
		#endregion //Public

		#region Properties


		public DRAROVEL_Color Color {
			get {
				return prColor;
			}
			set {
				fset_Color(value);
			}
		}

		public DRAROVEL_BrushStyle Style {
			get {
				return prStyle;
			}
			set {
				fset_Style(value);
			}
		}

		public DRAROVEL_Bitmap Bitmap {
			get {
				return prBitmap;
			}
			set {
				fset_Bitmap(value);
			}
		}

		public System.Drawing.Point Origin {
			get {
				return prOrigin;
			}
			set {
				fset_Origin(value);
			}
		}

		#endregion //Properties
	}

	internal class T_Integer {
		#region Public

		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_value">integer to be encapsulated</param>
		public T_Integer( int _value )
			: base()
		{
			FValue = _value;
		}

		#endregion //Public
		#region Public var

		/// <summary>
		///   Public shared variable.
		/// </summary>
		public int FValue;

		#endregion //Public var
	}

	/// <summary>
	///   Simple stack.
	/// </summary>
	public class DRAROVEL_Stack : LorlaRel.RTL.TListEx {

		#region Public

		/// <summary>
		///   Assigns themselves all data in Source.
		///   If its type of TListEx will be preserved.
		/// </summary>
		/// <param name="_source">
		///   source object
		/// </param>
		public void Assign( DRAROVEL_Stack _source )
		{
			// Clearing first means the contents are replaced rather than appended. Copying from
			// index 0 upward keeps the source's bottom-to-top order.
			this.Clear();
			for ( int i = 0; i <= _source.Count - 1; i ++ ) {
				this.Push(_source[i]);
			}
		}

		/// <summary>
		///   Add item at the end of the list.
		/// </summary>
		/// <param name="_item">item to add</param>
		public void Push( object _item )
		{
			Add(_item);
		}

		/// <summary>
		///   Return top element of the stack.
		/// </summary>
		/// <returns>
		///   last element
		/// </returns>
		public object Top(  )
		{
			// An empty stack yields null, so a pushed null cannot be told apart from an empty
			// stack.
			return IsEmpty() ? null : this.Last(  );
		}

		/// <summary>
		///   Delete the last element of the stack and return this item.
		/// </summary>
		/// <returns>
		///   element poped from the end of stack
		/// </returns>
		public object Pop(  )
		{
			if ( IsEmpty (  ) ) return null;

			object result = this.Last(  );
			// The top of the stack is the last list index.
			Delete ( Count - 1 );
			return result;
		}

		/// <summary>
		///   Check if stack is empty.
		/// </summary>
		/// <returns>
		///   true if stack is empty
		/// </returns>
		public bool IsEmpty(  )
		{
			return Count == 0;
		}

		#endregion //Public
	}

	/// <summary>
	///   TIFF internal record.
	/// </summary>
	internal struct DRAROVEL_FileTIFFLZWDec {
		internal byte[] fDecomp;
		internal byte[] fComp;
		internal int fCompSize;
		internal int fCompOff;
		internal int fLineSize;
		internal int fNextCode;
		internal int fDimCode;
		internal int OldCode;
		internal int fWPos;
		internal int STableSize;
		internal DRAROVEL_FileTIFFSItem[] STable;
		internal bool Aborting;
	}

	/// <summary>
	/// FIFO queue of unique path strings. Every access runs under the thread lock.
	/// </summary>
	internal class T_QueueList : DRAROVEL_ThreadClass {
		LorlaRel.RTL.TStringList fList;

		protected int fget_Count(  )
		{
			LockThread (  );
			try {
				// If fList is null, the queue reports zero instead of throwing.
				if ( fList != null ) return fList.Count;
				else return 0;
			}
			finally {
				UnlockThread (  );
			}
		}

		protected internal override void doDestroy(  )
		{
			// FreeObject takes an object by ref, so a local copy is passed and the result is
			// written back into fList.
			object list = fList;
			RTL.__Global.FreeObject ( ref list );
			fList = (LorlaRel.RTL.TStringList)list;

			base.doDestroy (  );
		}

		public T_QueueList(  )
			: base (  )
		{
			fList = new LorlaRel.RTL.TStringList (  );
		}

		/// <summary>
		///   Add item of the end of a queue.
		/// </summary>
		/// <param name="_path">
		///   item to add
		/// </param>
		public void Push( string _path )
		{
			LockThread (  );
			try {
				if ( fList != null ) {
					// A path already queued is ignored and keeps its original position. For
					// example, pushing A, B, A leaves A, B.
					int idx = fList.IndexOf ( _path );
					if ( idx < 0 )
						fList.Add ( _path );
				}
			}
			finally {
				UnlockThread (  );
			}
		}

		/// <summary>
		///   Get first item from the queue.
		/// </summary>
		/// <returns>
		///   item
		/// </returns>
		public string Pop(  )
		{
			LockThread (  );
			try {
				if ( ( fList != null ) && ( fList.Count > 0 ) ) {
					string result = fList[0];
					// Removing index 0 shifts the remaining paths forward, which keeps first-in,
					// first-out order.
					fList.Delete ( 0 );
					return result;
				}
				else
					return "";
			}
			finally {
				UnlockThread (  );
			}
		}

		/// <summary>
		///   Delete specified item from queue.
		/// </summary>
		/// <param name="_path">
		///   name
		/// </param>
		public void Delete( string _path )
		{
			LockThread (  );
			try {
				if ( fList != null ) {
					int idx = fList.IndexOf ( _path );
					// A path that is not queued is silently ignored.
					if ( idx >= 0 )
						fList.Delete ( idx );
				}
			}
			finally {
				UnlockThread (  );
			}
		}

		/// <summary>
		///   Number of elements in queue.
		/// </summary>
		public int Count { get { return fget_Count(); } }
	}
}
