/*
 * Loads sign library rows into a bindable list of Windows sign items and disposes those items as a
 * group. The constructor asks OMDAL.SignLibrary for rows matching a sign type, a search string and
 * a record limit, and builds one item per row from its image bytes and coded columns. Dispose
 * raises Disposing, disposes every item not yet disposed, marks the list disposed and then raises
 * Disposed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using static VELVATEC.Roadsoft.Sign.PCL.OM.DAL;

namespace VELVATEC.Roadsoft.Sign
{
	public class SignLibraryWindows : BindingList<SignLibraryItemWindows>, IDisposable
	{
		public SignLibraryWindows(string signType, string searchString, int limitRecords)
			: base()
		{
			using (DataTable masterTable = OMDAL.SignLibrary.GetLibraryItems(signType, searchString, limitRecords))
			{
				foreach (DataRow currRow in masterTable.Rows)
				{

					//Get the image:
					object imgObj = currRow["SignImage"];
					byte[] img = null;
					// A DBNull and a zero-length array both end up as null, which makes the item
					// show the empty sign image.
					if (imgObj != DBNull.Value)
					{
						img = (byte[])imgObj;
						if (img.Length == 0)
						{
							img = null;
						}
					}
					string code = currRow["Code"].ToString();
					string description = currRow["Description"].ToString();
					// These enum values are unboxed straight from the row, so each column's stored
					// type must match the enum's underlying type for the cast to succeed.
					SignType signType2 = (SignType)currRow["SignType"];
					FunctionalClass fxnClass = (FunctionalClass)currRow["FuncCat"];
					BackgroundColor background = (BackgroundColor)currRow["BackgroundColor"];
					LegendColor legCol = (LegendColor)currRow["LegendColor"];
					LegendColor aux1 = (LegendColor)currRow["AuxColor1"];
					LegendColor aux2 = (LegendColor)currRow["AuxColor2"];
					bool bold = (bool)currRow["BoldSymbol"];
					SheetShape shapeId = (SheetShape)currRow["SheetShape"];
					SignLibraryItemWindows itemToAdd = new SignLibraryItemWindows(img, code, description, signType2, fxnClass, background, legCol,
						aux1, aux2, bold, shapeId);
					this.Add(itemToAdd);
				}
			}
		}

		#region Disposal
		[NonSerialized]
		private bool _Disposed;
		[NonSerialized]
		private bool _IsDisposing;
		[NonSerialized]
		private object _DisposeLock;
		[field: NonSerialized]
		public event EventHandler Disposed;
		[field: NonSerialized]
		public event EventHandler Disposing;
		[Browsable(false)]
		public bool IsDisposed
		{
			get { return _Disposed; }
		}
		[Browsable(false)]
		public bool IsDisposing
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _IsDisposing; }
			[System.Diagnostics.DebuggerStepThrough]
			protected set { _IsDisposing = value; }
		}
		/// <summary>
		/// Disposes of the contained library items.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		void IDisposable.Dispose()
		{
			this.Dispose();
		}
		protected virtual void Dispose(bool disposing)
		{
			// Only the explicit dispose path does any work; a call with false does nothing.
			if (disposing)
			{
				if (Equals(_Disposed, true))
					return;
				// Creates the lock object on first use. CompareExchange makes sure that racing
				// callers all lock on the same instance.
				Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
				lock (_DisposeLock)
				{
					_IsDisposing = true;
					OnDisposing();
					foreach (SignLibraryItem currItem in this)
					{
						// An exception from one item is swallowed so that the remaining items are
						// still disposed.
						try
						{
							if (currItem != null && !currItem.IsDisposed)
							{
								currItem.Dispose();
							}
						}
						catch
						{
						}
					}
					_Disposed = true;
					_IsDisposing = false;
					OnDisposed();
				}
			}
		}
		protected virtual void OnDisposed()
		{
			EventHandler currHandler = Disposed;
			if (currHandler != null)
				currHandler(this, EventArgs.Empty);
		}
		protected virtual void OnDisposing()
		{
			EventHandler currHandler = Disposing;
			if (currHandler != null)
				currHandler(this, EventArgs.Empty);
		}
		#endregion
	}
}
