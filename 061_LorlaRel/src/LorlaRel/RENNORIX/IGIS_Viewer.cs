namespace LorlaRel.RENNORIX {
	using System;
	using System.Drawing;
	using System.Linq;
	using System.IO;

	using LorlaRel.RTL;
	
	/// <summary>
	///   Interface for viewer.
	/// </summary>
	public partial interface IGIS_Viewer : IInterface {
		/// <summary>
		///   Getter for property AutoStyle.
		/// </summary>
		bool fget_AutoStyle();


		/// <summary>
		///   Setter for property AutoStyle.
		/// </summary>
		void fset_AutoStyle(
			bool _value
		);


		/// <summary>
		///   Getter for property BigExtent.
		/// </summary>
		DRAROVEL_Extent fget_BigExtent();


		/// <summary>
		///   Getter for property BigExtentMargin.
		/// </summary>
		int fget_BigExtentMargin();


		/// <summary>
		///   Setter for property BigExtentMargin.
		/// </summary>
		void fset_BigExtentMargin(
			int _value
		);

		/// <summary>
		///   Getter for property KeepScale.
		/// </summary>
		bool fget_KeepScale();


		/// <summary>
		///   Setter for property KeepScale.
		/// </summary>
		void fset_KeepScale(
			bool _value
		);


		/// <summary>
		///   Getter for property BusyLevel.
		/// </summary>
		int fget_BusyLevel();


		/// <summary>
		///   Getter for property BusyText.
		/// </summary>
		String fget_BusyText();

		/// <summary>
		///   Getter for property Center.
		/// </summary>
		DRAROVEL_Point fget_Center();


		/// <summary>
		///   Setter for property Center.
		/// </summary>
		void fset_Center(
			DRAROVEL_Point _value
		);


		/// <summary>
		///   Getter for property CenterPtg.
		/// </summary>
		DRAROVEL_Point fget_CenterPtg();


		/// <summary>
		///   Setter for property CenterPtg.
		/// </summary>
		void fset_CenterPtg(
			DRAROVEL_Point _value
		);


		/// <summary>
		///   Getter for property Color.
		/// </summary>
		DRAROVEL_Color fget_Color();


		/// <summary>
		///   Setter for property Color.
		/// </summary>
		void fset_Color(
			DRAROVEL_Color _value
		);


		/// <summary>
		///   Getter for property Copyright.
		/// </summary>
		String fget_Copyright();


		/// <summary>
		///   Getter for property CS.
		/// </summary>
		DRAROVEL_CSCoordinateSystem fget_CS();


		/// <summary>
		///   Setter for property CS.
		/// </summary>
		void fset_CS(
			DRAROVEL_CSCoordinateSystem _value
		);


		/// <summary>
		///   Getter for property CustomData.
		/// </summary>
		TStringList fget_CustomData();


		/// <summary>
		///   Getter for property CustomPPI.
		/// </summary>
		int fget_CustomPPI();


		/// <summary>
		///   Setter for property CustomPPI.
		/// </summary>
		void fset_CustomPPI(
			int _value
		);


		/// <summary>
		///   Getter for property Editor.
		/// </summary>
		IGIS_Editor fget_Editor();


		/// <summary>
		///   Setter for property Editor.
		/// </summary>
		void fset_Editor(
			IGIS_Editor _value
		);


		/// <summary>
		///   Getter for property Extent.
		/// </summary>
		DRAROVEL_Extent fget_Extent();


		/// <summary>
		///   Getter for property FileCopyrights.
		/// </summary>
		String fget_FileCopyrights();


		/// <summary>
		///   Getter for property FontScale.
		/// </summary>
		int fget_FontScale();

		/// <summary>
		///   Setter for property FontScale.
		/// </summary>
		void fset_FontScale(
			int _value
		);

		/// <summary>
		///   Getter for property FullDrawExtent.
		/// </summary>
		DRAROVEL_Extent fget_FullDrawExtent();

		/// <summary>
		///   Getter for property Hierarchy.
		/// </summary>
		IGIS_HierarchyManager fget_Hierarchy();

		/// <summary>
		///   Getter for property IncrementalPaint.
		/// </summary>
		bool fget_IncrementalPaint();

		/// <summary>
		///   Setter for property IncrementalPaint.
		/// </summary>
		void fset_IncrementalPaint(
			bool _value
		);

		/// <summary>
		///   Getter for property TiledPaint.
		/// </summary>
		bool fget_TiledPaint();

		/// <summary>
		///   Setter for property TiledPaint.
		/// </summary>
		void fset_TiledPaint(
			bool _value
		);

		/// <summary>
		///   Getter for property InPaint.
		/// </summary>
		bool fget_InPaint();

		/// <summary>
		///   Getter for property IsBusy.
		/// </summary>
		bool fget_IsBusy();

		/// <summary>
		///   Getter for property IsEmpty.
		/// </summary>
		bool fget_IsEmpty();

		/// <summary>
		///   Getter for property IsLocked.
		/// </summary>
		bool fget_IsLocked();

		/// <summary>
		///   Getter for property IsTopmost.
		/// </summary>
		bool fget_IsTopmost();

		/// <summary>
		///   Getter for property Items.
		/// </summary>
		TObjectList<DRAROVEL_LayerAbstract> fget_Items();

		/// <summary>
		///   Getter for property LabelsReg.
		/// </summary>
		DRAROVEL_LabelsAreaAbstract fget_LabelsReg();

		/// <summary>
		///   Getter for property Level.
		/// </summary>
		double fget_Level();

		/// <summary>
		///   Setter for property Level.
		/// </summary>
		void fset_Level(
			double _value
		);

		/// <summary>
		///   Getter for property MultiUserMode.
		/// </summary>
		DRAROVEL_MultiUser fget_MultiUserMode();

		/// <summary>
		///   Setter for property MultiUserMode.
		/// </summary>
		void fset_MultiUserMode(
			DRAROVEL_MultiUser _value
		);

		/// <summary>
		///   Getter for property OverlappedExtentMargin.
		/// </summary>
		int fget_OverlappedExtentMargin();

		/// <summary>
		///   Setter for property OverlappedExtentMargin.
		/// </summary>
		void fset_OverlappedExtentMargin(
			int _value
		);

		/// <summary>
		///   Getter for property PPI.
		/// </summary>
		int fget_PPI();

		/// <summary>
		///   Getter for property ProjectFile.
		/// </summary>
		DRAROVEL_ConfigAbstract fget_ProjectFile();

		/// <summary>
		///   Setter for property ProjectFile.
		/// </summary>
		void fset_ProjectFile(
			DRAROVEL_ConfigAbstract _value
		);

		/// <summary>
		///   Getter for property ProjectName.
		/// </summary>
		String fget_ProjectName();

		/// <summary>
		///   Getter for property DelayedUpdate.
		/// </summary>
		int fget_DelayedUpdate();

		/// <summary>
		///   Setter for property DelayedUpdate.
		/// </summary>
		void fset_DelayedUpdate(
			int _value
		);

		/// <summary>
		///   Getter for property ProgressiveUpdate.
		/// </summary>
		int fget_ProgressiveUpdate();

		/// <summary>
		///   Setter for property ProgressiveUpdate.
		/// </summary>
		void fset_ProgressiveUpdate(
			int _value
		);

		/// <summary>
		///   Getter for property RestrictedDrag.
		/// </summary>
		bool fget_RestrictedDrag();


		/// <summary>
		///   Setter for property RestrictedDrag.
		/// </summary>
		void fset_RestrictedDrag(
			bool _value
		);

		/// <summary>
		///   Getter for property RestrictedExtent.
		/// </summary>
		DRAROVEL_Extent fget_RestrictedExtent();

		/// <summary>
		///   Setter for property RestrictedExtent.
		/// </summary>
		void fset_RestrictedExtent(
			DRAROVEL_Extent _value
		);

		/// <summary>
		///   Getter for property RotationAngle.
		/// </summary>
		double fget_RotationAngle();

		/// <summary>
		///   Setter for property RotationAngle.
		/// </summary>
		void fset_RotationAngle(
			double _value
		);

		/// <summary>
		///   Getter for property RotationPoint.
		/// </summary>
		DRAROVEL_Point fget_RotationPoint();

		/// <summary>
		///   Setter for property RotationPoint.
		/// </summary>
		void fset_RotationPoint(
			DRAROVEL_Point _value
		);

		/// <summary>
		///   Getter for property ScaleAsFloat.
		/// </summary>
		double fget_ScaleAsFloat();

		/// <summary>
		///   Setter for property ScaleAsFloat.
		/// </summary>
		void fset_ScaleAsFloat(
			double _value
		);

		/// <summary>
		///   Getter for property ScaleAsText.
		/// </summary>
		String fget_ScaleAsText();

		/// <summary>
		///   Setter for property ScaleAsText.
		/// </summary>
		void fset_ScaleAsText(
			String _value
		);

		/// <summary>
		///   Getter for property SelectionGisColor.
		/// </summary>
		DRAROVEL_Color fget_SelectionGisColor();

		/// <summary>
		///   Setter for property SelectionGisColor.
		/// </summary>
		void fset_SelectionGisColor(
			DRAROVEL_Color _value
		);

		/// <summary>
		///   Getter for property SelectionOutlineOnly.
		/// </summary>
		bool fget_SelectionOutlineOnly();

		/// <summary>
		///   Setter for property SelectionOutlineOnly.
		/// </summary>
		void fset_SelectionOutlineOnly(
			bool _value
		);

		/// <summary>
		///   Getter for property SelectionTransparency.
		/// </summary>
		int fget_SelectionTransparency();

		/// <summary>
		///   Setter for property SelectionTransparency.
		/// </summary>
		void fset_SelectionTransparency(
			int _value
		);

		/// <summary>
		///   Getter for property SelectionWidth.
		/// </summary>
		int fget_SelectionWidth();

		/// <summary>
		///   Setter for property SelectionWidth.
		/// </summary>
		void fset_SelectionWidth(
			int _value
		);

		/// <summary>
		///   Getter for property SystemPPI.
		/// </summary>
		int fget_SystemPPI();

		/// <summary>
		///   Getter for property TemporaryScaleInternal.
		/// </summary>
		double fget_TemporaryScaleInternal();

		/// <summary>
		///   Setter for property TemporaryScaleInternal.
		/// </summary>
		void fset_TemporaryScaleInternal(
			double _value
		);

		/// <summary>
		///   Getter for property TemporaryVisibleExtent.
		/// </summary>
		DRAROVEL_Extent fget_TemporaryVisibleExtent();

		/// <summary>
		///   Setter for property TemporaryVisibleExtent.
		/// </summary>
		void fset_TemporaryVisibleExtent(
			DRAROVEL_Extent _value
		);

		/// <summary>
		///   Getter for property ViewerParent.
		/// </summary>
		IGIS_ViewerParent fget_ViewerParent();

		/// <summary>
		///   Getter for property ViewerParentRoot.
		/// </summary>
		IGIS_ViewerParent fget_ViewerParentRoot();

		/// <summary>
		///   Getter for property Viewport.
		/// </summary>
		DRAROVEL_Point fget_Viewport();

		/// <summary>
		///   Setter for property Viewport.
		/// </summary>
		void fset_Viewport(
			DRAROVEL_Point _value
		);

		/// <summary>
		///   Getter for property VisibleExtent.
		/// </summary>
		DRAROVEL_Extent fget_VisibleExtent();

		/// <summary>
		///   Setter for property VisibleExtent.
		/// </summary>
		void fset_VisibleExtent(
			DRAROVEL_Extent _value
		);

		/// <summary>
		///   Getter for property UponDestroy.
		/// </summary>
		bool fget_UponDestroy();

		/// <summary>
		///   Getter for property UseRTree.
		/// </summary>
		bool fget_UseRTree();

		/// <summary>
		///   Setter for property UseRTree.
		/// </summary>
		void fset_UseRTree(
			bool _value
		);

		/// <summary>
		///   Getter for property UseAnimations.
		/// </summary>
		bool fget_UseAnimations();

		/// <summary>
		///   Setter for property UseAnimations.
		/// </summary>
		void fset_UseAnimations(
			bool _value
		);

		/// <summary>
		///   Getter for property Zoom.
		/// </summary>
		double fget_Zoom();

		/// <summary>
		///   Setter for property Zoom.
		/// </summary>
		void fset_Zoom(
			double _value
		);

		/// <summary>
		///   Getter for property ZoomEx.
		/// </summary>
		double fget_ZoomEx();

		/// <summary>
		///   Setter for property ZoomEx.
		/// </summary>
		void fset_ZoomEx(
			double _value
		);

		/// <summary>
		///   Getter for property MasterViewer.
		/// </summary>
		IGIS_Viewer fget_MasterViewer();

		/// <summary>
		///   Setter for property MasterViewer.
		/// </summary>
		void fset_MasterViewer(
			IGIS_Viewer _value
		);

		/// <summary>
		///   Get hash of the all visible layers states. When no changes between
		///   consecutive calls are lack, then identical values are returned.
		///   This is usable to quickly detect changes in the layers structures
		///   that which should be visible.
		/// </summary>
		/// <returns>
		///   a hash of all visible layers
		/// </returns>
		long ChangeHash();


		/// <summary>
		///   Subscribe a control to the viewer events.
		/// </summary>
		/// <param name="_control">
		///   control to be subscribed
		/// </param>
		void Subscribe(
			IGIS_Subscribe _control
		);


		/// <summary>
		///   Unsubscribe a control from the viewer events.
		/// </summary>
		/// <param name="_control">
		///   control to be unsubscribed
		/// </param>
		void UnSubscribe(
			IGIS_Subscribe _control
		);


		/// <summary>
		///   Event invoker. Will call SubscribedEvent on all
		///   connected controls with event id and context information.
		/// </summary>
		/// <param name="_event"> event id</param>
		/// <param name="_context">
		///   context information for the event; what is there depend
		///   on calling function
		/// </param>
		void NotifySubscribers(
			int    _event,
			Object _context
		);

		/// <summary>
		///   This procedure raise Paint Exception event.
		/// </summary>
		/// <param name="_message">
		///  message which was included in the exception
		/// </param>
		/// <param name="_exception">
		///  captured exception
		/// </param>
		/// <returns>
		///  True if user want try restore disable layer back.
		///  False if extension should break paint process.
		/// </returns>
		bool NotifyPaintException(
			String    _message,
			Exception   _exception
		);

		/// <summary>
		///   Lock viewer thread.
		/// </summary>
		void Lock();


		/// <summary>
		///   Unlock viewer thread if possible.
		/// </summary>
		void Unlock();

		/// <summary>
		///   Unlock viewer thread if possible.
		/// </summary>
		/// <param name="_redraw">
		///   yes is redraw needed on overlaps
		/// </param>
		void Unlock(
			bool _redraw
		);

		/// <summary>
		///   Interrupt current painting action if any.
		/// </summary>
		void Interrupt();


		/// <summary>
		///   Check if painting was interrupted.
		/// </summary>
		/// <returns>
		///   True if Interrupt has been called
		/// </returns>
		bool Interrupted();


		/// <summary>
		///   Check is hourglass is active.
		/// </summary>
		/// <returns>
		///   True if hourglass was activated.
		/// </returns>
		bool HourglassActive();


		/// <summary>
		///   If cursor support on the platform, set cursor to hourglass value
		///   and save the previous one. If something wrong with cursor then do
		///   nothing.
		/// </summary>
		void HourglassPrepare();


		/// <summary>
		///   If cursor support on the platform, release current cursor. If
		///   something wrong with cursor hen do nothing. If some problems with
		///   cursor here is data container where old cursor will be stored.
		/// </summary>
		void HourglassRelease();


		/// <summary>
		///   Check if currently activated hourglass icon should be deleted. For
		///   some platforms lack if control loop should be executed to properly
		///   see hourglass.
		/// </summary>
		/// <returns>
		///   True if switch back to previous cursor is needed.
		///   False if there is no HourGlass activated or there is no need to
		///   switch back to previous cursor.
		/// </returns>
		bool HourglassShake();


		/// <summary>
		///   Call current Hourglass() but keep previous state.
		/// </summary>
		void HourglassRestart();


		/// <summary>
		///   Prepare hourglass icon and prevent from being destroyed by
		///   following hourglass call.
		/// </summary>
		/// <param name="_sender">
		///   object which is responsible for the event (typically self)
		/// </param>
		/// <param name="_text">text</param>
		void BusyPrepare(
			Object _sender,
			String _text
		);


		/// <summary>
		///   Delete global application wait state (i.e. hourglass). Have to
		///   match the Hourglass() function and is responsible for restoring
		///   way cursor is handled. Method must be synchronized.
		/// </summary>
		/// <param name="_sender">
		///   object which is responsible for the event (typically self)
		/// </param>
		void BusyRelease(
			Object _sender
		);

		/// <summary>
		///   Destroy the hourglass. Sometimes on this platform there is need to
		///   call the application main loop ot the hourglass will be properly
		///   removed from the screen.
		/// </summary>
		/// <param name="_sender">
		///   object which is responsible for the event (typically self)
		/// </param>
		/// <param name="_pos">current position</param>
		/// <param name="_end">end position</param>
		/// <param name="_abort">true if process should be aborted</param>
		void BusyShake(
			Object _sender,
			long   _pos,
			long   _end,
			ref bool _abort
		);

		/// <summary>
		///   This procedure raise Busy event.
		/// </summary>
		/// <param name="_sender">
		///   object which is responsible for the event (typically self)
		/// </param>
		/// <param name="_e">
		///   event attribute class with information about position and end
		///   value
		/// </param>
		void RaiseBusyEvent(
			Object        _sender,
			DRAROVEL_BusyEventArgs _e
		);

		/// <summary>
		///   This procedure raise Help event.
		/// </summary>
		/// <param name="_sender">
		///  object which is responsible for the event (typically self)
		/// </param>
		/// <param name="_e">
		///  event attribute class with information caller
		/// </param>
		void RaiseHelpEvent(
			Object        _sender,
			DRAROVEL_HelpEventArgs _e
		);
		
		/// <summary>
		///   Retrieve assigned event to the busy event.
		/// </summary>
		/// <returns>
		///  event
		/// </returns>
		DRAROVEL_BusyEvent AssignedBusyEvent() ;

		/// <summary>
		///   Retrieve assigned event to the help event.
		/// </summary>
		/// <returns>
		///   event
		/// </returns>
		DRAROVEL_HelpEvent AssignedHelpEvent();

		/// <summary>
		///   Save a temporary snapshot of the paint state.
		/// </summary>
		/// <returns>
		///   store
		/// </returns>
		object StorePaintState();


		/// <summary>
		///   Restore a previously saved snapshot of the paint state.
		/// </summary>
		/// <param name="_state">
		///   store
		/// </param>
		void RestorePaintState(
			ref object _state
		);


		/// <summary>
		///   Begin Paint process.
		/// </summary>
		void BeginPaintInternal();


		/// <summary>
		///   End Paint process.
		/// </summary>
		void EndPaintInternal();


		/// <summary>
		///   Ensure that paint process is completed.
		/// </summary>
		/// <param name="_interrupt">
		///   True if interrupt paint process.
		/// </param>
		/// <returns>
		///   False if interrupt has been done and paint process had to be
		///   break.
		/// </returns>
		bool SynchronizePaint(
			bool _interrupt
		);

		/// <summary>
		///   Lock reparenting.
		/// </summary>
		void ReParentLock();


		/// <summary>
		///   Unlock reparenting.
		/// </summary>
		void ReParentUnlock();

		/// <summary>
		///   New parent for this viewer.
		/// </summary>
		/// <param name="_parent">
		///   viewer parent object
		/// </param>
		/// <returns>
		///   old parent; please note that new parent is released
		/// </returns>
		IGIS_ViewerParent ReParent(
			IGIS_ViewerParent _parent
		);

		/// <summary>
		///   Attach a layer to the viewer.
		/// </summary>
		/// <param name="_layer">
		///   layer to be attached
		/// </param>
		/// <returns>
		///   viewer
		/// </returns>
		IGIS_Viewer AttachLayer(
			DRAROVEL_LayerAbstract _layer
		);

		/// <summary>
		///   Open a file or a project.
		/// </summary>
		/// <param name="_path">
		///   path to the file
		/// </param>
		void Open(
			String _path
		);

		/// <summary>
		///   Open a file or a project.
		/// </summary>
		/// <param name="_path">
		///   path to the file
		/// </param>
		/// <param name="_strict">
		///   strict mode
		/// </param>
		void Open(
			String _path,
			bool   _strict
		);

		/// <summary>
		///   Open a project with a given config file.
		/// </summary>
		/// <param name="_configFile">
		///   config file
		/// </param>
		/// <param name="_path">
		///   path to the file
		/// </param>
		void OpenEx(
			DRAROVEL_ConfigAbstract _configFile,
			String              _path
		);

		/// <summary>
		///   Open a project with a given config file.
		/// </summary>
		/// <param name="_configFile">
		///   config file
		/// </param>
		/// <param name="_path">
		///   path to the file
		/// </param>
		/// <param name="_strict">
		///   strict mode
		/// </param>
		void OpenEx(
			DRAROVEL_ConfigAbstract _configFile,
			String              _path,
			bool                _strict
		);

		/// <summary>
		///   Close the viewer content.
		/// </summary>
		void Close();

		/// <summary>
		///   Read the configuration.
		/// </summary>
		void ReadConfig();

		/// <summary>
		///   Reread the configuration.
		/// </summary>
		void RereadConfig();

		/// <summary>
		///   Write the configuration.
		/// </summary>
		void WriteConfig();

		/// <summary>
		///   Add a layer.
		/// </summary>
		/// <param name="_layer">
		///   layer to be added
		/// </param>
		void Add(
			DRAROVEL_LayerAbstract _layer
		);

		/// <summary>
		///   Get a layer by name.
		/// </summary>
		/// <param name="_name">
		///   layer name
		/// </param>
		/// <returns>
		///   found layer
		/// </returns>
		DRAROVEL_LayerAbstract Get(
			String _name
		);

		/// <summary>
		///   Delete a layer by name.
		/// </summary>
		/// <param name="_name">
		///   layer name
		/// </param>
		void Delete(
			String _name
		);

		/// <summary>
		///   Add hierarchy.
		/// </summary>
		void AddHierarchy();

		/// <summary>
		///   Draw the viewer content with a given renderer.
		/// </summary>
		/// <param name="_renderer">
		///   renderer
		/// </param>
		/// <param name="_mode">
		///   draw mode
		/// </param>
		void Draw(
			Object        _renderer,
			DRAROVEL_DrawMode _mode
		);

		/// <summary>
		///   Get a grid for a given extent.
		/// </summary>
		/// <param name="_extent">
		///   extent
		/// </param>
		/// <param name="_grid">
		///   grid to be filled
		/// </param>
		/// <returns>
		///   True if grid was filled
		/// </returns>
		bool GetGrid(
			DRAROVEL_Extent _extent,
			float[][]   _grid
		);

		/// <summary>
		///   Revert all layers.
		/// </summary>
		void RevertAll();

		/// <summary>
		///   Save the project.
		/// </summary>
		void SaveProject();

		/// <summary>
		///   Save the project.
		/// </summary>
		/// <param name="_relativepath">
		///   use relative paths
		/// </param>
		void SaveProject(
			bool _relativepath
		);

		/// <summary>
		///   Save the project under a new name.
		/// </summary>
		/// <param name="_path">
		///   path to the project
		/// </param>
		void SaveProjectAs(
			String _path
		);

		/// <summary>
		///   Save the project under a new name.
		/// </summary>
		/// <param name="_path">
		///   path to the project
		/// </param>
		/// <param name="_relativepath">
		///   use relative paths
		/// </param>
		void SaveProjectAs(
			String _path,
			bool   _relativepath
		);

		/// <summary>
		///   Save the project under a new name with a given config file.
		/// </summary>
		/// <param name="_configFile">
		///   config file
		/// </param>
		/// <param name="_path">
		///   path to the project
		/// </param>
		void SaveProjectAsEx(
			DRAROVEL_ConfigAbstract _configFile,
			String              _path
		);

		/// <summary>
		///   Save the project under a new name with a given config file.
		/// </summary>
		/// <param name="_configFile">
		///   config file
		/// </param>
		/// <param name="_path">
		///   path to the project
		/// </param>
		/// <param name="_relativepath">
		///   use relative paths
		/// </param>
		void SaveProjectAsEx(
			DRAROVEL_ConfigAbstract _configFile,
			String              _path,
			bool                _relativepath
		);

		/// <summary>
		///   Save the data.
		/// </summary>
		void SaveData();

		/// <summary>
		///   Save the project and the data.
		/// </summary>
		void SaveAll();

		/// <summary>
		///   Check if saving is needed.
		/// </summary>
		/// <returns>
		///   True if there are unsaved changes
		/// </returns>
		bool MustSave();

		/// <summary>
		///   Mark the viewer as modified.
		/// </summary>
		void MarkModified();

		/// <summary>
		///   Recalculate the extent.
		/// </summary>
		void RecalcExtent();

		/// <summary>
		///   Reposition the viewer.
		/// </summary>
		void Reposition();

		/// <summary>
		///   Invalidate a given extent.
		/// </summary>
		/// <param name="_extent">
		///   extent to be invalidated
		/// </param>
		void InvalidateExtent(
			DRAROVEL_Extent _extent
		);

		/// <summary>
		///   Invalidate a given extent.
		/// </summary>
		/// <param name="_extent">
		///   extent to be invalidated
		/// </param>
		/// <param name="_deep">
		///   deep invalidation
		/// </param>
		void InvalidateExtent(
			DRAROVEL_Extent _extent,
			bool        _deep
		);

		/// <summary>
		///   Invalidate the whole map.
		/// </summary>
		void InvalidateWholeMap();

		/// <summary>
		///   Invalidate the topmost layers.
		/// </summary>
		void InvalidateTopmost();

		/// <summary>
		///   Invalidate the basemap.
		/// </summary>
		void InvalidateBasemap();

		/// <summary>
		///   Invalidate the selection.
		/// </summary>
		void InvalidateSelection();

		/// <summary>
		///   Invalidate the editor.
		/// </summary>
		/// <param name="_final">
		///   final invalidation
		/// </param>
		void InvalidateEditor(
			bool _final
		);

		/// <summary>
		///   Zoom of the full extent.
		/// </summary>
		/// <returns>
		///   zoom value
		/// </returns>
		double FullExtentZoom();

		/// <summary>
		///   Show the full extent.
		/// </summary>
		void FullExtent();

		/// <summary>
		///   Locate a shape.
		/// </summary>
		/// <param name="_ptg">
		///   point in map coordinates
		/// </param>
		/// <param name="_prec">
		///   precision
		/// </param>
		/// <returns>
		///   found shape
		/// </returns>
		DRAROVEL_ShapeAbstract Locate(
			DRAROVEL_Point _ptg,
			double     _prec
		);

		/// <summary>
		///   Locate a shape.
		/// </summary>
		/// <param name="_ptg">
		///   point in map coordinates
		/// </param>
		/// <param name="_prec">
		///   precision
		/// </param>
		/// <param name="_visible">
		///   only visible shapes
		/// </param>
		/// <returns>
		///   found shape
		/// </returns>
		DRAROVEL_ShapeAbstract Locate(
			DRAROVEL_Point _ptg,
			double     _prec,
			bool       _visible
		);

		/// <summary>
		///   Locate a shape.
		/// </summary>
		/// <param name="_pt">
		///   point in screen coordinates
		/// </param>
		/// <param name="_prec">
		///   precision
		/// </param>
		/// <returns>
		///   found shape
		/// </returns>
		DRAROVEL_ShapeAbstract Locate(
			Point _pt,
			int   _prec
		);

		/// <summary>
		///   Locate all shapes.
		/// </summary>
		/// <param name="_ptg">
		///   point in map coordinates
		/// </param>
		/// <param name="_prec">
		///   precision
		/// </param>
		/// <param name="_visible">
		///   only visible shapes
		/// </param>
		/// <returns>
		///   found shapes
		/// </returns>
		TObjectList<DRAROVEL_ShapeAbstract> LocateEx(
			DRAROVEL_Point _ptg,
			double     _prec,
			bool       _visible
		);

		/// <summary>
		///   Convert map coordinates to screen coordinates.
		/// </summary>
		Point MapToScreen(
			DRAROVEL_Point _ptg
		);

		/// <summary>
		///   Convert 3D map coordinates to screen coordinates.
		/// </summary>
		Point MapToScreen3D(
			DRAROVEL_Point3D _ptg
		);

		/// <summary>
		///   Convert screen coordinates to map coordinates.
		/// </summary>
		DRAROVEL_Point ScreenToMap(
			Point _pt
		);

		/// <summary>
		///   Convert screen coordinates to 3D map coordinates.
		/// </summary>
		DRAROVEL_Point3D ScreenToMap3D(
			Point _pt
		);

		/// <summary>
		///   Convert map coordinates to screen coordinates.
		/// </summary>
		DRAROVEL_Point MapToScreenEx(
			DRAROVEL_Point _pt
		);

		/// <summary>
		///   Convert screen coordinates to map coordinates.
		/// </summary>
		DRAROVEL_Point ScreenToMapEx(
			DRAROVEL_Point _pt
		);

		/// <summary>
		///   Convert map extent to screen rectangle.
		/// </summary>
		Rectangle MapToScreenRect(
			DRAROVEL_Extent _rct
		);

		/// <summary>
		///   Convert screen rectangle to map extent.
		/// </summary>
		DRAROVEL_Extent ScreenToMapRect(
			Rectangle _rct
		);

		/// <summary>
		///   Convert pixels to twips.
		/// </summary>
		int PixelsToTwips(
			int _size
		);

		/// <summary>
		///   Convert twips to pixels.
		/// </summary>
		int TwipsToPixels(
			int _size
		);

		/// <summary>
		///   Convert twips to points.
		/// </summary>
		int TwipsToPoints(
			int _size
		);

		/// <summary>
		///   Move the viewport.
		/// </summary>
		void MoveViewport(
			ref int _dx,
			ref int _dy
		);

		/// <summary>
		///   Move the viewport.
		/// </summary>
		void MoveViewportEx(
			ref double _dx,
			ref double _dy
		);

		/// <summary>
		///   Set the viewport.
		/// </summary>
		void SetViewport(
			ref double _x,
			ref double _y
		);

		/// <summary>
		///   Center the viewport at a given point.
		/// </summary>
		void CenterViewport(
			DRAROVEL_Point _ptg
		);

		/// <summary>
		///   Set the coordinate system by WKT.
		/// </summary>
		void SetCSByWKT(
			String _wkt
		);

		/// <summary>
		///   Set the coordinate system by EPSG code.
		/// </summary>
		void SetCSByEPSG(
			int _epsg
		);

		/// <summary>
		///   Set the coordinate system by WKT file.
		/// </summary>
		void SetCSByWKTFile(
			String _path
		);

		/// <summary>
		///   Rotate a point.
		/// </summary>
		DRAROVEL_Point RotatedPoint(
			DRAROVEL_Point _ptg
		);

		/// <summary>
		///   Unrotate a point.
		/// </summary>
		DRAROVEL_Point UnrotatedPoint(
			DRAROVEL_Point _ptg
		);

		/// <summary>
		///   Rotate a 3D point.
		/// </summary>
		DRAROVEL_Point3D RotatedPoint3D(
			DRAROVEL_Point3D _ptg
		);

		/// <summary>
		///   Rotate a 3D point in place.
		/// </summary>
		void RotatedPoint3D_ref(
			ref DRAROVEL_Point3D _ptg
		);

		/// <summary>
		///   Unrotate a 3D point.
		/// </summary>
		DRAROVEL_Point3D UnrotatedPoint3D(
			DRAROVEL_Point3D _ptg
		);

		/// <summary>
		///   Unrotate a 3D point in place.
		/// </summary>
		void UnrotatedPoint3D_ref(
			ref DRAROVEL_Point3D _ptg
		);

		/// <summary>
		///   Rotate an extent.
		/// </summary>
		DRAROVEL_Extent RotatedExtent(
			DRAROVEL_Extent _extent
		);

		/// <summary>
		///   Unrotate an extent.
		/// </summary>
		DRAROVEL_Extent UnrotatedExtent(
			DRAROVEL_Extent _extent
		);

		/// <summary>
		///   Get the render context.
		/// </summary>
		Object GetRenderContext();

		/// <summary>
		///   Wait for background processes.
		/// </summary>
		void WaitForBackgroundProcesses();

		/// <summary>
		///   Wait until the viewer is not busy.
		/// </summary>
		/// <param name="_sender">
		///   sender
		/// </param>
		/// <param name="_proc">
		///   procedure to be called
		/// </param>
		void WaitForNotBusy(
			Object                  _sender,
			DRAROVEL_WaitForNotBusyProc _proc
		);

		/// <summary>
		///   Big extent.
		/// </summary>
		DRAROVEL_Extent BigExtent { get; }

		/// <summary>
		///   Busy level.
		/// </summary>
		int BusyLevel { get; }

		/// <summary>
		///   Busy text.
		/// </summary>
		String BusyText { get; }

		/// <summary>
		///   Center of the view.
		/// </summary>
		DRAROVEL_Point Center { get; set; }

		/// <summary>
		///   Center of the view.
		/// </summary>
		DRAROVEL_Point CenterPtg { get; set; }

		/// <summary>
		///   Background color of the view.
		/// </summary>
		DRAROVEL_Color Color { get; set; }

		/// <summary>
		///   Copyright.
		/// </summary>
		String Copyright { get; }

		/// <summary>
		///   Coordinate system.
		/// </summary>
		DRAROVEL_CSCoordinateSystem CS { get; set; }

		/// <summary>
		///   Editor.
		/// </summary>
		IGIS_Editor Editor { get; set; }

		/// <summary>
		///   Extent.
		/// </summary>
		DRAROVEL_Extent Extent { get; }

		/// <summary>
		///   File copyrights.
		/// </summary>
		String FileCopyrights { get; }

		/// <summary>
		///   Full draw extent.
		/// </summary>
		DRAROVEL_Extent FullDrawExtent { get; }

		/// <summary>
		///   Hierarchy manager.
		/// </summary>
		IGIS_HierarchyManager Hierarchy { get; }

		/// <summary>
		///   True if painting is in progress.
		/// </summary>
		bool InPaint { get; }

		/// <summary>
		///   True if viewer is busy.
		/// </summary>
		bool IsBusy { get; }

		/// <summary>
		///   True if viewer is empty.
		/// </summary>
		bool IsEmpty { get; }

		/// <summary>
		///   True if viewer is locked.
		/// </summary>
		bool IsLocked { get; }

		/// <summary>
		///   True if topmost.
		/// </summary>
		bool IsTopmost { get; }

		/// <summary>
		///   Layers list.
		/// </summary>
		TObjectList<DRAROVEL_LayerAbstract> Items { get; }

		/// <summary>
		///   Labels region.
		/// </summary>
		DRAROVEL_LabelsAreaAbstract LabelsReg { get; }

		/// <summary>
		///   Overlapped extent margin.
		/// </summary>
		int OverlappedExtentMargin { get; set; }

		/// <summary>
		///   PPI.
		/// </summary>
		int PPI { get; }

		/// <summary>
		///   Project file.
		/// </summary>
		DRAROVEL_ConfigAbstract ProjectFile { get; set; }

		/// <summary>
		///   Project name.
		/// </summary>
		String ProjectName { get; }

		/// <summary>
		///   Restricted extent.
		/// </summary>
		DRAROVEL_Extent RestrictedExtent { get; set; }

		/// <summary>
		///   Rotation angle.
		/// </summary>
		double RotationAngle { get; set; }

		/// <summary>
		///   Rotation point.
		/// </summary>
		DRAROVEL_Point RotationPoint { get; set; }

		/// <summary>
		///   Scale as a number.
		/// </summary>
		double ScaleAsFloat { get; set; }

		/// <summary>
		///   Scale as a text.
		/// </summary>
		String ScaleAsText { get; set; }

		/// <summary>
		///   Level.
		/// </summary>
		double Level { get; set; }

		/// <summary>
		///   Selection color.
		/// </summary>
		DRAROVEL_Color SelectionGisColor { get; set; }

		/// <summary>
		///   System PPI.
		/// </summary>
		int SystemPPI { get; }

		/// <summary>
		///   Temporary scale.
		/// </summary>
		double TemporaryScaleInternal { get; set; }

		/// <summary>
		///   Temporary visible extent.
		/// </summary>
		DRAROVEL_Extent TemporaryVisibleExtent { get; set; }

		/// <summary>
		///   Viewer parent.
		/// </summary>
		IGIS_ViewerParent ViewerParent { get; }

		/// <summary>
		///   Root viewer parent.
		/// </summary>
		IGIS_ViewerParent ViewerParentRoot { get; }

		/// <summary>
		///   Viewport.
		/// </summary>
		DRAROVEL_Point Viewport { get; set; }

		/// <summary>
		///   Visible extent.
		/// </summary>
		DRAROVEL_Extent VisibleExtent { get; set; }

		/// <summary>
		///   True if viewer is being destroyed.
		/// </summary>
		bool UponDestroy { get; }

		/// <summary>
		///   Zoom.
		/// </summary>
		double Zoom { get; set; }

		/// <summary>
		///   Zoom.
		/// </summary>
		double ZoomEx { get; set; }

		/// <summary>
		///   Master viewer.
		/// </summary>
		IGIS_Viewer MasterViewer { get; set; }

		/// <summary>
		///   Big extent margin.
		/// </summary>
		int BigExtentMargin { get; set; }

		/// <summary>
		///   Automatic style.
		/// </summary>
		bool AutoStyle { get; set; }

		/// <summary>
		///   Custom PPI.
		/// </summary>
		int CustomPPI { get; set; }

		/// <summary>
		///   Font scale.
		/// </summary>
		int FontScale { get; set; }

		/// <summary>
		///   Incremental paint.
		/// </summary>
		bool IncrementalPaint { get; set; }

		/// <summary>
		///   Tiled paint.
		/// </summary>
		bool TiledPaint { get; set; }

		/// <summary>
		///   Multi user mode.
		/// </summary>
		DRAROVEL_MultiUser MultiUserMode { get; set; }

		/// <summary>
		///   Custom data.
		/// </summary>
		TStringList CustomData { get; }

		/// <summary>
		///   Restricted drag.
		/// </summary>
		bool RestrictedDrag { get; set; }

		/// <summary>
		///   Selection outline only.
		/// </summary>
		bool SelectionOutlineOnly { get; set; }

		/// <summary>
		///   Selection transparency.
		/// </summary>
		int SelectionTransparency { get; set; }

		/// <summary>
		///   Selection width.
		/// </summary>
		int SelectionWidth { get; set; }

		/// <summary>
		///   Use RTree.
		/// </summary>
		bool UseRTree { get; set; }
	}
}
