using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring {
    //<summary>
    //Manages selection (linear referencing) and sharing it across roadsoft modules.
    //</summary>
    public sealed class ModuleSelectionManager {
        private ShapeGroupSelectionViewModel _CurrentSelectionGroup;
        private IRoadsoftShapeDBSet _DBSet;
        private bool _IsNetworkSelection;
        private EventLock _Lock;
        private BuiltinMapLayer _MapLayer;
        private ModuleSelection _Selection;
        private EventLock _IgnoreMapSelectionChanged;
        private bool _ListenToMapSelectionChanged;

        public ModuleSelectionManager(bool listenToMapSelectionChanged = true) {
            _ListenToMapSelectionChanged = listenToMapSelectionChanged;
        }

        public BuiltinMapLayer MapLayer {
            get { return _MapLayer; }
            set { _MapLayer = value; }
        }

        public ModuleSelection Selection {
            get { return _Selection; }
            private set {
                _Selection = value;
                // Null and the empty selection are not traced, but listeners are still told about
                // them below.
                if (value != null && value != ModuleSelection.EmptySelection) {
                    Trace.WriteLine(
                        $"Selection updated; PR: {value?.PRNo}, ID {value?.Entity.ID}");
                }
                OnSelectionChanged(new ModuleSelectionEventArgs(value));
            }
        }

        /// <summary>
        /// Assigning disposes every shape held by the previous group before replacing it, so
        /// nothing may keep using shapes from an older view model; assigning null also raises
        /// SelectionCleared.
        /// </summary>
        private ShapeGroupSelectionViewModel CurrentSelectionGroup {
            get { return _CurrentSelectionGroup; }
            set {
                if (_CurrentSelectionGroup != null) {
                    //Dispose of IShape objects stored within current ShapeGroups
                    foreach (var shapeGroupSelOption in _CurrentSelectionGroup.ShapeGroupSelectionOptions) {
                        foreach (var dictEntry in shapeGroupSelOption.ShapesInGroup.Values) {
                            foreach (var entity in dictEntry) {
                                // Each entry in ShapesInGroup is cast to IShape, so a non-shape
                                // entry throws here.
                                var shape = (IShape)entity;
                                shape.Dispose();
                            }
                        }
                    }
                }
                _CurrentSelectionGroup = value;

                if (_CurrentSelectionGroup == null) {
                    ClearSelection();
                }
            }
        }

        private bool HasSelectionLock { get { return _Lock != null; } }

        /// <summary>
        /// Only the outermost lock suppresses events; nested calls get a separate lock that is not
        /// tracked, so disposing one of those does nothing here. When the outermost lock is
        /// disposed, SelectionChanged fires once with whatever Selection is current then.
        /// </summary>
        public IEventLock BeginSelectionEventLock() {
            if (HasSelectionLock) {
                return new EventLock();
            }

            _Lock = new EventLock();
            _Lock.LockDisposed += (sender, args) => {
                // Cleared before raising the event so OnSelectionChanged sees no lock and actually
                // invokes listeners.
                _Lock = null;
                var eventArgs = new ModuleSelectionEventArgs(Selection);
                OnSelectionChanged(eventArgs);
            };

            return _Lock;
        }

        private bool IsIgnoringMapSelectionChanged { get { return _IgnoreMapSelectionChanged != null; } }
        /// <summary>
        /// Same nesting rule as BeginSelectionEventLock, but disposing the outer lock only clears
        /// the flag and raises no event.
        /// </summary>
        public IEventLock IgnoreMapSelectionChanged() {
            if (IsIgnoringMapSelectionChanged) {
                return new EventLock();
            }

            _IgnoreMapSelectionChanged = new EventLock();

            _IgnoreMapSelectionChanged.LockDisposed += (sender, args) => {
                _IgnoreMapSelectionChanged = null;
            };

            return _IgnoreMapSelectionChanged;
        }

        public void ClearSelection() {
            OnSelectionCleared();
        }

        public void Initialize(BuiltinMapLayer mapLayer, IRoadsoftShapeDBSet dbSet, bool isNetworkSelection) {
            MapLayer = mapLayer;
            _DBSet = dbSet;
            _IsNetworkSelection = isNetworkSelection;
        }

        public void RefreshAndMaintainSelection() {
            var currentEntity = Selection?.Entity;
            var currentPR = Selection?.PRNo;

            if (!_IsNetworkSelection) {
                // Outside network mode the map selection is fetched for the session alone; in
                // network mode it is narrowed to the current route, whose ID is passed as null
                // when nothing is selected.
                UpdateShapeGroupViewModel(_DBSet.RetrieveMapSelection(CoreUtils.GlobalUserInfo.SessionID, false));
            }
            else {
                UpdateShapeGroupViewModel(_DBSet.RetrieveMapSelection(currentPR?.ID, CoreUtils.GlobalUserInfo.SessionID, true));
            }

            // Reapplies the route and entity held before the refresh; this throws if the entity is
            // no longer on that route.
            SetSelection(currentPR, currentEntity);
        }

        public void RefreshMapSelection() {
            // Sidewalk layers keep their selection unchanged on refresh.
            if (MapLayer.RSLayerType == RoadsoftLayerType.Sidewalk) {
                return;
            }

            UpdateShapeGroupViewModel(_DBSet.RetrieveMapSelection(CoreUtils.GlobalUserInfo.SessionID, _IsNetworkSelection));

            SetDefaultSelection();
        }

        public void SetDefaultSelection() {
            // Selects the first route container; throws if the current option has no containers.
            SetSelection(CurrentSelectionGroup.CurrentSelectionOption.ShapeContainers.First());
        }

        public void SetSelection(PR prno) {
            if (SetupNetworkSelection(prno)) {
                UpdateShapeGroupViewModel(_DBSet.RetrieveMapSelection(prno.ID, CoreUtils.GlobalUserInfo.SessionID, true), true);
            }
            // -1 means no specific entity, so the private overload picks one from the route.
            SetSelection(prno, -1);
        }

        /// <summary>
        ///  Distributes selection change to listeners.
        /// </summary>
        /// <param name="shapeGroup"></param>
        public void SetSelection(IShapeGroup shapeGroup) {
            if (SetupNetworkSelection(shapeGroup)) {
                UpdateShapeGroupViewModel(_DBSet.RetrieveMapSelection(shapeGroup?.ID, CoreUtils.GlobalUserInfo.SessionID, true), true);
            }
            SetSelection(shapeGroup?.ID, -1);
        }

        /// <summary>
        ///  Distributes selection change to listeners.
        /// </summary>
        /// <param name="shapeGroup"></param>
        /// <param name="entity"></param>
        public void SetSelection(IShapeGroup shapeGroup, IShape entity) {
            // entity must not be null here, unlike the PR overload below, which maps null to -1.
            if (SetupNetworkSelection(shapeGroup, entity.ID)) {
                UpdateShapeGroupViewModel(_DBSet.RetrieveMapSelection(shapeGroup?.ID, CoreUtils.GlobalUserInfo.SessionID, true), true);
            }
            SetSelection(shapeGroup.ID, entity.ID);
        }

        public void SetSelection(IMirrorableShapeEntity entity) {
            SetSelection(entity.LinearReference.CorridorID, entity.ID);
        }

        public void SetSelection(PR prno, IShape entity) {
            // A null route becomes PR.NULL_PRNo, which the private overload turns into a null
            // Selection.
            var routeNum = prno == null ? PR.NULL_PRNo : (int)prno;

            if (SetupNetworkSelection(prno, entity == null ? -1 : entity.ID)) {
                UpdateShapeGroupViewModel(_DBSet.RetrieveMapSelection(routeNum, CoreUtils.GlobalUserInfo.SessionID, true), true);
            }
            SetSelection(routeNum, entity == null ? -1 : entity.ID);
        }

        public void SetSelection(PR prno, int entityID) {
            var routeNum = prno == null ? PR.NULL_PRNo : (int)prno;
            if (SetupNetworkSelection(prno, entityID)) {
                UpdateShapeGroupViewModel(_DBSet.RetrieveMapSelection(routeNum, CoreUtils.GlobalUserInfo.SessionID, true), true);
            }
            SetSelection(routeNum, entityID);
        }

        /// <summary>
        /// Builds the selection from the current view model, so CurrentSelectionGroup must already
        /// hold the requested route; only network mode reloads it first through
        /// SetupNetworkSelection.
        /// </summary>
        private void SetSelection(int prno, int entityID) {
            if (prno != PR.NULL_PRNo) {
                var newSelection = new ModuleSelection();
                var sel = CurrentSelectionGroup.CurrentSelectionOption.ShapesInGroup.FirstOrDefault(kvp => kvp.Key.ID == prno);

                // A route missing from the view model is an error outside network mode, but in
                // network mode it yields the empty selection.
                if (sel.Key == null) { //cannot add a null entry to the dictionary. 
                    if (!_IsNetworkSelection) {
                        throw new NullReferenceException();
                    }

                   
                    Selection = ModuleSelection.EmptySelection;
                    return;
                }
                else if (sel.Value.Count == 0) {//sets empty selection for a newly created PR with no other shapes indexed to it (should allow addition of new shapes)
                    // A route with no shapes still produces the empty selection, so shapes can be
                    // added to a newly created route.
                    SetEmptySelection();
                    return;
                }

                
                newSelection.PRNo = (PR)sel.Key;
                newSelection.EntitiesOnPR = sel.Value;
                newSelection.MapSelection = CurrentSelectionGroup.CurrentSelectionOption.ShapesInGroup;
                newSelection.SelectedGroups =
                    new ObservableCollection<IShapeGroup>(
                        CurrentSelectionGroup.CurrentSelectionOption.ShapesInGroup.Keys);

                if (entityID == -1) {
                    //If selecting a PR, we want to update the current entity as well, preferring already linked entities.
                    var entity = newSelection.EntitiesOnPR.Any(ent => ((IShape) ent).IsSelectedOnMap) ? (IShape)newSelection.EntitiesOnPR.First(ent => ((IShape) ent).IsSelectedOnMap) : (IShape)newSelection.EntitiesOnPR.First();

                    // A fresh copy is loaded from the database but keeps the UID of the listed
                    // entry, so the selection and the list refer to the same item.
                    newSelection.Entity = (IShape)_DBSet.Retrieve(entity.ID);
                    newSelection.Entity.UID = entity.UID;

                }
                else {
                    if (!newSelection.EntitiesOnPR.Any(ent => ((IShape)ent).ID == entityID)) {
                        throw new InvalidArgumentException("Selection not found in selection list.");
                    }

                    newSelection.Entity = (IShape) _DBSet.Retrieve(entityID);

                    var entity = (IShape)newSelection.EntitiesOnPR.First(ent => ((IShape)ent).ID == entityID);
                    newSelection.Entity.UID = entity.UID;
                }

                Selection = newSelection;
            }
            else {
                // Listeners receive a null selection rather than EmptySelection for a null route.
                Selection = null;
            }
        }

        private bool SetupNetworkSelection(IShapeGroup shapeGroup, int entityID = -1) {
            // Reload when nothing is loaded, the selection is empty, or the route differs. A null
            // Selection does not count as a route change.
            var flag = CurrentSelectionGroup == null || Selection == ModuleSelection.EmptySelection || (Selection != null && (Selection?.PRNo?.ID != shapeGroup?.ID));

            var changeEntity = false;
            // Also reload when the requested entity is not among the route's current entities.
            if (entityID != -1 && (Selection?.EntitiesOnPR == null || Selection.EntitiesOnPR.All(ent => (((IShape) ent).ID != entityID))))
            {
                changeEntity = true;
            }


            // Outside network mode the view model is never reloaded here.
            return (flag || changeEntity) && _IsNetworkSelection;
        }

        /// <summary>
        ///  updates the internal values within CurrentSelectionGroup from the current selection within the map.  
        ///   useful to update selection after loading a module in the docking manager.  Has the side effect of
        ///   firing the OnSelectionChanged event, so that GPS and such can be updated dependent upon.
        /// </summary>
        public void UpdateSelectionFromMap(bool blockSelectionChanged = false) {
            var mapSelection = _DBSet.RetrieveMapSelection(CoreUtils.GlobalUserInfo.SessionID, _IsNetworkSelection);

            // we are handling retrieval of sign selection from map (to preload in our module selection).  
            //  when in sign mode, the call above will get just the corridors\prNo along with HighlightedContainer.
            //  but when in sign mode, we need to ALSO specify to get the signs.  so once we know which PR#
            //  is selected, we call the dbset's retrieve selection AGAIN with the selected PR#.  in this case,
            //  the HighlightedContainer should NOT change (we did not have any shapes selected in the map).
            if (_IsNetworkSelection) {
                var originalCP = mapSelection;

                // Reloads narrowed to the first route so the entities on it are included; the
                // first query returns only the routes.
                mapSelection = _DBSet.RetrieveMapSelection(mapSelection.CurrentSelectionOption.ShapeContainers.First().ID, CoreUtils.GlobalUserInfo.SessionID,  _IsNetworkSelection);

                if (mapSelection.CurrentSelectionOption.HighlightedContainer == null) {
                    throw new NullReferenceException();
                }

                // Shapes from the first query are disposed, and their routes are added back as
                // empty groups so every route stays selectable without keeping the disposed
                // shapes.
                foreach (var kvp in originalCP.CurrentSelectionOption.ShapesInGroup) {
                    foreach (var o in kvp.Value) {
                        if (o is IDisposable) {
                            ((IDisposable)o).Dispose();
                        }
                    }

                    if (mapSelection.CurrentSelectionOption.ShapeContainers.Contains(kvp.Key)) {
                        continue;
                    }
                    mapSelection.CurrentSelectionOption.ShapeContainers.Add(kvp.Key);
                    // Dictionary.Add would throw on a duplicate key, which the Contains check
                    // above prevents.
                    mapSelection.CurrentSelectionOption.ShapesInGroup.Add(kvp.Key, new ObservableCollection<object>());
                }
               

            }
            UpdateShapeGroupViewModel(mapSelection, blockSelectionChanged);
        }

        public void InitializeSelectionFromMap(bool blockSelectionChanged = false) {
            var mapSelection = _DBSet.RetrieveMapSelection(CoreUtils.GlobalUserInfo.SessionID, _IsNetworkSelection);

            UpdateShapeGroupViewModel(mapSelection, blockSelectionChanged);
        }

        public void UpdateShapeGroupViewModel(ShapeGroupSelectionViewModel viewModel, bool blockSelectionChanged = false) {
            //Dispose of the shape we are storing within our current ShapeGroupSelectionOption, if it exists
            if(_Selection != null && _Selection.Entity != null) {
                // Disposes the old selection's shapes before the view model is replaced; listeners
                // must not keep using entities from an older selection.
                _Selection.Entity.Dispose();
            }

            //Dispose of any IShape entities within the ShapesInGroup collection (OnDemand proxies requiring disposal)
            if (_Selection?.EntitiesOnPR != null) {
                if (_Selection.EntitiesOnPR.Any()) {
                    foreach (var entity in _Selection.EntitiesOnPR) {
                        if (entity is IDisposable) {
                            ((IDisposable)entity).Dispose();
                        }
                    }
                }
            }

            // Replacing the group also disposes every shape held by the previous one.
            CurrentSelectionGroup = viewModel;

            //* UpdateShapeGroupViewModel sets the selection to the new map selection.  blockSelectionChanged parameter is used to block the call to SetSelection so we can load a module without having the map selection take precedence over this modules current selection
            //*  If block is false, we set the selection object to new Selection object corresponding to the highlighted container in the new group map selection

            if (blockSelectionChanged) {
                // Does not take the map's selection when a module loads; the previous selection,
                // whose shapes were disposed above, is dropped without raising SelectionChanged.
                _Selection = null;
                return;
            }

            // Intermediate changes are suppressed and a single SelectionChanged fires when the
            // lock is disposed.
            using (BeginSelectionEventLock()) {
                SetSelection(CurrentSelectionGroup.CurrentSelectionOption.HighlightedContainer);
            }

        }
        private void OnSelectionChanged(ModuleSelectionEventArgs e) {
            if (!HasSelectionLock) {
                SelectionChanged?.Invoke(this, e);
            }
        }

        private void OnSelectionCleared() {
            if (!HasSelectionLock) {
                SelectionCleared?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectionCleared;
        public event EventHandler<ModuleSelectionEventArgs> SelectionChanged;

        public void RemoveEntity(IShapeGroup shapeGroup, object del) {
            // Throws NullReferenceException if the route is not in the current view model, because
            // the default pair has a null Value.
            CurrentSelectionGroup.CurrentSelectionOption.ShapesInGroup.FirstOrDefault(kvp => kvp.Key.ID == shapeGroup.ID).Value.Remove(del);
        }

        public void SetEmptySelection() {
            Selection = ModuleSelection.EmptySelection;
        }

        public void SetEmptySelection(IShapeGroup shapeGroup) {
            // Listeners are notified once, after the entity has been cleared, when the lock is
            // disposed. If SetSelection ends with a null or empty selection, this either throws or
            // sets Entity on the shared empty instance.
            using (BeginSelectionEventLock()) {
                SetSelection(shapeGroup);
                Selection.Entity = null;
            }
        }

        public void ClearInitialization() {
            MapLayer = null;
        }
    }
}
