namespace LorlaRel.RENNORIX.WinForms {
    using System;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Defines how the bevel will appear.
    /// </summary>
    public enum TBevelShape {

        /// <summary>
        /// Rectangular.
        /// </summary>
        Box = 0,

        /// <summary>
        /// Rectangular with concave or raised center.
        /// </summary>
        Frame = 1,

        /// <summary>
        /// Horizontal line with a concave or raised Top.
        /// </summary>
        TopLine = 2,

        /// <summary>
        /// Horizontal line with a concave or raised bottom.
        /// </summary>
        BottomLine = 3,

        /// <summary>
        /// Vertical line with a concave or raised left side.
        /// </summary>
        LeftLine = 4,

        /// <summary>
        /// Vertical line with a concave or raised right side.
        /// </summary>
        RightLine = 5,

        /// <summary>
        /// Empty space. Control is not visible.
        /// </summary>
        Spacer = 6
    } // TBevelShape

    /// <summary>
    /// Specifies how the bevel appears to be raised or recessed.
    /// </summary>
    public enum TBevelStyle {

        /// <summary>
        /// Bevel appears recessed.
        /// </summary>
        Lowered = 0,

        /// <summary>
        /// Bevel appears raised.
        /// </summary>
        Raised = 1
    } // TBevelStyle


    /// <summary>
    /// Control 3D options.
    /// </summary>
    [Flags]
    public enum DRAROVEL_Control3DOption {

      /// <summary>
      /// No special options.
      /// </summary>
      NoOptions = 1,

      /// <summary>
      /// Shows navigation details.
      /// </summary>
      ShowNavigation = 2,

      /// <summary>
      /// Shows coordinates
      /// </summary>
      ShowCoordinates = 4,

      /// <summary>
      /// Shows reference plane.
      /// </summary>
      ShowReferencePoint = 8,

      /// <summary>
      /// Ability to silp the light source.
      /// </summary>
      ShowLights = 16,

      /// <summary>
      /// Ability to select a frame for tool handling mode.
      /// </summary>
      ShowFrameModes = 32,

      /// <summary>
      /// Ability to select a scaling for Z-axis
      /// </summary>
      ShowScalings = 64,

      /// <summary>
      /// Ability to apply a flood effect.
      /// </summary>
      ShowFloods = 128,

      /// <summary>
      /// Ability to apply a wall effect.
      /// </summary>
      ShowWalls = 256
    };

    /// <summary>
    /// Layout Type for control attributes.
    /// </summary>
    public enum DRAROVEL_LayoutType {
      /// <summary>
      /// Kept in the same order as DRAROVEL_PvlAttibutesLayoutType, so the ordinals 0 and 1 line up
      /// between the two enums.
      /// </summary>
      OneColumn,
      TwoColumns
    } // DRAROVEL_LayoutType

    /// <summary>
    /// Spin edit modes.
    /// </summary>
    public enum DRAROVEL_SpinEditMode {
      /// <summary>
      /// spinVALUE is 0 and is therefore the default when the field is left unset.
      /// </summary>
      spinVALUE,
      spinUNITS,
      spinSCALE
    }

    /// <summary>
    /// Supported units.
    /// </summary>
    public enum DRAROVEL_SpinEditUnits {
      /// <summary>
      /// The units are sequential from 0, so TWIPS is the default value of a field of this type.
      /// </summary>
      TWIPS,
      PX,
      MM,
      MScales,
      PT
    }


    /// <summary>
    /// Where combobox helper should be placed.
    /// </summary>
    public enum DRAROVEL_ComboBoxHelperPosition {
      /// <summary>
      /// Order and ordinals match DRAROVEL_PvlComboBoxHelperPosition, so a cast between the two enums
      /// keeps the meaning.
      /// </summary>
      Top,
      Lru,
      Custom,
      Bottom
    } // DRAROVEL_ComboBoxHelperPosition

}
