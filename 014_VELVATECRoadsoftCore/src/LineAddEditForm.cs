/*
 * Runs a modal dialog for adding or editing a line feature placed along one road link, stored as a
 * bottom and top milepoint pair with a side-of-street offset. The form hosts a segment selection
 * control, a line traveler panel and an auto-hidden nearby-shapes pane. When the selection control
 * raises ReferenceDataChanged, the form adopts its reference data, subscribes to its property
 * changes, and keeps the length and reference distance boxes in step with its milepoints. Values
 * typed into those boxes are checked, converted from feet to miles when needed, and written back
 * as milepoints. The static AddLine and EditLine methods show the dialog and, on Save, turn the
 * final reference data and the chosen side's shapes into LineAddEditData results.
 */
using System;
using Convert = System.Convert;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.DockPanelSuite;
using DALRINOR.Roadsoft.Shared.PCL;
using static VELVATEC.Roadsoft.Core.MapPointEdit;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Core.Properties;
using WeifenLuo.WinFormsUI.Docking;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Two constructors set the form up in edit mode or add mode. Both build the same layout
    /// through InitializeComponent and register Load and Shown handlers that drive the segment
    /// selection control once the form appears.
    /// </summary>
    public sealed class LineAddEditForm : RSLDCBaseForm
    {
        #region Private Constants
        /// <summary>
        /// Smallest allowed line length, in miles. Typed lengths are converted from feet to miles
        /// before they are compared with it, and it is also the smallest gap the validators accept
        /// between the bottom and top milepoints.
        /// </summary>
        private const double MIN_LENGTH = 0.001;
        #endregion

        #region Instance Variables
        /// <summary>
        /// Callback for the Add &amp; Continue button. It is null in edit mode and whenever AddLine
        /// receives none, and in that case the button is hidden.
        /// </summary>
        private readonly Action<IEnumerable<LineAddEditData>> _AddAndContinueAction;
        /// <summary>
        /// Offset options that decide which side buttons are shown. The edit constructor adds the
        /// edited reference's side to OffsetOptions, so that side's button is always offered.
        /// </summary>
        private readonly MapPointEditConfiguration _Config;
        private readonly RoadsoftLayerType _Layer;
        private readonly RoadsoftNetwork _Network;
        private readonly ViewManager _ViewManager;
        /// <summary>
        /// Backing fields for controls that the matching properties below create on first access.
        /// Each of those properties wires its event handlers only at creation time, so the handlers
        /// are attached once.
        /// </summary>
        private Button _AddAndContinueButton;
        private ComboBox _AppliesToListBox;
        private Button _BothSides;
        private Button _CancelButton;
        private Button _CenterButton;
        private Button _LeftButton;
        private Label _LengthLabel;
        private TextBox _LengthTextBox;
        private TableLayoutPanel _LinearReferenceControls;
        private LineTravelerControl _LineTravelerControl;
        private CheckBox _LockLengthCheckBox;
        private Button _MeasurementTypeButton;
        private NearbyShapesDockContent _NearbyShapesControl;
        private Button _OkayButton;
        /// <summary>
        /// Reference data currently adopted from the selection control. It is assigned only through
        /// the ReferenceData property, which moves the PropertyChanged subscription to the new
        /// object.
        /// </summary>
        private LineReferenceData _ReferenceData;
        private Label _ReferenceDistanceLabel;
        private TextBox _ReferenceDistanceTextBox;
        private Button _RightButton;
        private SegmentSelectControl _SegmentSelect;
        private Button _SwitchReferenceIntersection;
        #endregion
        #region Constructors_restricted
        /// <param name="shape">shape clicked by user whose reference is currentRef</param>
        /// <param name="restrict">True when Measure and Direction need to be locked</param>
        /// <param name="isEditForm">True when edit form is used to edit the selected objects</param>
        public LineAddEditForm(ViewManager viewManager, RoadsoftLayerType layer, RoadsoftNetwork network,
            Extent extentToZoom, MapPointEditConfiguration config, LineSingleLinkReference currentRef,
            DRAROVEL_ShapeArc shape, bool restrict = false, bool isEditForm = false,
            SegmentSelectControl.SelectionModeEnum selectionMode = SegmentSelectControl.SelectionModeEnum.FixedSelection)
        {
            _ViewManager = viewManager;
            _Layer = layer;
            _Network = network;
            _Config = config;
            // Edit mode titles the form with the layer's Name, while add mode uses its
            // Description.
            Name = $"Edit {_Layer.Name}";
            Text = Name;
            Icon = Resources.map_edit;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            // Builds every control, passing the selection mode and edit flag on to the segment
            // selection control.
            InitializeComponent(extentToZoom, selectionMode, isEditForm);
            // A getter-only auto-property can be assigned only in a constructor. When it is true,
            // the property change handler clamps later milepoint edits to the limits set below.
            Restricted = restrict;

            // Casts the stored offset to SideOfStreetOffset and parses its name, ignoring case, as
            // a SelectionDisplay value; an offset named Left becomes SelectionDisplay.Left. A name
            // with no matching SelectionDisplay member makes Enum.Parse throw, and that exception
            // escapes the constructor.
            var side = (SegmentSelectControl.SelectionDisplay)Enum.Parse(typeof(SegmentSelectControl.SelectionDisplay), ((SideOfStreetOffset)currentRef.OffsetPosition).ToString(), true);
            // Parses the same name again as a LinearReferenceOffsetOption flag. OR-ing it into the
            // configuration below makes the edited side visible in OnShown.
            var opt = (LinearReferenceOffsetOption)Enum.Parse(typeof(LinearReferenceOffsetOption), Enum.GetName(typeof(SegmentSelectControl.SelectionDisplay), side), true);
            _Config.OffsetOptions |= opt;
            // The selection data receives the CreateCopy result rather than the shape argument
            // itself.
            var shp = shape.CreateCopy();

            // In restricted mode the original BMP and EMP become fixed limits. The property change
            // handler then keeps the bottom at or above _MinMP and the top at or below _MaxMP.
            if (Restricted)
            {
                _MaxMP = currentRef.EMP;
                _MinMP = currentRef.BMP;
            }

            // On Load, the selection control finishes loading and the editing controls are
            // disabled until reference data arrives. The control then builds reference information
            // for the edited link, and the copied shape is placed on the side that matches the
            // edited offset before that side becomes the display.
            void OnLoad(object sender, EventArgs args)
            {
                try
                {
                    _SegmentSelect.FormLoaded();
                    EnableControls(false);
                    _SegmentSelect.GenerateReferenceInformation(currentRef.LinkID);
                    // Only the Left, Right and Center flags are handled. Any other value throws,
                    // and the catch below reports it instead of crashing the form.
                    switch (opt)
                    {
                        case LinearReferenceOffsetOption.Left:
                            _SegmentSelect.SelectionData.LeftShape = shp;
                            break;
                        case LinearReferenceOffsetOption.Right:
                            _SegmentSelect.SelectionData.RightShape = shp;
                            break;
                        case LinearReferenceOffsetOption.Center:
                            _SegmentSelect.SelectionData.CenterShape = shp;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    // UpdateLineDisplay also sets _LineDisplaySet, so the first property change
                    // does not replace this side with BothSides.
                    UpdateLineDisplay(side);
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            }

            // Runs after Load. It shows only the side buttons that the configuration allows and
            // hides BothSides, so an edit stays on one side. It then re-enables the length and
            // distance inputs that OnLoad disabled, and restores the edited milepoints before the
            // selection control's FormShown runs.
            void OnShown(object sender, EventArgs args)
            {
                try
                {
                    LeftButton.Visible = (config.OffsetOptions & LinearReferenceOffsetOption.Left) != 0;
                    CenterButton.Visible = (config.OffsetOptions & LinearReferenceOffsetOption.Center) != 0;
                    RightButton.Visible = (config.OffsetOptions & LinearReferenceOffsetOption.Right) != 0;
                    BothSides.Visible = false;
                    // The side buttons and Save are not re-enabled here. They stay disabled until
                    // ReferenceDataChanged calls EnableControls(true).
                    SwitchReferenceIntersection.Enabled = true;
                    MeasurementTypeButton.Enabled = true;
                    LockLengthCheckBox.Enabled = true;
                    ReferenceDistanceTextBox.Enabled = true;
                    LengthTextBox.Enabled = true;
                    // These writes go to the selection control's own ReferenceData, which may not
                    // yet be the object this form has adopted.
                    _SegmentSelect.ReferenceData.CurrentBottomMP = currentRef.BMP;
                    _SegmentSelect.ReferenceData.CurrentTopMP = currentRef.EMP;
                    _SegmentSelect.FormShown();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            }

            // Handlers are attached last, after every field they read has been set. WinForms
            // raises Load before Shown when the dialog first appears.
            Load += OnLoad;
            Shown += OnShown;
        }

        /// <summary>
        /// Set only by the edit constructor. The add constructor leaves it false, so add mode never
        /// clamps.
        /// </summary>
        private bool Restricted { get; }
        #endregion
        #region Constructors
        /// <summary>
        /// Add mode: no existing reference or shape. The selection control uses
        /// InitializeComponent's defaults, FreeSelection and not an edit form.
        /// </summary>
        public LineAddEditForm(ViewManager viewManager, RoadsoftLayerType layer, RoadsoftNetwork network,
            Extent extentToZoom, MapPointEditConfiguration config,
            Action<IEnumerable<LineAddEditData>> addAndContinueAction = null)
        {
            _AddAndContinueAction = addAndContinueAction;
            _ViewManager = viewManager;
            _Layer = layer;
            _Network = network;
            _Config = config;

            Name = $"Add {layer.Description}";
            Text = Name;
            Icon = Resources.map_edit;
            FormBorderStyle = FormBorderStyle.FixedSingle;

            InitializeComponent(extentToZoom);

            // Only lets the selection control finish loading. Disabling controls waits until
            // Shown.
            void onLoad(object sender, EventArgs args)
            {
                try
                {
                    _SegmentSelect.FormLoaded();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            }

            // Disables all editing controls until a segment provides reference data, then shows
            // the side buttons allowed by the configuration. BothSides appears only when both Left
            // and Right are allowed.
            void onShown(object sender, EventArgs args)
            {
                try
                {
                    EnableControls(false);
                    LeftButton.Visible = (config.OffsetOptions & LinearReferenceOffsetOption.Left) != 0;
                    CenterButton.Visible = (config.OffsetOptions & LinearReferenceOffsetOption.Center) != 0;
                    RightButton.Visible = (config.OffsetOptions & LinearReferenceOffsetOption.Right) != 0;
                    BothSides.Visible = LeftButton.Visible && RightButton.Visible;
                    _SegmentSelect.FormShown();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            }

            Load += onLoad;
            Shown += onShown;
        }
        #endregion

        #region Instance Properties

        //Limit values, null = no limit
        private readonly double? _MaxMP;
        /// <summary>
        /// Both limits stay null unless the restricted edit constructor sets them.
        /// </summary>
        private readonly double? _MinMP;

        /// <summary>
        /// When there is no limit, this falls back to the current top itself, so Math.Min(MaxMP,
        /// CurrentTopMP) returns the top unchanged. MinMP does the same for the bottom.
        /// </summary>
        private double MaxMP => _MaxMP ?? ReferenceData.CurrentTopMP;
        private double MinMP => _MinMP ?? ReferenceData.CurrentBottomMP;

        /// <summary>
        /// Built on first access. A click builds references from the current selection, hands them
        /// to the callback and refreshes the viewer, while the dialog stays open for another line.
        /// </summary>
        private Button AddAndContinueButton
        {
            get
            {
                if (_AddAndContinueButton == null)
                {
                    _AddAndContinueButton = new Button
                    {
                        Text = @"Add & Continue",
                        MinimumSize = FormExtensions.SaveCancelSize,
                        Padding = new Padding(0),
                        Image = Shared.Properties.Resources.add,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowOnly,
                    };

                    void AddAndContinueClick(object sender, EventArgs args)
                    {
                        try
                        {
                            var datas = BuildLinearReferences(
                                ReferenceData, _Layer, _Network, _SegmentSelect.LineDisplay, _SegmentSelect.SelectionData);
                            // This button's visibility below is tied to a non-null callback.
                            _AddAndContinueAction.Invoke(datas);
                            _SegmentSelect.UpdateViewer();
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }

                    _AddAndContinueButton.Click += AddAndContinueClick;

                    _AddAndContinueButton.Visible = (_AddAndContinueAction != null);
                }
                return _AddAndContinueButton;
            }
        }
        /// <summary>
        /// A drop-down with two fixed text choices, created on first access.
        /// </summary>
        private ComboBox AppliesToListBox
        {
            get
            {
                return _AppliesToListBox ?? (_AppliesToListBox = new ComboBox
                {
                    Items =
                    {
                        @"Add to selected framework segment",
                        @"Add to selected PRNo"
                    },
                    DropDownStyle = ComboBoxStyle.DropDown
                });
            }
        }
        /// <summary>
        /// Selecting BothSides makes BuildLinearReferences produce two references, left then right,
        /// from the same milepoints.
        /// </summary>
        private Button BothSides
        {
            get
            {
                if (_BothSides == null)
                {
                    _BothSides = new Button
                    {
                        Text = @"Both Sides",
                        MinimumSize = FormExtensions.ButtonSize,
                        Padding = new Padding(0),
                        Image = Resources.disk_multiple,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowOnly
                    };

                    void BothSidesClick(object sender, EventArgs args)
                    {
                        try
                        {
                            UpdateLineDisplay(SegmentSelectControl.SelectionDisplay.BothSides);
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }

                    _BothSides.Click += BothSidesClick;
                }
                return _BothSides;
            }
        }
        /// <summary>
        /// Its click sets DialogResult to Cancel, which makes AddLine and EditLine return null.
        /// </summary>
        private Button CancelButton
        {
            get
            {
                if (_CancelButton == null)
                {
                    _CancelButton = new Button
                    {
                        Text = @"&Cancel",
                        MinimumSize = FormExtensions.SaveCancelSize,
                        UseVisualStyleBackColor = true,
                        FlatAppearance =
                        {
                            BorderSize = 3
                        },
                        Image = Shared.Properties.Resources.cancel,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowOnly
                    };

                    void CancelClick(object sender, EventArgs args)
                    {
                        try
                        {
                            DialogResult = DialogResult.Cancel;
                            Close();
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }

                    _CancelButton.Click += CancelClick;
                }
                return _CancelButton;
            }
        }
        

        /// <summary>
        /// Its click switches the display to Center, which BuildLinearReferences turns into one
        /// reference using the center shape.
        /// </summary>
        private Button CenterButton
        {
            get
            {
                if (_CenterButton == null)
                {
                    _CenterButton = new Button
                    {
                        Text = @"Center",
                        MinimumSize = FormExtensions.ButtonSize,
                        Padding = new Padding(0),
                        Image = Resources.arrow_up,
                        TextImageRelation = TextImageRelation.ImageAboveText,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowOnly
                    };

                    void CenterButtonClick(object sender, EventArgs args)
                    {
                        try
                        {
                            UpdateLineDisplay(SegmentSelectControl.SelectionDisplay.Center);
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }

                    _CenterButton.Click += CenterButtonClick;
                }
                return _CenterButton;
            }
        }
        /// <summary>
        /// Its click switches the display to Left, and BuildLinearReferences then uses the left
        /// shape with a Left offset.
        /// </summary>
        private Button LeftButton
        {
            get
            {
                if (_LeftButton == null)
                {
                    _LeftButton = new Button
                    {
                        Text = @"Left",
                        MinimumSize = FormExtensions.ButtonSize,
                        Padding = new Padding(0),
                        Image = Resources.Arrow1_Left,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowOnly
                    };

                    void LeftButtonClick(object sender, EventArgs args)
                    {
                        try
                        {
                            UpdateLineDisplay(SegmentSelectControl.SelectionDisplay.Left);
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }

                    _LeftButton.Click += LeftButtonClick;
                }
                return _LeftButton;
            }
        }
        private Label LengthLabel
        {
            get
            {
                return _LengthLabel ?? (_LengthLabel = new Label
                {
                    Text = @"Length:",
                    Anchor = AnchorStyles.Right,
                    TextAlign = ContentAlignment.MiddleRight,
                    AutoSize = true
                });
            }
        }
        /// <summary>
        /// Starts as "0.00". KeyPress limits what can be typed, and Validating applies the value to
        /// the milepoints when focus leaves the box.
        /// </summary>
        private TextBox LengthTextBox
        {
            get
            {
                if (_LengthTextBox == null)
                {
                    _LengthTextBox = new TextBox
                    {
                        Text = @"0.00",
                        Width = 70,
                        Anchor = AnchorStyles.Left
                    };

                    _LengthTextBox.KeyPress += _LengthTextBox_KeyPress;
                    _LengthTextBox.Validating += _LengthTextBox_Validating;
                }
                return _LengthTextBox;
            }
        }
        /// <summary>
        /// A two-row grid. Row 0 holds the length label, length box, units button and lock
        /// checkbox; row 1 holds the reference distance label and box. The last column takes the
        /// remaining width.
        /// </summary>
        private TableLayoutPanel LinearReferenceControls
        {
            get
            {
                if (_LinearReferenceControls == null)
                {
                    _LinearReferenceControls = new TableLayoutPanel
                    {
                        ColumnStyles =
                        {
                            new ColumnStyle(SizeType.AutoSize),
                            new ColumnStyle(SizeType.AutoSize),
                            new ColumnStyle(SizeType.AutoSize),
                            new ColumnStyle(SizeType.Percent, 100)
                        },
                        RowStyles =
                        {
                            new RowStyle(SizeType.AutoSize),
                            new RowStyle(SizeType.AutoSize)
                        },
                        Controls =
                        {
                            {LengthLabel, 0, 0},
                            {ReferenceDistanceLabel, 0, 1},
                            {LengthTextBox, 1, 0},
                            {ReferenceDistanceTextBox, 1, 1},
                            {MeasurementTypeButton, 2, 0},
                            {LockLengthCheckBox, 3, 0}
                        },
                        Dock = DockStyle.Fill,
                        AutoSizeMode = AutoSizeMode.GrowAndShrink,
                        AutoSize = true
                    };
                }
                return _LinearReferenceControls;
            }
        }
        /// <summary>
        /// Its click copies the Checked state into ReferenceData.DraggingLine. The reference
        /// distance validator also reads Checked to decide whether both ends move together.
        /// </summary>
        private CheckBox LockLengthCheckBox
        {
            get
            {
                if (_LockLengthCheckBox == null)
                {
                    _LockLengthCheckBox = new CheckBox
                    {
                        Text = @"Lock Length",
                        AutoSize = true,
                        Anchor = AnchorStyles.Left
                    };

                    void LockLengthCheckBoxClick(object sender, EventArgs args)
                    {
                        try
                        {
                            ReferenceData.DraggingLine = _LockLengthCheckBox.Checked;
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }

                    _LockLengthCheckBox.Click += LockLengthCheckBoxClick;
                }
                return _LockLengthCheckBox;
            }
        }
        /// <summary>
        /// Starts with the view manager's unit text. A click flips the units between miles and feet
        /// and converts the values shown in both boxes.
        /// </summary>
        private Button MeasurementTypeButton
        {
            get
            {
                if (_MeasurementTypeButton == null)
                {
                    _MeasurementTypeButton = new Button
                    {
                        Text = _ViewManager.ReferenceDistanceUnits,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowOnly,
                        Anchor = AnchorStyles.Left,
                        Padding = new Padding(1)
                    };

                    void MeasurementTypeButtonClick(object sender, EventArgs args)
                    {
                        try
                        {
                            // Both boxes are parsed before the units change. Non-numeric text
                            // throws a FormatException, which is caught and reported while the
                            // units stay as they were.
                            var currentLength = decimal.Parse(_LengthTextBox.Text);
                            var currentRefDist = decimal.Parse(ReferenceDistanceTextBox.Text);
                            switch (ReferenceData.Units)
                            {
                                case Units.Miles:
                                    ReferenceData.Units = Units.Feet;
                                    break;
                                case Units.Feet:
                                    ReferenceData.Units = Units.Miles;
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                            if (ReferenceData.Units == Units.Miles)
                            {
                                MeasurementTypeButton.Text = @"Miles";
                                // Miles are shown with three decimals; a feet value is shown with
                                // decimal's default formatting.
                                LengthTextBox.Text = Shared.Length.SharedUtilsPCL.Convert.Feet.ToMiles(currentLength).ToString("0.000");
                                ReferenceDistanceTextBox.Text = Shared.Length.SharedUtilsPCL.Convert.Feet.ToMiles(currentRefDist).ToString("0.000");
                                // Storing the choice on the view manager means the ReferenceData
                                // setter starts later forms in these units.
                                _ViewManager.ReferenceDistanceUnits = @"Miles";
                            }
                            else
                            {
                                MeasurementTypeButton.Text = @"Feet";
                                LengthTextBox.Text = Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(currentLength).ToString();
                                ReferenceDistanceTextBox.Text = Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(currentRefDist).ToString();
                                _ViewManager.ReferenceDistanceUnits = @"Feet";
                            }
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }

                    _MeasurementTypeButton.Click += MeasurementTypeButtonClick;
                }
                return _MeasurementTypeButton;
            }
        }

        /// <summary>
        /// Save only sets DialogResult OK and closes the form. The static callers read the form's
        /// ReferenceData and selection after ShowDialog returns and before the using block disposes
        /// the form.
        /// </summary>
        private Button OkayButton
        {
            get
            {
                if (_OkayButton == null)
                {
                    _OkayButton = new Button
                    {
                        Text = @"Save",
                        MinimumSize = FormExtensions.SaveCancelSize,
                        Padding = new Padding(0),
                        Image = Shared.Properties.Resources.accept,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowOnly,
                    };

                    void OkayClick(object sender, EventArgs args)
                    {
                        try
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }

                    _OkayButton.Click += OkayClick;
                }
                return _OkayButton;
            }
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old object to the new one, so only the
        /// current reference data drives the text boxes.
        /// </summary>
        private LineReferenceData ReferenceData
        {
            get { return _ReferenceData; }
            set
            {
                // On the first assignment there is no old object, so _Units is read from the view
                // manager. Exactly "Feet" gives Feet and any other text gives Miles. Later
                // assignments keep _Units, which the change handler keeps current, so a new
                // segment keeps the user's units.
                if (_ReferenceData != null)
                {
                    _ReferenceData.PropertyChanged -= _ReferenceData_PropertyChanged;
                }

                else
                {
                    _Units = _ViewManager.ReferenceDistanceUnits == "Feet" ? Units.Feet : Units.Miles;
                }

                _ReferenceData = value;
                if (_ReferenceData != null)
                {
                    // Units are set before subscribing, so this write does not reach the change
                    // handler.
                    _ReferenceData.Units = _Units;

                    _ReferenceData.PropertyChanged += _ReferenceData_PropertyChanged;
                }
            }
        }
        private Label ReferenceDistanceLabel
        {
            get
            {
                return _ReferenceDistanceLabel ?? (_ReferenceDistanceLabel = new Label
                {
                    Text = @"Reference Dist:",
                    Anchor = AnchorStyles.Right,
                    TextAlign = ContentAlignment.MiddleRight,
                    AutoSize = true
                });
            }
        }
        /// <summary>
        /// Starts empty. The text is filled by the property change handler whenever the milepoints
        /// or the current point change.
        /// </summary>
        private TextBox ReferenceDistanceTextBox
        {
            get
            {
                if (_ReferenceDistanceTextBox == null)
                {
                    _ReferenceDistanceTextBox = new TextBox
                    {
                        Width = 70
                    };
                    _ReferenceDistanceTextBox.KeyPress += _RefDistTextBox_KeyPress;
                    _ReferenceDistanceTextBox.Validating += _RefDistTextBox_Validating;
                }
                return _ReferenceDistanceTextBox;
            }
        }
        private Button RightButton
        {
            get
            {
                if (_RightButton == null)
                {
                    _RightButton = new Button
                    {
                        Text = @"Right",
                        MinimumSize = FormExtensions.ButtonSize,
                        Padding = new Padding(0),
                        Image = Resources.Arrow1_Right,
                        TextImageRelation = TextImageRelation.TextBeforeImage,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowOnly
                    };

                    void RightButtonClick(object sender, EventArgs args)
                    {
                        try
                        {
                            UpdateLineDisplay(SegmentSelectControl.SelectionDisplay.Right);
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }

                    _RightButton.Click += RightButtonClick;
                }
                return _RightButton;
            }
        }
        /// <summary>
        /// Its click switches the reference point in both the selection control and the traveler,
        /// so the two stay consistent. ReferenceDataChanged disables it when the selection lacks
        /// both reference points.
        /// </summary>
        private Button SwitchReferenceIntersection
        {
            get
            {
                if (_SwitchReferenceIntersection == null)
                {
                    _SwitchReferenceIntersection = new Button
                    {
                        Text = @"Switch Reference Point",
                        MinimumSize = FormExtensions.ButtonSize,
                        Padding = new Padding(0),
                        Image = Shared.Properties.Resources.arrow_refresh,
                        TextImageRelation = TextImageRelation.ImageAboveText,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowOnly,
                    };

                    void SwitchReferenceIntersectionClick(object sender, EventArgs args)
                    {
                        try
                        {
                            _SegmentSelect.SwitchReferenceIntersection();
                            _LineTravelerControl.SwitchReferenceIntersection();
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }

                    _SwitchReferenceIntersection.Click += SwitchReferenceIntersectionClick;
                }
                return _SwitchReferenceIntersection;
            }
        }

        #endregion
        #region Enum Types

        /// <summary>
        /// Units used for the text boxes. Their values are kept in ReferenceData.Units and toggled
        /// by the units button.
        /// </summary>
        public enum Units
        {
            Miles,
            Feet
        }

        #endregion
        #region Static Methods

        /// <summary>
        /// Returns null if the intersection layer cannot be loaded or the dialog is not saved.
        /// Otherwise it writes the edited values into currentRef and returns it paired with the new
        /// shape.
        /// </summary>
        public static LineAddEditData EditLine(ViewManager viewManager, RoadsoftLayerType layerType, RoadsoftNetwork network, DRAROVEL_ShapeArc currentShape,
            LineSingleLinkReference currentRef, MapPointEditConfiguration config)
        {
            VELVATEC.Tatuk.Extent extentToZoom;
            if (CoreUtils.LoadIntersectionLayer(viewManager))
                extentToZoom = (Extent)currentShape.Extent;
            else
                return null;
            LineAddEditData data;
            // Edit mode with FreeSelection. restrict is passed as false, so no milepoint clamping
            // applies here.
            using (var form = new LineAddEditForm(viewManager, layerType, network, extentToZoom, config, currentRef, currentShape, false, true, SegmentSelectControl.SelectionModeEnum.FreeSelection))
            {
                if (form.ShowDialog(viewManager.HostingForm) != DialogResult.OK)
                {
                    return null;
                }
                // With BothSides the list holds left then right, so First keeps the left
                // reference. Any other display gives a single entry.
                data = BuildLinearReferences(
                    form.ReferenceData, layerType, network, form._SegmentSelect.LineDisplay, form._SegmentSelect.SelectionData).First();
                // Values are copied field by field onto the caller's currentRef, so that same
                // object is updated. LayerTypeID and Network are not copied and keep their old
                // values.
                currentRef.LinkID = data.LinearReference.LinkID;
                currentRef.BMP = data.LinearReference.BMP;
                currentRef.RefPointID = data.LinearReference.RefPointID;
                currentRef.OffsetPosition = data.LinearReference.OffsetPosition;
                currentRef.CorridorID = data.LinearReference.CorridorID;
                currentRef.CalculatedLength = data.LinearReference.CalculatedLength;
                currentRef.EMP = data.LinearReference.EMP;
                data = new LineAddEditData(currentRef, data.Shape);
            }
            return data;
        }

        /// <summary>
        /// Returns null on layer load failure or cancel. Otherwise it returns the references for
        /// the selection at Save time; results handed out earlier through Add &amp; Continue are
        /// not included.
        /// </summary>
        public static IEnumerable<LineAddEditData> AddLine(ViewManager viewManager, RoadsoftLayerType layerType, RoadsoftNetwork network, Extent extentToZoom,
            MapPointEditConfiguration config, Action<IEnumerable<LineAddEditData>> addAndContinueAction)
        {
            IEnumerable<LineAddEditData> linearReferences = null;
            if (!CoreUtils.LoadIntersectionLayer(viewManager)) return null;
            using (var form = new LineAddEditForm(
                viewManager, layerType, network, extentToZoom, config, addAndContinueAction))
            {
                if (form.ShowDialog(viewManager.HostingForm) != DialogResult.OK)
                {
                    return null;
                }

                linearReferences = BuildLinearReferences(
                    form.ReferenceData, layerType, network, form._SegmentSelect.LineDisplay, form._SegmentSelect.SelectionData);
            }

            return linearReferences;
        }

        /// <summary>
        /// Turns one reference state into LineAddEditData entries. All entries share the link,
        /// milepoints, reference point, corridor and length, and differ only in offset and shape.
        /// </summary>
        private static IEnumerable<LineAddEditData> BuildLinearReferences
            (LineReferenceData referenceData, RoadsoftLayerType layerType, RoadsoftNetwork network,
            SegmentSelectControl.SelectionDisplay lineDisplay, SegmentSelectControl.CurrentSelectionData selectionShapes)
        {
            var result = new List<LineAddEditData>();

            string begPointID = referenceData.BegPointID;
            var bmp = referenceData.CurrentBottomMP;
            var emp = referenceData.CurrentTopMP;

            // BothSides yields two entries, left first and then right, each with a copy of that
            // side's shape.
            if (lineDisplay == SegmentSelectControl.SelectionDisplay.BothSides)
            {
                var refL = new LineSingleLinkReference
                {
                    LayerTypeID = layerType.LayerID,
                    LinkID = referenceData.FWSegID,
                    BMP = bmp,
                    RefPointID = begPointID,
                    Network = network,
                    OffsetPosition = (short)SideOfStreetOffset.Left,
                    CorridorID = referenceData.PRNo,
                    CalculatedLength = referenceData.CurrentLength,
                    EMP = emp,
                };
                result.Add(new LineAddEditData(refL, selectionShapes.LeftShape.CreateCopy()));
                var refR = new LineSingleLinkReference
                {
                    LayerTypeID = layerType.LayerID,
                    LinkID = referenceData.FWSegID,
                    BMP = bmp,
                    RefPointID = begPointID,
                    Network = network,
                    OffsetPosition = (short)SideOfStreetOffset.Right,
                    CorridorID = referenceData.PRNo,
                    CalculatedLength = referenceData.CurrentLength,
                    EMP = emp,
                };
                result.Add(new LineAddEditData(refR, selectionShapes.RightShape.CreateCopy()));
            }
            else
            {
                SideOfStreetOffset offset;
                DRAROVEL_Shape shape;
                // Maps the display to its offset and shape. A display value other than Center,
                // Left or Right throws.
                switch (lineDisplay)
                {
                    case SegmentSelectControl.SelectionDisplay.Center:
                        offset = SideOfStreetOffset.Center;
                        shape = selectionShapes.CenterShape.CreateCopy();
                        break;
                    case SegmentSelectControl.SelectionDisplay.Left:
                        offset = SideOfStreetOffset.Left;
                        shape = selectionShapes.LeftShape.CreateCopy();
                        break;
                    case SegmentSelectControl.SelectionDisplay.Right:
                        offset = SideOfStreetOffset.Right;
                        shape = selectionShapes.RightShape.CreateCopy();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                var refO = new LineSingleLinkReference
                {
                    LayerTypeID = layerType.LayerID,
                    LinkID = referenceData.FWSegID,
                    BMP = bmp,
                    RefPointID = begPointID,
                    Network = network,
                    OffsetPosition = (short)offset,
                    CorridorID = referenceData.PRNo,
                    CalculatedLength = referenceData.CurrentLength,
                    EMP = emp,
                };
                result.Add(new LineAddEditData(refO, shape));
            }

            return result;
        }
        #endregion
        #region Helper Methods

        /// <summary>
        /// Sizes the form to 60% of its screen's working-area height and 70% of its width; for
        /// example, 1040 by 1920 gives 624 by 1344. It creates the selection control, the traveler
        /// and the nearby-shapes pane. A ReferenceDataChanged handler enables the controls, adopts
        /// the new reference data, disables Switch without both reference points, and hands data to
        /// the traveler and nearby pane. The grid puts selection and side buttons in a 45% column,
        /// traveler, inputs and buttons on the right, inside a docked document beside the
        /// auto-hidden pane.
        /// </summary>
        private void InitializeComponent(Extent extentToZoom, SegmentSelectControl.SelectionModeEnum selectMode = SegmentSelectControl.SelectionModeEnum.FreeSelection,
            bool isEditForm = false)
        {
            SuspendLayout();
            StartPosition = FormStartPosition.CenterParent;
            int height = Screen.GetWorkingArea(this).Height;
            int width = Screen.GetWorkingArea(this).Width;
            Height = Convert.ToInt32(height * 0.6);
            Width = Convert.ToInt32(width * 0.7);

            _SegmentSelect = new SegmentSelectControl(
                _ViewManager, _Layer, extentToZoom, _Config, selectMode, isEditForm)
            {
                Dock = DockStyle.Fill
            };

            _LineTravelerControl = new LineTravelerControl
            {
                Dock = DockStyle.Fill,
                Width = 300,
            };
            _NearbyShapesControl = new NearbyShapesDockContent
            {
                TopLevel = false,
                Width = 300,
            };
            _SegmentSelect.ReferenceDataChanged += (sender, args) =>
            {
                EnableControls(true);
                ReferenceData = _SegmentSelect.ReferenceData;
                if (!_SegmentSelect.SelectionData.HasBothReferencePoints)
                {
                    SwitchReferenceIntersection.Enabled = false;
                }
                _LineTravelerControl.ReferenceData = _SegmentSelect.ReferenceData;
                _NearbyShapesControl.SelectionData = _SegmentSelect.SpatialSelectionData;
            };
            var addEditForm = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                Controls =
                {
                    CancelButton,
                    OkayButton,
                    AddAndContinueButton,
                },
                FlowDirection = FlowDirection.RightToLeft,
                Anchor = AnchorStyles.Right,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                AutoSize = true,
            };
            addEditForm.SuspendLayout();
            var lineDisplayOptions = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.LeftToRight,
                Controls =
                {
                    LeftButton,
                    CenterButton,
                    RightButton,
                    BothSides,
                    SwitchReferenceIntersection
                },
                Padding = new Padding(0),
                Margin = new Padding(0),
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                AutoSize = true,
            };
            lineDisplayOptions.SuspendLayout();

            var l = new TableLayoutPanel
            {
                ColumnStyles =
                {
                    new ColumnStyle(SizeType.Percent, 45f),
                    new ColumnStyle(SizeType.AutoSize),
                },
                RowStyles =
                {
                    new RowStyle(SizeType.Percent, 100),
                    new RowStyle(SizeType.AutoSize),
                    new RowStyle(SizeType.AutoSize),
                },
                Dock = DockStyle.Fill,
            };
            l.SuspendLayout();
            l.Controls.Add(addEditForm, 1, 2);
            l.Controls.Add(_SegmentSelect, 0, 0);
            l.Controls.Add(lineDisplayOptions, 0, 1);
            l.Controls.Add(_LineTravelerControl, 1, 0);
            l.Controls.Add(LinearReferenceControls, 1, 1);

            var dp = new DockPanel
            {
                DocumentStyle = DocumentStyle.DockingSdi,
                Dock = DockStyle.Fill,
            };
            Controls.Add(dp);

            ThemeUtils.SetDockPanelGlobalTheme(this);
            var dc = new DockContent { Controls = { l } };
            dc.Show(dp, DockState.Document);
            _NearbyShapesControl.Show(dp, DockState.DockRightAutoHide);

            addEditForm.ResumeLayout(false);
            addEditForm.PerformLayout();
            lineDisplayOptions.ResumeLayout(false);
            lineDisplayOptions.PerformLayout();
            l.ResumeLayout(false);
            l.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Turns every editing control on or off together. It is called with false until the first
        /// reference data arrives and with true on each ReferenceDataChanged.
        /// </summary>
        private void EnableControls(bool enabled)
        {
            LeftButton.Enabled = enabled;
            RightButton.Enabled = enabled;
            CenterButton.Enabled = enabled;
            BothSides.Enabled = enabled;
            SwitchReferenceIntersection.Enabled = enabled;
            AddAndContinueButton.Enabled = enabled;
            OkayButton.Enabled = enabled;
            MeasurementTypeButton.Enabled = enabled;
            LockLengthCheckBox.Enabled = enabled;
            ReferenceDistanceTextBox.Enabled = enabled;
            LengthTextBox.Enabled = enabled;
        }

        /// <summary>
        /// Stays false until a side is chosen by a button or by the edit-mode Load handler. While
        /// it is false, every reference data change resets the display to BothSides and then checks
        /// it against the configuration.
        /// </summary>
        private bool _LineDisplaySet;
        /// <summary>
        /// Last known units. The ReferenceData setter pushes them into each newly adopted object.
        /// </summary>
        private Units _Units;

        /// <summary>
        /// Setting _LineDisplaySet here stops the property change handler from overriding the
        /// user's side choice.
        /// </summary>
        private void UpdateLineDisplay(SegmentSelectControl.SelectionDisplay lineSelection)
        {
            _SegmentSelect.LineDisplay = lineSelection;
            _LineDisplaySet = true;
        }

        /// <summary>
        /// If the current display is not allowed by the configuration, this picks the first allowed
        /// alternative in a fixed order. With only Center allowed and BothSides displayed, the test
        /// fails; Left and Right are rejected, and Center is chosen. When nothing is allowed,
        /// FirstOrDefault yields the enum's default value.
        /// </summary>
        private void ValidateLineData()
        {
            // Reports whether a display value is allowed by the configured offset flags. Unknown
            // values are never allowed.
            Func<SegmentSelectControl.SelectionDisplay, bool> test = val =>
            {
                switch (val)
                {
                    case SegmentSelectControl.SelectionDisplay.Center:
                        return _Config.OffsetOptions.HasFlag(LinearReferenceOffsetOption.Center);
                    case SegmentSelectControl.SelectionDisplay.BothSides:
                        return _Config.OffsetOptions.HasFlag(LinearReferenceOffsetOption.Left)
                        || _Config.OffsetOptions.HasFlag(LinearReferenceOffsetOption.Right);
                    case SegmentSelectControl.SelectionDisplay.Left:
                        return _Config.OffsetOptions.HasFlag(LinearReferenceOffsetOption.Left);
                    case SegmentSelectControl.SelectionDisplay.Right:
                        return _Config.OffsetOptions.HasFlag(LinearReferenceOffsetOption.Right);
                    default:
                        return false;
                }
            };
            // Fallback order for each display. Unknown values get an empty list.
            Func<SegmentSelectControl.SelectionDisplay, IEnumerable<SegmentSelectControl.SelectionDisplay>> alternatives = val =>
            {
                switch (val)
                {
                    case SegmentSelectControl.SelectionDisplay.Center:
                        return new[] {
                                SegmentSelectControl.SelectionDisplay.BothSides,
                                SegmentSelectControl.SelectionDisplay.Left,
                                SegmentSelectControl.SelectionDisplay.Right };
                    case SegmentSelectControl.SelectionDisplay.BothSides:
                        return new[] {
                                SegmentSelectControl.SelectionDisplay.Left,
                                SegmentSelectControl.SelectionDisplay.Right,
                                SegmentSelectControl.SelectionDisplay.Center };
                    case SegmentSelectControl.SelectionDisplay.Left:
                        return new[] {
                                SegmentSelectControl.SelectionDisplay.BothSides,
                                SegmentSelectControl.SelectionDisplay.Center,
                                SegmentSelectControl.SelectionDisplay.Right };
                    case SegmentSelectControl.SelectionDisplay.Right:
                        return new[] {
                                SegmentSelectControl.SelectionDisplay.BothSides,
                                SegmentSelectControl.SelectionDisplay.Center,
                                SegmentSelectControl.SelectionDisplay.Left };
                    default:
                        return new SegmentSelectControl.SelectionDisplay[0];
                }
            };
            if (!test(_SegmentSelect.LineDisplay))
            {
                var alternative = alternatives(_SegmentSelect.LineDisplay).FirstOrDefault(alt => test(alt));
                _SegmentSelect.LineDisplay = alternative;
            }
        }

        /// <summary>
        /// Lets only backspace, digits and a dot through, and in feet mode no dot. With a selection
        /// the key passes, since it replaces text. Otherwise a digit is blocked at four characters
        /// without a dot or seven with one. For example, "1234" blocks a fifth digit but accepts
        /// ".", then takes digits up to "1234.56". A second dot is always blocked.
        /// </summary>
        private void _LengthTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar != (char)Keys.Back && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                {
                    e.Handled = true;
                    return;
                }
                if (ReferenceData.Units == Units.Feet && e.KeyChar == '.')
                {
                    e.Handled = true;
                    return;
                }
                var textBox = sender as TextBox;
                if (textBox == null) return;
                // When text is selected, the length limits below are skipped because the key
                // replaces the selection.
                if (textBox.SelectionLength > 0) return;
                string curlText = textBox.Text;
                var indexOfDot = curlText.IndexOf('.');
                if (char.IsDigit(e.KeyChar))
                {
                    if (indexOfDot > -1)
                    {
                        e.Handled = curlText.Length >= 7;
                    }
                    else
                    {
                        e.Handled = curlText.Length >= 4;
                    }
                }
                if (e.KeyChar == '.' && indexOfDot > -1)
                {
                    e.Handled = true;
                }
            }
            catch (Exception p)
            {
                CommonUtils.DisplayException(p, this);
			}
        }

        /// <summary>
        /// Applies a typed length by moving one end of the line: the top when the current point is
        /// the end point, otherwise the bottom. On any rejection it shows a message, cancels the
        /// focus change and restores the stored length text.
        /// </summary>
        private void _LengthTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Unchanged text returns at once, so leaving the box without editing never
                // rewrites the milepoints.
                if (_LengthTextBox.Text.ToSafeString() == ReferenceData.CurrentLengthString)
                {
                    return;
                }

                string strIn = _LengthTextBox.Text.Trim().ToSafeString();
                double length;
                if (!double.TryParse(strIn, out length))
                {
                    MessageBox.Show(this, @"Please enter a valid number.", @"Invalid Length Entered",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    _LengthTextBox.Text = ReferenceData.CurrentLengthString;
                    return;
                }

                // All later comparisons use miles, so a length typed in feet is converted first.
                if (ReferenceData.Units == Units.Feet) length = (double)Shared.Length.SharedUtilsPCL.Convert.Feet.ToMiles((decimal)length);

                if (length < MIN_LENGTH)
                {
                    MessageBox.Show(this, $@"{_Layer.Name} length has to be at least 5 feet long (.001 miles).", @"Invalid Length Entered",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    _LengthTextBox.Text = ReferenceData.CurrentLengthString;
                    return;
                }
                double refDist;
                double.TryParse(_ReferenceDistanceTextBox.Text.Trim().ToSafeString(), out refDist);

                // With bottom 1.000, top 1.500 and length 0.500, typing 0.300 here gives newTop =
                // 1.500 − 0.200 = 1.300 while the bottom stays put.
                if (ReferenceData.CurrentPointID == ReferenceData.EndPointID)
                {
                    var newTop = ReferenceData.CurrentTopMP - (ReferenceData.CurrentLength - length);
                    // The new top must stay at least MIN_LENGTH above the bottom and must not pass
                    // the segment's top.
                    if (newTop < ReferenceData.CurrentBottomMP + MIN_LENGTH ||
                        newTop > ReferenceData.SegmentTopMP)
                    {
                        MessageBox.Show(this, $@"Entered length would make {_Layer.Name} invalid.", @"Invalid Length Entered",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                        _LengthTextBox.Text = ReferenceData.CurrentLengthString;
                        return;
                    }
                    // Setting the top raises PropertyChanged, so the handler clamps it in
                    // restricted mode and refreshes the reference distance text.
                    ReferenceData.CurrentTopMP = newTop;
                }
                else
                {
                    // The top stays fixed and the bottom shifts by the length difference. With the
                    // values above, the bottom moves from 1.000 to 1.200.
                    var newBottom = ReferenceData.CurrentBottomMP + (ReferenceData.CurrentLength - length);
                    if (newBottom > ReferenceData.CurrentTopMP + MIN_LENGTH ||
                        newBottom < ReferenceData.SegmentBottomMP)
                    {
                        MessageBox.Show(this, $@"Entered length would make {_Layer.Name} invalid.", @"Invalid Length Entered",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                        _LengthTextBox.Text = ReferenceData.CurrentLengthString;
                        return;
                    }
                    ReferenceData.CurrentBottomMP = newBottom;
                }
            }
            catch (Exception p)
            {
                CommonUtils.DisplayException(p, this);
			}
        }

        /// <summary>
        /// Uses the same key filtering and length limits as the length box.
        /// </summary>
        private void _RefDistTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar != (char) Keys.Back && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                {
                    e.Handled = true;
                    return;
                }
                if (ReferenceData.Units == Units.Feet && e.KeyChar == '.')
                {
                    e.Handled = true;
                    return;
                }
                var textBox = sender as TextBox;
                if (textBox == null) return;
                if (textBox.SelectionLength > 0) return;
                string crlText = textBox.Text;
                var indexOfDot = crlText.IndexOf('.');
                if (char.IsDigit(e.KeyChar))
                {
                    if (indexOfDot > -1)
                    {
                        e.Handled = crlText.Length >= 7;
                    }
                    else
                    {
                        e.Handled = crlText.Length >= 4;
                    }
                }
                if (e.KeyChar == '.' && indexOfDot > -1)
                {
                    e.Handled = true;
                }
            }
            catch (Exception p)
            {
                CommonUtils.DisplayException(p, this);
			}
        }

        /// <summary>
        /// Applies a typed reference distance by shifting milepoints by the difference deltaRef =
        /// old − new. In the forward case the top moves by +deltaRef, and so does the bottom when
        /// length is locked. Otherwise the bottom moves by −deltaRef, and so does the top when
        /// locked. Each rejection shows a message, cancels and restores the stored text.
        /// </summary>
        private void _RefDistTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Unchanged text returns at once, so the milepoints are not touched.
                if (_ReferenceDistanceTextBox.Text.ToSafeString() == ReferenceData.ReferenceDistanceString)
                {
                    return;
                }
                double refDist;
                if (!double.TryParse(_ReferenceDistanceTextBox.Text.Trim().ToSafeString(), out refDist))
                {
                    MessageBox.Show(this, @"Please enter a valid number.", @"Invalid Reference Distance Entered",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    _ReferenceDistanceTextBox.Text = ReferenceData.ReferenceDistanceString;
                    return;
                }

                // Bounds below are in miles, so a value typed in feet is converted first.
                if (ReferenceData.Units == Units.Feet) refDist = (double)Shared.Length.SharedUtilsPCL.Convert.Feet.ToMiles((decimal)refDist);

                if (refDist < 0)
                {
                    MessageBox.Show(this, @"Reference distance must be > 0.", @"Invalid Reference Distance Entered",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    _ReferenceDistanceTextBox.Text = ReferenceData.ReferenceDistanceString;
                    return;
                }

                // Forward means the current reference point is the end point; the length validator
                // uses the same test.
                var isFwdDirection = ReferenceData.CurrentPointID == ReferenceData.EndPointID;

                var errNotValid = false;
                // First check: the distance alone must fit within the segment's milepoint range,
                // measured from the bottom in reverse and from the top in forward.
                if (!isFwdDirection)
                {
                    errNotValid = ReferenceData.SegmentBottomMP + refDist >= ReferenceData.SegmentTopMP;
                }
                else
                {
                    errNotValid = ReferenceData.SegmentTopMP - refDist <= ReferenceData.SegmentBottomMP;
                }

                if (errNotValid)
                {
                    MessageBox.Show(this, $@"Entered reference distance would make {_Layer.Name} invalid.", @"Invalid Reference Distance Entered",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    _ReferenceDistanceTextBox.Text = ReferenceData.ReferenceDistanceString;
                    return;
                }

                // Going from 0.200 to 0.100 gives deltaRef = 0.100. Forward and unlocked, a top of
                // 1.500 becomes 1.600; locked, the range 1.000–1.500 becomes 1.100–1.600.
                var deltaRef = ReferenceData.ReferenceDistance - refDist;
                if (isFwdDirection)
                {
                    // With length locked, the segment must have room for the distance plus
                    // LockedLength below its top.
                    if (_LockLengthCheckBox.Checked)
                    {
                        errNotValid = ReferenceData.SegmentBottomMP > ReferenceData.SegmentTopMP - refDist - ReferenceData.LockedLength;
                    }
                    else
                    {
                        // Unlocked, only the top moves, and it must stay at least MIN_LENGTH above
                        // the current bottom.
                        var newTop = ReferenceData.CurrentTopMP + deltaRef;
                        var curBtm = ReferenceData.CurrentBottomMP + MIN_LENGTH;
                        errNotValid = newTop < curBtm;
                    }

                    if (errNotValid)
                    {
                        MessageBox.Show(this, $@"Entered reference distance would make {_Layer.Name} invalid.", @"Invalid Reference Distance Entered",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                        _ReferenceDistanceTextBox.Text = ReferenceData.ReferenceDistanceString;
                        return;
                    }

                    // Locked moves both ends by the same delta so the length stays fixed. Each
                    // write raises PropertyChanged and may be clamped.
                    if (_LockLengthCheckBox.Checked)
                    {
                        ReferenceData.CurrentTopMP = ReferenceData.CurrentTopMP + deltaRef;
                        ReferenceData.CurrentBottomMP = ReferenceData.CurrentBottomMP + deltaRef;
                    }
                    else
                    {
                        ReferenceData.CurrentTopMP = ReferenceData.CurrentTopMP + deltaRef;
                    }

                }
                else
                {
                    // In reverse, a locked length needs the distance plus LockedLength to fit
                    // above the segment's bottom.
                    if (_LockLengthCheckBox.Checked)
                    {
                        errNotValid = ReferenceData.SegmentTopMP < ReferenceData.SegmentBottomMP + refDist + ReferenceData.LockedLength;
                    }
                    else
                    {
                        // Unlocked, the bottom moves by −deltaRef and must stay at least
                        // MIN_LENGTH below the current top. With deltaRef 0.100, a bottom of 1.000
                        // becomes 0.900.
                        errNotValid = ReferenceData.CurrentBottomMP - deltaRef > ReferenceData.CurrentTopMP - MIN_LENGTH;
                    }

                    if (errNotValid)
                    {
                        MessageBox.Show(this, $@"Entered reference distance would make {_Layer.Name} invalid.", @"Invalid Reference Distance Entered",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                        _ReferenceDistanceTextBox.Text = ReferenceData.ReferenceDistanceString;
                        return;
                    }

                    if (_LockLengthCheckBox.Checked)
                    {
                        ReferenceData.CurrentTopMP = ReferenceData.CurrentTopMP - deltaRef;
                        ReferenceData.CurrentBottomMP = ReferenceData.CurrentBottomMP - deltaRef;
                    }
                    else
                    {
                        ReferenceData.CurrentBottomMP = ReferenceData.CurrentBottomMP - deltaRef;
                    }

                }
            }
            catch (Exception p)
            {
                CommonUtils.DisplayException(p, this);
			}
        }

        /// <summary>
        /// Reacts to every change on the adopted reference data. Until a side is chosen, it
        /// defaults the display to BothSides and checks it against the configuration. It records
        /// the current units, mirrors the length into its box, and after milepoint or point changes
        /// applies restricted clamping and refreshes the reference distance text.
        /// </summary>
        private void _ReferenceData_PropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (!_LineDisplaySet)
            {
                UpdateLineDisplay(SegmentSelectControl.SelectionDisplay.BothSides);
                ValidateLineData();
            }

            // Keeps _Units current so the ReferenceData setter can carry the units onto the next
            // reference data object.
            _Units = ReferenceData.Units;

            if (args.PropertyName == @"CurrentLength")
            {
                // The text is written only when it differs, so text already matching the stored
                // length is left alone.
                if (_LengthTextBox.Text != ReferenceData.CurrentLengthString)
                {
                    _LengthTextBox.Text = ReferenceData.CurrentLengthString;
                }
            }
            if (args.PropertyName == @"CurrentBottomMP" || args.PropertyName == @"CurrentTopMP" || args.PropertyName == @"CurrentPointID")
            {
                // CurrentPointID changes skip clamping because they do not move milepoints; the
                // text refresh below still runs.
                if (args.PropertyName != @"CurrentPointID" && Restricted)
                {
                    // Writing only when the value differs lets the re-entrant handler call stop.
                    // With MinMP 2.0 and a bottom dragged to 1.8, the bottom is set to 2.0; the
                    // nested call sees max(2.0, 2.0) equal and writes nothing.
                    if (ReferenceData.CurrentBottomMP != Math.Max(MinMP, ReferenceData.CurrentBottomMP))
                    {
                        ReferenceData.CurrentBottomMP = Math.Max(MinMP, ReferenceData.CurrentBottomMP);
                    }

                    // Same pattern for the top. Unrestricted forms never reach here; if they did,
                    // MaxMP would fall back to the current top and change nothing.
                    if (ReferenceData.CurrentTopMP != Math.Min(MaxMP, ReferenceData.CurrentTopMP))
                    {
                        ReferenceData.CurrentTopMP = Math.Min(MaxMP, ReferenceData.CurrentTopMP);
                    }
                }

                // Refreshed after clamping, so the box shows the distance for the final
                // milepoints.
                _ReferenceDistanceTextBox.Text = ReferenceData.ReferenceDistanceString;
            }
        }
        #endregion
    }
}
