/*
 * Tracks shapes grouped under shape containers, along with the currently chosen group and shape,
 * and raises change events for data binding. Groups and their members are registered through
 * AddGroup and AddGroupMember, which must run before UpdateSelection is called for that group.
 * UpdateSelection starts a cascade: setting HighlightedContainer sets SelectedShapeGroup, which
 * loads that group's collection into SelectedShapeCollection. That setter may pick a shape, and
 * SelectedShape records each choice per group ID and raises SelectedShapeChanged, so returning to
 * a group restores its last shape.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class ShapeGroupSelectionOption : IShapeContainerSelection, INotifyPropertyChanged
    {
        /// <summary>
        /// Also exposed as ShapeContainers; replacing it through ShapeGroups changes what
        /// ShapeContainers returns.
        /// </summary>
        private ObservableCollection<IShapeGroup> _ShapeGroups = new ObservableCollection<IShapeGroup>();
        /// <summary>
        /// Keys are matched by the group's Equals and GetHashCode, so with LinearReference keys,
        /// two instances with the same four IDs share one entry.
        /// </summary>
        private Dictionary<IShapeGroup, ObservableCollection<object>> _ShapesInGroup = new Dictionary<IShapeGroup, ObservableCollection<object>>();
        private IShapeGroup _SelectedShapeGroup;
        /// <summary>
        /// Keyed by group ID rather than by group object; entries are only added or overwritten,
        /// never removed, and a null selection is never stored.
        /// </summary>
        private readonly Dictionary<int, object> _LastShapeGroupSelection = new Dictionary<int, object>();
        private ObservableCollection<object> _SelectedShapeCollection = new ObservableCollection<object>();
        private string _TabTitle;
        private IShapeGroup _HighlightedContainer;
        private object _SelectedShape;

        #region dependent_props
        public ObservableCollection<IShapeGroup> ShapeGroups
        {
            get { return _ShapeGroups; }
            set
            {
                _ShapeGroups = value;
                OnPropertyChanged();
            }
        }

        public IShapeGroup SelectedShapeGroup
        {
            get { return _SelectedShapeGroup; }
            // Reached through HighlightedContainer. For a group with no entry in _ShapesInGroup,
            // TryGetValue leaves shapes null, and the selected collection becomes null.
            private set
            {

                _SelectedShapeGroup = value;
                OnPropertyChanged();

                _ShapesInGroup.TryGetValue(value, out var shapes);
                SelectedShapeCollection = shapes;

            }
        }

        public Dictionary<IShapeGroup, ObservableCollection<object>> ShapesInGroup
        {
            get { return _ShapesInGroup; }
            set
            {
                _ShapesInGroup = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<object> SelectedShapeCollection
        {
            get { return _SelectedShapeCollection; }

            // Runs only after SelectedShapeGroup has been stored, and it relies on that to read
            // the group ID.
            private set
            {
                _SelectedShapeCollection = value;
                // A shape is chosen only when none is selected: the group's remembered shape if
                // there is one, else the collection's first item, else null when the collection is
                // empty or null.
                if (_SelectedShape == null)
                {
                    if (!_LastShapeGroupSelection.TryGetValue(SelectedShapeGroup.ID, out var lastShapeSelection))
                    {
                        lastShapeSelection = _SelectedShapeCollection?.FirstOrDefault();
                    }

                    SelectedShape = lastShapeSelection;
                }
                OnPropertyChanged();
            }
        }

        public event EventHandler SelectedShapeChanged;

        public object SelectedShape
        {
            get { return _SelectedShape; }
            set
            {
                // object != compares references, so assigning an equal but distinct instance still
                // counts as a change.
                if (_SelectedShape != value)
                {
                    _SelectedShape = value;
                    // Clearing the selection to null raises the event but leaves the group's
                    // remembered shape in place.
                    if (_SelectedShape != null)
                    {
                        if (_LastShapeGroupSelection.ContainsKey(SelectedShapeGroup.ID))
                        {
                            _LastShapeGroupSelection[SelectedShapeGroup.ID] = _SelectedShape;
                        }
                        else
                        {
                            _LastShapeGroupSelection.Add(SelectedShapeGroup.ID, _SelectedShape);
                        }
                    }
                    OnSelectedShapeChanged();
                }
            }
        }
        #endregion
        public PropertyInfo PropertyInfo { get; set; }

        public string TabTitle
        {
            get { return _TabTitle; }
            set
            {
                _TabTitle = value;
                OnPropertyChanged();
            }
        }

        #region INotifyPropertyChanged Implementation
        // The PropertyChanged event is required by INotifyPropertyChanged.
        public event PropertyChangedEventHandler PropertyChanged;

        // This method will be called by derived classes when a field changes.
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {   // This method checks for any subscribed
            // data-bindings to prevent null-reference errors.
            // It also uses automatic inferring of the name
            // of the calling field by using the CallerMemberName attribute.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        /// <summary>
        /// Repeated calls leave an existing entry and its list position unchanged.
        /// </summary>
        public void AddGroup(IShapeGroup group)
        {
            if (!ShapesInGroup.TryGetValue(group, out var shapes))
            {
                shapes = new ObservableCollection<object>();
                ShapesInGroup.Add(group, shapes);
            }

            if (!ShapeContainers.Contains(group))
            {
                ShapeContainers.Add(group);
            }
        }

        public void AddGroupMember(IShapeGroup group, object entityModel)
        {
            if (!ShapesInGroup.TryGetValue(group, out var shapes))
            {
                shapes = new ObservableCollection<object>();
                ShapesInGroup.Add(group, shapes);
            }

            if (!ShapeContainers.Contains(group))
            {
                ShapeContainers.Add(group);
            }

            // Members are not checked for duplicates, so adding the same object twice lists it
            // twice.
            shapes.Add(entityModel);
        }
        #region IShapeContainerSelection
        public ObservableCollection<IShapeGroup> ShapeContainers { get { return _ShapeGroups; } }

        public void UpdateSelection(IShapeGroup shapeGroup, object shape = null)
        {
            object nextSelection;

            // First throws InvalidOperationException when the group was never added; pr is the
            // stored key, which may be a different but equal instance.
            var kvp = ShapesInGroup.First(pair => pair.Key.Equals(shapeGroup));
            IShapeGroup pr = kvp.Key;
            if (shape == null)
            {
                // When no shape is given, the remembered shape for this group ID is used, else the
                // group's first member.
                if (!_LastShapeGroupSelection.TryGetValue(pr.ID, out nextSelection))
                {
                    // This lookup only checks that the group is present; the collection actually
                    // used is kvp.Value.
                    if(!_ShapesInGroup.TryGetValue(shapeGroup,out var shapes))
                    {
                        throw new Exception("Failed to update selection, PR not found.");
                    }
                    shapes = kvp.Value;
                    nextSelection = shapes.FirstOrDefault();
                }
                else
                {
                    // The remembered object is resolved again by IEntityModel ID among the current
                    // members, so the result is the instance held in the group, or null if no
                    // member has that ID.
                    nextSelection = kvp.Value.FirstOrDefault(o => ((IEntityModel)o).ID == ((IEntityModel)nextSelection).ID);
                }
            } else
            {
                // Members and the given shape must implement IEntityModel, or the cast throws.
                // Example: group ID 7 holds shapes with IDs 10 and 11; passing a shape with ID 11
                // selects the member with ID 11 and records it under 7, so a later call without a
                // shape restores it.
                nextSelection = kvp.Value.FirstOrDefault(o => ((IEntityModel)o).ID == ((IEntityModel)shape).ID);
            }

            // The highlight changes only for a different group; the cascade it starts may set a
            // shape, which the next line then overrides.
            if (!shapeGroup.Equals(HighlightedContainer))
            {
                HighlightedContainer = pr;
            }
            SelectedShape = nextSelection;
        }
        #endregion

        #region IHighlightableSelection
        public IShapeGroup HighlightedContainer
        {
            get { return _HighlightedContainer; }
            private set
            {
                // The old value is captured before being overwritten so the event can report both
                // containers. Notifications run in this order: the selected-group cascade, then
                // PropertyChanged, then HighlightedShapeContainerChanged.
                var oldContainer = _HighlightedContainer;
                _HighlightedContainer = value;

                SelectedShapeGroup = value; 
                OnPropertyChanged();
                OnHighlightedShapeContainerChanged(new ShapeContainerChangedEventArgs(oldContainer, _HighlightedContainer));
            }
        }

        public event EventHandler<ShapeContainerChangedEventArgs> HighlightedShapeContainerChanged;
        #endregion

        protected virtual void OnHighlightedShapeContainerChanged(ShapeContainerChangedEventArgs e)
        {
            HighlightedShapeContainerChanged?.Invoke(this, e);
        }

        protected virtual void OnSelectedShapeChanged()
        {
            SelectedShapeChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
