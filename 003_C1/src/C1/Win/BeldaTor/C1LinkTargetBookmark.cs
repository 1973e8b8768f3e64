using C1.Win.BeldaTor.Serialization;

namespace C1.Win.BeldaTor
{
	#region C1LinkTarget

	/// <summary>
	/// Link target is the inforation, that is executed when link is activated (action,
	/// etz.).
	/// </summary>
	public class C1LinkTarget : C1LinkTargetBase
	{
		private BeldaTorAction _documentAction;
		private string _bookmark;

		#region internal

		/// <summary>
		/// Leaves the action and bookmark null.
		/// </summary>
		internal C1LinkTarget()
		{
		}

		#endregion internal

		#region ctor

		/// <summary>
		/// Initializes a new instance of a C1LinkTarget class.
		/// </summary>
		public C1LinkTarget(BeldaTorAction documentAction, string bookmark)
		{
			_documentAction = documentAction;
			_bookmark = bookmark;
		}

		#endregion ctor

		#region Overrides

		internal override IC1PropsTable GetPropsTable()
		{
			return _propsTable;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		public override bool Equals(object obj)
		{
			C1LinkTarget lnk = obj as C1LinkTarget;
			// Bookmarks are compared as exact, case-sensitive strings, and two null bookmarks
			// count as equal.
			return lnk != null
					&& base.Equals(lnk)
					&& _bookmark == lnk._bookmark;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		public override int GetHashCode()
		{
			// Null bookmarks add 0, so two targets that Equals treats as equal always get the same
			// hash.
			return base.GetHashCode() ^ (_bookmark == null ? 0 : _bookmark.GetHashCode());
		}

		#endregion Overrides

		#region Public

		/// <summary>
		/// Document action such as execute report, or go to URL.
		/// </summary>
		public override BeldaTorAction DocumentAction { get { return _documentAction; } }

		/// <summary>
		/// Gets the bookmark name.
		/// </summary>
		public string Bookmark { get { return _bookmark; } }

		#endregion Public

		/// <summary>
		/// One serializer instance is shared by every link target and returned from GetPropsTable.
		/// </summary>
		private static readonly LinkTargetSerializer _propsTable = new LinkTargetSerializer();
		private class LinkTargetSerializer : C1LinkTargetBase._PropsTable<C1LinkTarget>
		{
			/// <summary>
			/// These short keys are the stored property names, so renaming them breaks reading data
			/// saved earlier.
			/// </summary>
			const string pDocumentAction = "DA";
			const string pBookmark = "B";
			public LinkTargetSerializer()
			{
				// The action is written only when one is set.
				this.RegisterProp(pDocumentAction,
					delegate(C1WriterBase w, C1LinkTarget o) { if (o._documentAction != null) w.WriteObject(pDocumentAction, o._documentAction, false, true); },
					delegate(C1ReaderBase r, C1LinkTarget o) { o._documentAction = (BeldaTorAction)r.ReadObject(null, null); }
					);
				// A null or empty bookmark is not written at all.
				this.RegisterProp(pBookmark,
					delegate(C1WriterBase w, C1LinkTarget o) { w.WriteIfNotNullOrEmpty(pBookmark, o._bookmark); },
					delegate(C1ReaderBase r, C1LinkTarget o) { o._bookmark = r.ReadString(); }
				);
			}

		}

	}
	#endregion C1LinkTarget
}
