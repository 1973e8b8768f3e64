/*
 * Wraps a Windows Forms bitmap viewer control so that the platform-neutral viewer interfaces can
 * drive it. Each viewer property has a protected internal or internal fget_/fset_ pair that reads
 * or writes the control. An explicit interface member calls that pair, and usually a public
 * property does too, so every route reaches the same control value. Busy, extent, visible-extent
 * and zoom callbacks are held in fields here and reach the control through relay methods, which
 * are attached to the control's events only while a handler is set. A few members are not backed
 * by the control and return fixed defaults. doCreate must store the control before any other
 * member is used, and MetaClass supplies the type and the factory that builds instances.
 */
namespace Internal {
    /// <summary>
    /// Adapts the Windows Forms off-screen viewer control to the platform-neutral viewer
    /// interfaces. Almost every member casts oControl to DRAROVEL_ViewerBmp with "as". This relies on
    /// doCreate having stored that type. If oControl is still unset or of another type, the cast
    /// yields null and the member access throws NullReferenceException.
    /// </summary>
    internal partial class PvlViewerBmpWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlObjectWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp, LorlaRel.RENNORIX.IGIS_Viewer, LorlaRel.RENNORIX.IGIS_ViewerBmp {
        /// <summary>
        /// These five paint callback fields are read and written only by the public
        /// BeforePaintEvent, BeforePaintRendererEvent, AfterPaintEvent, AfterPaintRendererEvent and
        /// PaintExtraEvent properties near the end of the class. Nothing here passes them to the
        /// control. The interface accessors such as fget_/fset_BeforePaintEvent read and write the
        /// control's own fields instead. A handler set through a public property is therefore not
        /// what the interface getter returns, and a handler set through the interface is not what
        /// the property returns.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_PaintEvent beforePaintEvent;
        private LorlaRel.RENNORIX.DRAROVEL_RendererEvent beforePaintRendererEvent;
        private LorlaRel.RENNORIX.DRAROVEL_PaintEvent afterPaintEvent;
        private LorlaRel.RENNORIX.DRAROVEL_RendererEvent afterPaintRendererEvent;
        private LorlaRel.RENNORIX.DRAROVEL_RendererEvent paintExtraEvent;
        /// <summary>
        /// Holds the caller's busy handler. The control never receives this delegate itself.
        /// fset_BusyEvent subscribes doBusyEvent to the control, and doBusyEvent reads this field
        /// each time it runs. Replacing the field therefore changes the target without a new
        /// subscription on the control.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_BusyEvent busyEvent;
        /// <summary>
        /// The three change-event fields work like busyEvent, and each one has its own
        /// doXxxChangeEvent relay. The control raises plain System.EventHandler events. The relay
        /// drops the EventArgs because DRAROVEL_PvlEvent, as it is invoked here, takes only the
        /// sender.
        /// </summary>
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent extentChangeEvent;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent visibleExtentChangeEvent;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent zoomChangeEvent;
        /// <summary>
        /// Creates the WinForms viewer control and stores it in the inherited oControl field, which
        /// every other member casts back. The context argument is not used. No other member of this
        /// class assigns oControl, so doCreate has to have run before any property, method or event
        /// setter here is called.
        /// </summary>
        protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext a) {
            oControl = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp();
        }
        /// <summary>
        /// Reads AutoStyle from the control on every call and keeps no copy in this class, so the
        /// result is the control's current value at the moment of the call.
        /// </summary>
        protected internal bool fget_AutoStyle() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).AutoStyle;
            return a;
        }
        /// <summary>
        /// Explicit IGIS_Viewer members like this one only forward to the matching fget_/fset_
        /// method. The interface, the public property and internal callers therefore share one code
        /// path, and a change to an fget_/fset_ body affects all three.
        /// </summary>
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_AutoStyle() {
            return this.fget_AutoStyle();
        }
        /// <summary>
        /// Passes the value to the control unchanged. Any checking of the value is left to the
        /// control, because this method does none.
        /// </summary>
        protected internal void fset_AutoStyle(bool a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).AutoStyle = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_AutoStyle(bool p0) {
            this.fset_AutoStyle(p0);
        }
        /// <summary>
        /// Read-only in this class: there is no fset_BigExtent, and the public BigExtent property
        /// has only a getter. The value can only change inside the control.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_BigExtent() {
            LorlaRel.RENNORIX.DRAROVEL_Extent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BigExtent;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Extent LorlaRel.RENNORIX.IGIS_Viewer.fget_BigExtent() {
            return this.fget_BigExtent();
        }
        /// <summary>
        /// BigExtentMargin is an int that passes through with no range check here. Negative or very
        /// large values reach the control exactly as given.
        /// </summary>
        protected internal int fget_BigExtentMargin() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BigExtentMargin;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_BigExtentMargin() {
            return this.fget_BigExtentMargin();
        }
        protected internal void fset_BigExtentMargin(int a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BigExtentMargin = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_BigExtentMargin(int p0) {
            this.fset_BigExtentMargin(p0);
        }
        /// <summary>
        /// KeepScale is not passed to the control. This getter returns false on every call, and
        /// fset_KeepScale below ignores its argument. Setting KeepScale to true through any route
        /// and then reading it back still gives false.
        /// </summary>
        protected internal bool fget_KeepScale() {
            bool a = false;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_KeepScale() {
            return this.fget_KeepScale();
        }
        protected internal void fset_KeepScale(bool a) {
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_KeepScale(bool p0) {
            this.fset_KeepScale(p0);
        }
        /// <summary>
        /// BusyLevel and BusyText are read-only here: there are no fset_ methods for them, and
        /// their public properties only have getters. They report whatever the control holds when
        /// the call is made.
        /// </summary>
        protected internal int fget_BusyLevel() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BusyLevel;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_BusyLevel() {
            return this.fget_BusyLevel();
        }
        protected internal string fget_BusyText() {
            string a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BusyText;
            return a;
        }
        string LorlaRel.RENNORIX.IGIS_Viewer.fget_BusyText() {
            return this.fget_BusyText();
        }
        /// <summary>
        /// Center and CenterPtg are separate control properties, each with its own getter and
        /// setter. This class does not convert between them, so each pair reads and writes only its
        /// own property on the control.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_Point fget_Center() {
            LorlaRel.RENNORIX.DRAROVEL_Point a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Center;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Point LorlaRel.RENNORIX.IGIS_Viewer.fget_Center() {
            return this.fget_Center();
        }
        protected internal void fset_Center(LorlaRel.RENNORIX.DRAROVEL_Point a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Center = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_Center(LorlaRel.RENNORIX.DRAROVEL_Point p0) {
            this.fset_Center(p0);
        }
        protected internal LorlaRel.RENNORIX.DRAROVEL_Point fget_CenterPtg() {
            LorlaRel.RENNORIX.DRAROVEL_Point a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).CenterPtg;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Point LorlaRel.RENNORIX.IGIS_Viewer.fget_CenterPtg() {
            return this.fget_CenterPtg();
        }
        protected internal void fset_CenterPtg(LorlaRel.RENNORIX.DRAROVEL_Point a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).CenterPtg = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_CenterPtg(LorlaRel.RENNORIX.DRAROVEL_Point p0) {
            this.fset_CenterPtg(p0);
        }
        /// <summary>
        /// Color passes a DRAROVEL_Color object in both directions without any change. The
        /// selection colour further down is a separate control property that is set independently
        /// of this one.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_Color fget_Color() {
            LorlaRel.RENNORIX.DRAROVEL_Color a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Color;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.IGIS_Viewer.fget_Color() {
            return this.fget_Color();
        }
        protected internal void fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Color = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color p0) {
            this.fset_Color(p0);
        }
        protected internal string fget_Copyright() {
            string a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Copyright;
            return a;
        }
        string LorlaRel.RENNORIX.IGIS_Viewer.fget_Copyright() {
            return this.fget_Copyright();
        }
        /// <summary>
        /// CS sets the coordinate system directly as an object. SetCSByWKT, SetCSByEPSG and
        /// SetCSByWKTFile further down are other ways to set it, and all of them forward to the
        /// control.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem fget_CS() {
            LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).CS;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem LorlaRel.RENNORIX.IGIS_Viewer.fget_CS() {
            return this.fget_CS();
        }
        protected internal void fset_CS(LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).CS = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_CS(LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem p0) {
            this.fset_CS(p0);
        }
        /// <summary>
        /// CustomPPI is the only one of the three pixel-density values with a setter. PPI and
        /// SystemPPI are read-only here. This class does not work out any relation between the
        /// three values: each one is a separate read from the control.
        /// </summary>
        protected internal int fget_CustomPPI() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).CustomPPI;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_CustomPPI() {
            return this.fget_CustomPPI();
        }
        protected internal void fset_CustomPPI(int a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).CustomPPI = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_CustomPPI(int p0) {
            this.fset_CustomPPI(p0);
        }
        /// <summary>
        /// The editor object is handed over as given, with no null check here. Assigning null
        /// passes null to the control.
        /// </summary>
        protected internal LorlaRel.RENNORIX.IGIS_Editor fget_Editor() {
            LorlaRel.RENNORIX.IGIS_Editor a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Editor;
            return a;
        }
        LorlaRel.RENNORIX.IGIS_Editor LorlaRel.RENNORIX.IGIS_Viewer.fget_Editor() {
            return this.fget_Editor();
        }
        protected internal void fset_Editor(LorlaRel.RENNORIX.IGIS_Editor a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Editor = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_Editor(LorlaRel.RENNORIX.IGIS_Editor p0) {
            this.fset_Editor(p0);
        }
        /// <summary>
        /// Extent and FullDrawExtent are read-only in this class. RecalcExtent, further down, is
        /// the only member here whose name relates to the extent, and it too only forwards to the
        /// control.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_Extent() {
            LorlaRel.RENNORIX.DRAROVEL_Extent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Extent;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Extent LorlaRel.RENNORIX.IGIS_Viewer.fget_Extent() {
            return this.fget_Extent();
        }
        protected internal string fget_FileCopyrights() {
            string a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).FileCopyrights;
            return a;
        }
        string LorlaRel.RENNORIX.IGIS_Viewer.fget_FileCopyrights() {
            return this.fget_FileCopyrights();
        }
        /// <summary>
        /// FontScale is an int that is passed to the control with no range check in this class.
        /// </summary>
        protected internal int fget_FontScale() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).FontScale;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_FontScale() {
            return this.fget_FontScale();
        }
        protected internal void fset_FontScale(int a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).FontScale = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_FontScale(int p0) {
            this.fset_FontScale(p0);
        }
        protected internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_FullDrawExtent() {
            LorlaRel.RENNORIX.DRAROVEL_Extent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).FullDrawExtent;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Extent LorlaRel.RENNORIX.IGIS_Viewer.fget_FullDrawExtent() {
            return this.fget_FullDrawExtent();
        }
        /// <summary>
        /// Returns the control's hierarchy manager object as it is. AddHierarchy, further down,
        /// also forwards to the control.
        /// </summary>
        protected internal LorlaRel.RENNORIX.IGIS_HierarchyManager fget_Hierarchy() {
            LorlaRel.RENNORIX.IGIS_HierarchyManager a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Hierarchy;
            return a;
        }
        LorlaRel.RENNORIX.IGIS_HierarchyManager LorlaRel.RENNORIX.IGIS_Viewer.fget_Hierarchy() {
            return this.fget_Hierarchy();
        }
        /// <summary>
        /// IncrementalPaint and TiledPaint are independent boolean flags. Each has its own getter
        /// and setter that forward to the control property of the same name.
        /// </summary>
        protected internal bool fget_IncrementalPaint() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).IncrementalPaint;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_IncrementalPaint() {
            return this.fget_IncrementalPaint();
        }
        protected internal void fset_IncrementalPaint(bool a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).IncrementalPaint = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_IncrementalPaint(bool p0) {
            this.fset_IncrementalPaint(p0);
        }
        protected internal bool fget_TiledPaint() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).TiledPaint;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_TiledPaint() {
            return this.fget_TiledPaint();
        }
        protected internal void fset_TiledPaint(bool a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).TiledPaint = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_TiledPaint(bool p0) {
            this.fset_TiledPaint(p0);
        }
        /// <summary>
        /// InPaint, IsBusy, IsEmpty, IsLocked and IsTopmost are read-only state flags. No setter
        /// exists for them anywhere in this class. Lock and Unlock further down forward to the
        /// control, and IsLocked reports whatever the control then holds.
        /// </summary>
        protected internal bool fget_InPaint() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).InPaint;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_InPaint() {
            return this.fget_InPaint();
        }
        protected internal bool fget_IsBusy() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).IsBusy;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_IsBusy() {
            return this.fget_IsBusy();
        }
        protected internal bool fget_IsEmpty() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).IsEmpty;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_IsEmpty() {
            return this.fget_IsEmpty();
        }
        protected internal bool fget_IsLocked() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).IsLocked;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_IsLocked() {
            return this.fget_IsLocked();
        }
        protected internal bool fget_IsTopmost() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).IsTopmost;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_IsTopmost() {
            return this.fget_IsTopmost();
        }
        /// <summary>
        /// No copy is made here. Whatever list object the control's Items returns is handed to the
        /// caller as it is. Add, Get and Delete further down are the named-layer operations that go
        /// through the control.
        /// </summary>
        protected internal LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> fget_Items() {
            LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Items;
            return a;
        }
        LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> LorlaRel.RENNORIX.IGIS_Viewer.fget_Items() {
            return this.fget_Items();
        }
        /// <summary>
        /// Returns the control's labels area object directly. This class has no setter for it.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract fget_LabelsReg() {
            LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).LabelsReg;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract LorlaRel.RENNORIX.IGIS_Viewer.fget_LabelsReg() {
            return this.fget_LabelsReg();
        }
        /// <summary>
        /// Level is a double, forwarded in both directions with no clamping here.
        /// </summary>
        protected internal double fget_Level() {
            double a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Level;
            return a;
        }
        double LorlaRel.RENNORIX.IGIS_Viewer.fget_Level() {
            return this.fget_Level();
        }
        protected internal void fset_Level(double a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Level = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_Level(double p0) {
            this.fset_Level(p0);
        }
        /// <summary>
        /// The multi-user mode value passes through unchanged in both directions.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_MultiUser fget_MultiUserMode() {
            LorlaRel.RENNORIX.DRAROVEL_MultiUser a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MultiUserMode;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_MultiUser LorlaRel.RENNORIX.IGIS_Viewer.fget_MultiUserMode() {
            return this.fget_MultiUserMode();
        }
        protected internal void fset_MultiUserMode(LorlaRel.RENNORIX.DRAROVEL_MultiUser a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MultiUserMode = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_MultiUserMode(LorlaRel.RENNORIX.DRAROVEL_MultiUser p0) {
            this.fset_MultiUserMode(p0);
        }
        /// <summary>
        /// CustomData is read-only here. The caller receives the control's TStringList reference
        /// and can edit the list's contents through it, but cannot assign a new list through this
        /// class.
        /// </summary>
        protected internal LorlaRel.RTL.TStringList fget_CustomData() {
            LorlaRel.RTL.TStringList a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).CustomData;
            return a;
        }
        LorlaRel.RTL.TStringList LorlaRel.RENNORIX.IGIS_Viewer.fget_CustomData() {
            return this.fget_CustomData();
        }
        /// <summary>
        /// OverlappedExtentMargin is an int that is passed through with no range check, just like
        /// BigExtentMargin.
        /// </summary>
        protected internal int fget_OverlappedExtentMargin() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).OverlappedExtentMargin;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_OverlappedExtentMargin() {
            return this.fget_OverlappedExtentMargin();
        }
        protected internal void fset_OverlappedExtentMargin(int a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).OverlappedExtentMargin = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_OverlappedExtentMargin(int p0) {
            this.fset_OverlappedExtentMargin(p0);
        }
        /// <summary>
        /// PPI has no setter. To change the density, use CustomPPI.
        /// </summary>
        protected internal int fget_PPI() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).PPI;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_PPI() {
            return this.fget_PPI();
        }
        /// <summary>
        /// Reading ProjectFile goes to the control, but fset_ProjectFile below is empty. Assigning
        /// ProjectFile through any route in this class leaves the control's value as it was, so a
        /// read after a write can return a different object than the one assigned.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract fget_ProjectFile() {
            LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ProjectFile;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract LorlaRel.RENNORIX.IGIS_Viewer.fget_ProjectFile() {
            return this.fget_ProjectFile();
        }
        protected internal void fset_ProjectFile(LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract a) {
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_ProjectFile(LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract p0) {
            this.fset_ProjectFile(p0);
        }
        /// <summary>
        /// ProjectName is read-only here and comes straight from the control.
        /// </summary>
        protected internal string fget_ProjectName() {
            string a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ProjectName;
            return a;
        }
        string LorlaRel.RENNORIX.IGIS_Viewer.fget_ProjectName() {
            return this.fget_ProjectName();
        }
        /// <summary>
        /// DelayedUpdate is not backed by the control. The getter returns 0 on every call, and
        /// fset_DelayedUpdate ignores its argument.
        /// </summary>
        protected internal int fget_DelayedUpdate() {
            int a = 0;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_DelayedUpdate() {
            return this.fget_DelayedUpdate();
        }
        protected internal void fset_DelayedUpdate(int a) {
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_DelayedUpdate(int p0) {
            this.fset_DelayedUpdate(p0);
        }
        /// <summary>
        /// ProgressiveUpdate behaves like DelayedUpdate: the getter returns 0 on every call, and
        /// the setter keeps nothing.
        /// </summary>
        protected internal int fget_ProgressiveUpdate() {
            int a = 0;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_ProgressiveUpdate() {
            return this.fget_ProgressiveUpdate();
        }
        protected internal void fset_ProgressiveUpdate(int a) {
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_ProgressiveUpdate(int p0) {
            this.fset_ProgressiveUpdate(p0);
        }
        /// <summary>
        /// RestrictedDrag and RestrictedExtent forward separately to the control. Setting one does
        /// not touch the other here.
        /// </summary>
        protected internal bool fget_RestrictedDrag() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RestrictedDrag;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_RestrictedDrag() {
            return this.fget_RestrictedDrag();
        }
        protected internal void fset_RestrictedDrag(bool a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RestrictedDrag = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_RestrictedDrag(bool p0) {
            this.fset_RestrictedDrag(p0);
        }
        protected internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_RestrictedExtent() {
            LorlaRel.RENNORIX.DRAROVEL_Extent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RestrictedExtent;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Extent LorlaRel.RENNORIX.IGIS_Viewer.fget_RestrictedExtent() {
            return this.fget_RestrictedExtent();
        }
        protected internal void fset_RestrictedExtent(LorlaRel.RENNORIX.DRAROVEL_Extent a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RestrictedExtent = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_RestrictedExtent(LorlaRel.RENNORIX.DRAROVEL_Extent p0) {
            this.fset_RestrictedExtent(p0);
        }
        /// <summary>
        /// RotationAngle and RotationPoint are forwarded as plain values. The RotatedPoint and
        /// UnrotatedPoint families further down also leave the rotation math to the control.
        /// </summary>
        protected internal double fget_RotationAngle() {
            double a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RotationAngle;
            return a;
        }
        double LorlaRel.RENNORIX.IGIS_Viewer.fget_RotationAngle() {
            return this.fget_RotationAngle();
        }
        protected internal void fset_RotationAngle(double a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RotationAngle = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_RotationAngle(double p0) {
            this.fset_RotationAngle(p0);
        }
        protected internal LorlaRel.RENNORIX.DRAROVEL_Point fget_RotationPoint() {
            LorlaRel.RENNORIX.DRAROVEL_Point a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RotationPoint;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Point LorlaRel.RENNORIX.IGIS_Viewer.fget_RotationPoint() {
            return this.fget_RotationPoint();
        }
        protected internal void fset_RotationPoint(LorlaRel.RENNORIX.DRAROVEL_Point a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RotationPoint = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_RotationPoint(LorlaRel.RENNORIX.DRAROVEL_Point p0) {
            this.fset_RotationPoint(p0);
        }
        /// <summary>
        /// Both public properties Scale and ScaleAsFloat call this getter and fset_ScaleAsFloat, so
        /// they are two names for the same control value.
        /// </summary>
        protected internal double fget_ScaleAsFloat() {
            double a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScaleAsFloat;
            return a;
        }
        double LorlaRel.RENNORIX.IGIS_Viewer.fget_ScaleAsFloat() {
            return this.fget_ScaleAsFloat();
        }
        protected internal void fset_ScaleAsFloat(double a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScaleAsFloat = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_ScaleAsFloat(double p0) {
            this.fset_ScaleAsFloat(p0);
        }
        /// <summary>
        /// The text form of the scale is passed to the control unchanged. This class does no
        /// parsing or formatting of the string.
        /// </summary>
        protected internal string fget_ScaleAsText() {
            string a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScaleAsText;
            return a;
        }
        string LorlaRel.RENNORIX.IGIS_Viewer.fget_ScaleAsText() {
            return this.fget_ScaleAsText();
        }
        protected internal void fset_ScaleAsText(string a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScaleAsText = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_ScaleAsText(string p0) {
            this.fset_ScaleAsText(p0);
        }
        /// <summary>
        /// SelectionGisColor, SelectionOutlineOnly, SelectionTransparency and SelectionWidth each
        /// map to one control property. None of them is checked or combined with the others here.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_Color fget_SelectionGisColor() {
            LorlaRel.RENNORIX.DRAROVEL_Color a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SelectionGisColor;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.IGIS_Viewer.fget_SelectionGisColor() {
            return this.fget_SelectionGisColor();
        }
        protected internal void fset_SelectionGisColor(LorlaRel.RENNORIX.DRAROVEL_Color a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SelectionGisColor = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_SelectionGisColor(LorlaRel.RENNORIX.DRAROVEL_Color p0) {
            this.fset_SelectionGisColor(p0);
        }
        protected internal bool fget_SelectionOutlineOnly() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SelectionOutlineOnly;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_SelectionOutlineOnly() {
            return this.fget_SelectionOutlineOnly();
        }
        protected internal void fset_SelectionOutlineOnly(bool a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SelectionOutlineOnly = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_SelectionOutlineOnly(bool p0) {
            this.fset_SelectionOutlineOnly(p0);
        }
        /// <summary>
        /// SelectionTransparency is an int with no range check in this class. The control receives
        /// the value exactly as given.
        /// </summary>
        protected internal int fget_SelectionTransparency() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SelectionTransparency;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_SelectionTransparency() {
            return this.fget_SelectionTransparency();
        }
        protected internal void fset_SelectionTransparency(int a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SelectionTransparency = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_SelectionTransparency(int p0) {
            this.fset_SelectionTransparency(p0);
        }
        protected internal int fget_SelectionWidth() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SelectionWidth;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_SelectionWidth() {
            return this.fget_SelectionWidth();
        }
        protected internal void fset_SelectionWidth(int a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SelectionWidth = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_SelectionWidth(int p0) {
            this.fset_SelectionWidth(p0);
        }
        /// <summary>
        /// SystemPPI is read-only in this class.
        /// </summary>
        protected internal int fget_SystemPPI() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SystemPPI;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_Viewer.fget_SystemPPI() {
            return this.fget_SystemPPI();
        }
        /// <summary>
        /// ViewerParent and ViewerParentRoot are read-only here. ReParent, further down, is the
        /// member in this class that takes a new parent, and it forwards that parent to the
        /// control.
        /// </summary>
        protected internal LorlaRel.RENNORIX.IGIS_ViewerParent fget_ViewerParent() {
            LorlaRel.RENNORIX.IGIS_ViewerParent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ViewerParent;
            return a;
        }
        LorlaRel.RENNORIX.IGIS_ViewerParent LorlaRel.RENNORIX.IGIS_Viewer.fget_ViewerParent() {
            return this.fget_ViewerParent();
        }
        protected internal LorlaRel.RENNORIX.IGIS_ViewerParent fget_ViewerParentRoot() {
            LorlaRel.RENNORIX.IGIS_ViewerParent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ViewerParentRoot;
            return a;
        }
        LorlaRel.RENNORIX.IGIS_ViewerParent LorlaRel.RENNORIX.IGIS_Viewer.fget_ViewerParentRoot() {
            return this.fget_ViewerParentRoot();
        }
        /// <summary>
        /// Viewport is a DRAROVEL_Point forwarded in both directions. MoveViewport, SetViewport and
        /// CenterViewport further down are other ways to change the viewport, and each of them also
        /// forwards to the control.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_Point fget_Viewport() {
            LorlaRel.RENNORIX.DRAROVEL_Point a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Viewport;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Point LorlaRel.RENNORIX.IGIS_Viewer.fget_Viewport() {
            return this.fget_Viewport();
        }
        protected internal void fset_Viewport(LorlaRel.RENNORIX.DRAROVEL_Point a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Viewport = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_Viewport(LorlaRel.RENNORIX.DRAROVEL_Point p0) {
            this.fset_Viewport(p0);
        }
        /// <summary>
        /// VisibleExtent and TemporaryVisibleExtent are separate control properties. Both are
        /// forwarded in both directions.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_VisibleExtent() {
            LorlaRel.RENNORIX.DRAROVEL_Extent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).VisibleExtent;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Extent LorlaRel.RENNORIX.IGIS_Viewer.fget_VisibleExtent() {
            return this.fget_VisibleExtent();
        }
        protected internal void fset_VisibleExtent(LorlaRel.RENNORIX.DRAROVEL_Extent a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).VisibleExtent = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_VisibleExtent(LorlaRel.RENNORIX.DRAROVEL_Extent p0) {
            this.fset_VisibleExtent(p0);
        }
        /// <summary>
        /// UseAnimations is not backed by the control. The getter returns false on every call, and
        /// fset_UseAnimations ignores its argument.
        /// </summary>
        protected internal bool fget_UseAnimations() {
            bool a = false;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_UseAnimations() {
            return this.fget_UseAnimations();
        }
        protected internal void fset_UseAnimations(bool a) {
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_UseAnimations(bool p0) {
            this.fset_UseAnimations(p0);
        }
        /// <summary>
        /// UseRTree is a flag that is forwarded in both directions to the control.
        /// </summary>
        protected internal bool fget_UseRTree() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).UseRTree;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_UseRTree() {
            return this.fget_UseRTree();
        }
        protected internal void fset_UseRTree(bool a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).UseRTree = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_UseRTree(bool p0) {
            this.fset_UseRTree(p0);
        }
        /// <summary>
        /// Zoom and ZoomEx are separate doubles on the control. This class does not convert between
        /// them.
        /// </summary>
        protected internal double fget_Zoom() {
            double a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Zoom;
            return a;
        }
        double LorlaRel.RENNORIX.IGIS_Viewer.fget_Zoom() {
            return this.fget_Zoom();
        }
        protected internal void fset_Zoom(double a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Zoom = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_Zoom(double p0) {
            this.fset_Zoom(p0);
        }
        protected internal double fget_ZoomEx() {
            double a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ZoomEx;
            return a;
        }
        double LorlaRel.RENNORIX.IGIS_Viewer.fget_ZoomEx() {
            return this.fget_ZoomEx();
        }
        protected internal void fset_ZoomEx(double a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ZoomEx = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_ZoomEx(double p0) {
            this.fset_ZoomEx(p0);
        }
        /// <summary>
        /// MasterViewer is typed as IGIS_Viewer. Any implementation, including another instance of
        /// this class, can be assigned, and it is passed to the control as it is.
        /// </summary>
        protected internal LorlaRel.RENNORIX.IGIS_Viewer fget_MasterViewer() {
            LorlaRel.RENNORIX.IGIS_Viewer a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MasterViewer;
            return a;
        }
        LorlaRel.RENNORIX.IGIS_Viewer LorlaRel.RENNORIX.IGIS_Viewer.fget_MasterViewer() {
            return this.fget_MasterViewer();
        }
        protected internal void fset_MasterViewer(LorlaRel.RENNORIX.IGIS_Viewer a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MasterViewer = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_MasterViewer(LorlaRel.RENNORIX.IGIS_Viewer p0) {
            this.fset_MasterViewer(p0);
        }
        /// <summary>
        /// UponDestroy is read-only and reports the control's flag at the time of the call.
        /// </summary>
        protected internal bool fget_UponDestroy() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).UponDestroy;
            return a;
        }
        bool LorlaRel.RENNORIX.IGIS_Viewer.fget_UponDestroy() {
            return this.fget_UponDestroy();
        }
        /// <summary>
        /// TemporaryScaleInternal is not backed by the control. The getter returns default(double),
        /// which is 0.0, and fset_TemporaryScaleInternal ignores its argument.
        /// TemporaryVisibleExtent below, by contrast, is forwarded to the control.
        /// </summary>
        protected internal double fget_TemporaryScaleInternal() {
            double a = default;
            return a;
        }
        double LorlaRel.RENNORIX.IGIS_Viewer.fget_TemporaryScaleInternal() {
            return this.fget_TemporaryScaleInternal();
        }
        protected internal void fset_TemporaryScaleInternal(double a) {
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_TemporaryScaleInternal(double p0) {
            this.fset_TemporaryScaleInternal(p0);
        }
        /// <summary>
        /// Forwarded in both directions. The public TemporaryVisibleExtent property uses this same
        /// pair.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_TemporaryVisibleExtent() {
            LorlaRel.RENNORIX.DRAROVEL_Extent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).TemporaryVisibleExtent;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Extent LorlaRel.RENNORIX.IGIS_Viewer.fget_TemporaryVisibleExtent() {
            return this.fget_TemporaryVisibleExtent();
        }
        protected internal void fset_TemporaryVisibleExtent(LorlaRel.RENNORIX.DRAROVEL_Extent a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).TemporaryVisibleExtent = a;
        }
        void LorlaRel.RENNORIX.IGIS_Viewer.fset_TemporaryVisibleExtent(LorlaRel.RENNORIX.DRAROVEL_Extent p0) {
            this.fset_TemporaryVisibleExtent(p0);
        }
        /// <summary>
        /// Bitmap is typed as object and returns the control's Bitmap value untouched. GIS_Bitmap,
        /// below, returns a separate DRAROVEL_Bitmap property of the control.
        /// </summary>
        protected internal object fget_Bitmap() {
            object a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Bitmap;
            return a;
        }
        object LorlaRel.RENNORIX.IGIS_ViewerBmp.fget_Bitmap() {
            return this.fget_Bitmap();
        }
        protected internal LorlaRel.RENNORIX.DRAROVEL_Bitmap fget_GIS_Bitmap() {
            LorlaRel.RENNORIX.DRAROVEL_Bitmap a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).GIS_Bitmap;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Bitmap LorlaRel.RENNORIX.IGIS_ViewerBmp.fget_GIS_Bitmap() {
            return this.fget_GIS_Bitmap();
        }
        /// <summary>
        /// TileRect is the only property here that uses System.Drawing.Rectangle. It is implemented
        /// for both IGIS_PvlViewerBmp and IGIS_ViewerBmp.
        /// </summary>
        protected internal System.Drawing.Rectangle fget_TileRect() {
            System.Drawing.Rectangle a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).TileRect;
            return a;
        }
        /// <summary>
        /// Both interfaces declare fget_TileRect, so two explicit implementations exist. Both of
        /// them call the same method, and they can never return different values.
        /// </summary>
        System.Drawing.Rectangle LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_TileRect() {
            return this.fget_TileRect();
        }
        System.Drawing.Rectangle LorlaRel.RENNORIX.IGIS_ViewerBmp.fget_TileRect() {
            return this.fget_TileRect();
        }
        protected internal void fset_TileRect(System.Drawing.Rectangle a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).TileRect = a;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_TileRect(System.Drawing.Rectangle p0) {
            this.fset_TileRect(p0);
        }
        void LorlaRel.RENNORIX.IGIS_ViewerBmp.fset_TileRect(System.Drawing.Rectangle p0) {
            this.fset_TileRect(p0);
        }
        /// <summary>
        /// Width and Height are read-only here. SetSize, further down, is the member that passes
        /// new dimensions to the control.
        /// </summary>
        protected internal int fget_Width() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Width;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_ViewerBmp.fget_Width() {
            return this.fget_Width();
        }
        protected internal int fget_Height() {
            int a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Height;
            return a;
        }
        int LorlaRel.RENNORIX.IGIS_ViewerBmp.fget_Height() {
            return this.fget_Height();
        }
        /// <summary>
        /// Like TileRect, KeepContextInternal is implemented explicitly for both viewer interfaces,
        /// and every one of those members reaches this single getter or the setter below.
        /// </summary>
        protected internal bool fget_KeepContextInternal() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).KeepContextInternal;
            return a;
        }
        bool LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_KeepContextInternal() {
            return this.fget_KeepContextInternal();
        }
        bool LorlaRel.RENNORIX.IGIS_ViewerBmp.fget_KeepContextInternal() {
            return this.fget_KeepContextInternal();
        }
        protected internal void fset_KeepContextInternal(bool a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).KeepContextInternal = a;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_KeepContextInternal(bool p0) {
            this.fset_KeepContextInternal(p0);
        }
        void LorlaRel.RENNORIX.IGIS_ViewerBmp.fset_KeepContextInternal(bool p0) {
            this.fset_KeepContextInternal(p0);
        }
        /// <summary>
        /// ContextInternal is read-only and typed as object. It is implemented for both interfaces,
        /// and both implementations forward to this method.
        /// </summary>
        protected internal object fget_ContextInternal() {
            object a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ContextInternal;
            return a;
        }
        object LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_ContextInternal() {
            return this.fget_ContextInternal();
        }
        object LorlaRel.RENNORIX.IGIS_ViewerBmp.fget_ContextInternal() {
            return this.fget_ContextInternal();
        }
        /// <summary>
        /// This is the relay that fset_BusyEvent attaches to the control's BusyEvent. Both the
        /// sender and the args are passed on unchanged. The null check covers a raise that arrives
        /// while fset_BusyEvent has already cleared the field but has not yet detached the relay.
        /// </summary>
        internal void doBusyEvent(object a, LorlaRel.RENNORIX.DRAROVEL_BusyEventArgs b) {
            if (busyEvent != null) {
                busyEvent.Invoke(a, b);
            }
        }
        /// <summary>
        /// Adapts the control's EventHandler signature to the single-argument DRAROVEL_PvlEvent. The
        /// sender is passed on and the EventArgs is dropped.
        /// </summary>
        internal void doExtentChangeEvent(object a, System.EventArgs b) {
            if (extentChangeEvent != null) {
                extentChangeEvent.Invoke(a);
            }
        }
        /// <summary>
        /// Relays the control's VisibleExtentChangeEvent to visibleExtentChangeEvent. It has the
        /// same null guard and the same dropped EventArgs as doExtentChangeEvent.
        /// </summary>
        internal void doVisibleExtentChangeEvent(object a, System.EventArgs b) {
            if (visibleExtentChangeEvent != null) {
                visibleExtentChangeEvent.Invoke(a);
            }
        }
        /// <summary>
        /// Relays the control's ZoomChangeEvent to zoomChangeEvent, in the same way as the other
        /// two change relays.
        /// </summary>
        internal void doZoomChangeEvent(object a, System.EventArgs b) {
            if (zoomChangeEvent != null) {
                zoomChangeEvent.Invoke(a);
            }
        }
        /// <summary>
        /// This setter is reached from three places: the public Renderer property, SetRenderer, and
        /// the IGIS_PvlViewerBmp setter. Each of them ends in this assignment on the control.
        /// </summary>
        internal void fset_Renderer(LorlaRel.RENNORIX.DRAROVEL_RendererAbstract a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Renderer = a;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_Renderer(LorlaRel.RENNORIX.DRAROVEL_RendererAbstract p0) {
            this.fset_Renderer(p0);
        }
        internal LorlaRel.RENNORIX.DRAROVEL_RendererAbstract fget_Renderer() {
            LorlaRel.RENNORIX.DRAROVEL_RendererAbstract a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Renderer;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_RendererAbstract LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_Renderer() {
            return this.fget_Renderer();
        }
        /// <summary>
        /// DrawBasemapOnly is not backed by the control. This setter ignores its argument, and the
        /// getter below returns default(bool), which is false.
        /// </summary>
        internal void fset_DrawBasemapOnly(bool a) {
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_DrawBasemapOnly(bool p0) {
            this.fset_DrawBasemapOnly(p0);
        }
        internal bool fget_DrawBasemapOnly() {
            bool a = default;
            return a;
        }
        bool LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_DrawBasemapOnly() {
            return this.fget_DrawBasemapOnly();
        }
        /// <summary>
        /// TilePicture is not backed by the control. This setter ignores its argument, and
        /// fget_TilePicture returns default(DRAROVEL_Bitmap). The public get_TilePicture and
        /// set_TilePicture methods reach these same two members.
        /// </summary>
        internal void fset_TilePicture(LorlaRel.RENNORIX.DRAROVEL_Bitmap a) {
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_TilePicture(LorlaRel.RENNORIX.DRAROVEL_Bitmap p0) {
            this.fset_TilePicture(p0);
        }
        internal LorlaRel.RENNORIX.DRAROVEL_Bitmap fget_TilePicture() {
            LorlaRel.RENNORIX.DRAROVEL_Bitmap a = default;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_Bitmap LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_TilePicture() {
            return this.fget_TilePicture();
        }
        /// <summary>
        /// Returns the handler held in this class, not anything read from the control.
        /// AssignedBusyEvent, further down, asks the control instead, and the two are separate
        /// reads.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_BusyEvent fget_BusyEvent() {
            LorlaRel.RENNORIX.DRAROVEL_BusyEvent a = busyEvent;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_BusyEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_BusyEvent() {
            return this.fget_BusyEvent();
        }
        /// <summary>
        /// The field is stored first, and then the relay is removed and re-added only when there is
        /// a handler. Remove-then-add keeps at most one relay on the control. For example, setting
        /// H1 stores H1 and adds the relay. Setting H2 then stores H2, removes the relay and adds
        /// it again, so there is still one subscription and it now calls H2. Setting null stores
        /// null and removes the relay. The removal matches because a new delegate with the same
        /// method and target compares equal.
        /// </summary>
        internal void fset_BusyEvent(LorlaRel.RENNORIX.DRAROVEL_BusyEvent a) {
            busyEvent = a;
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BusyEvent -= new LorlaRel.RENNORIX.DRAROVEL_BusyEvent(doBusyEvent);
            if (a != null) {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BusyEvent += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent(doBusyEvent);
            }
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_BusyEvent(LorlaRel.RENNORIX.DRAROVEL_BusyEvent p0) {
            this.fset_BusyEvent(p0);
        }
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_ExtentChangeEvent() {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent a = extentChangeEvent;
            return a;
        }
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_ExtentChangeEvent() {
            return this.fget_ExtentChangeEvent();
        }
        /// <summary>
        /// Works like fset_BusyEvent: it stores the field, detaches doExtentChangeEvent, and
        /// reattaches it only for a non-null handler. Setting the same handler twice still leaves
        /// one subscription.
        /// </summary>
        internal void fset_ExtentChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent a) {
            extentChangeEvent = a;
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ExtentChangeEvent -= new System.EventHandler(doExtentChangeEvent);
            if (a != null) {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ExtentChangeEvent += new System.EventHandler(doExtentChangeEvent);
            }
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_ExtentChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent p0) {
            this.fset_ExtentChangeEvent(p0);
        }
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_VisibleExtentChangeEvent() {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent a = visibleExtentChangeEvent;
            return a;
        }
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_VisibleExtentChangeEvent() {
            return this.fget_VisibleExtentChangeEvent();
        }
        /// <summary>
        /// Uses the same store, detach and reattach order as fset_ExtentChangeEvent, applied to the
        /// control's VisibleExtentChangeEvent.
        /// </summary>
        internal void fset_VisibleExtentChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent a) {
            visibleExtentChangeEvent = a;
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).VisibleExtentChangeEvent -= new System.EventHandler(doVisibleExtentChangeEvent);
            if (a != null) {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).VisibleExtentChangeEvent += new System.EventHandler(doVisibleExtentChangeEvent);
            }
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_VisibleExtentChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent p0) {
            this.fset_VisibleExtentChangeEvent(p0);
        }
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_ZoomChangeEvent() {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent a = zoomChangeEvent;
            return a;
        }
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_ZoomChangeEvent() {
            return this.fget_ZoomChangeEvent();
        }
        /// <summary>
        /// Uses the same store, detach and reattach order, applied to the control's ZoomChangeEvent
        /// and the doZoomChangeEvent relay.
        /// </summary>
        internal void fset_ZoomChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent a) {
            zoomChangeEvent = a;
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ZoomChangeEvent -= new System.EventHandler(doZoomChangeEvent);
            if (a != null) {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ZoomChangeEvent += new System.EventHandler(doZoomChangeEvent);
            }
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_ZoomChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent p0) {
            this.fset_ZoomChangeEvent(p0);
        }
        /// <summary>
        /// Reads the handler straight from the control's BeforePaint field.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_PaintEvent fget_BeforePaintEvent() {
            // Unlike the busy and change events, the paint handlers use no relay or field. The
            // control stores and calls the caller's delegate directly.
            LorlaRel.RENNORIX.DRAROVEL_PaintEvent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BeforePaint;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_PaintEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_BeforePaintEvent() {
            return this.fget_BeforePaintEvent();
        }
        /// <summary>
        /// Replaces the control's BeforePaint handler outright rather than adding to it, and a null
        /// argument clears it. The public BeforePaintEvent property does not call this setter; it
        /// only writes the beforePaintEvent field.
        /// </summary>
        internal void fset_BeforePaintEvent(LorlaRel.RENNORIX.DRAROVEL_PaintEvent a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BeforePaint = a;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_BeforePaintEvent(LorlaRel.RENNORIX.DRAROVEL_PaintEvent p0) {
            this.fset_BeforePaintEvent(p0);
        }
        /// <summary>
        /// Reads the handler straight from the control's AfterPaint field.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_PaintEvent fget_AfterPaintEvent() {
            LorlaRel.RENNORIX.DRAROVEL_PaintEvent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).AfterPaint;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_PaintEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_AfterPaintEvent() {
            return this.fget_AfterPaintEvent();
        }
        /// <summary>
        /// Replaces the control's AfterPaint handler. The public AfterPaintEvent property writes
        /// only afterPaintEvent and never reaches this method.
        /// </summary>
        internal void fset_AfterPaintEvent(LorlaRel.RENNORIX.DRAROVEL_PaintEvent a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).AfterPaint = a;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_AfterPaintEvent(LorlaRel.RENNORIX.DRAROVEL_PaintEvent p0) {
            this.fset_AfterPaintEvent(p0);
        }
        /// <summary>
        /// Reads the handler straight from the control's BeforePaintRenderer field.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_RendererEvent fget_BeforePaintRendererEvent() {
            LorlaRel.RENNORIX.DRAROVEL_RendererEvent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BeforePaintRenderer;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_RendererEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_BeforePaintRendererEvent() {
            return this.fget_BeforePaintRendererEvent();
        }
        /// <summary>
        /// The renderer-event setters assign the control's field directly, so each one replaces any
        /// earlier handler instead of adding another.
        /// </summary>
        internal void fset_BeforePaintRendererEvent(LorlaRel.RENNORIX.DRAROVEL_RendererEvent a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BeforePaintRenderer = a;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_BeforePaintRendererEvent(LorlaRel.RENNORIX.DRAROVEL_RendererEvent p0) {
            this.fset_BeforePaintRendererEvent(p0);
        }
        /// <summary>
        /// Reads the handler straight from the control's AfterPaintRenderer field.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_RendererEvent fget_AfterPaintRendererEvent() {
            LorlaRel.RENNORIX.DRAROVEL_RendererEvent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).AfterPaintRenderer;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_RendererEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_AfterPaintRendererEvent() {
            return this.fget_AfterPaintRendererEvent();
        }
        internal void fset_AfterPaintRendererEvent(LorlaRel.RENNORIX.DRAROVEL_RendererEvent a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).AfterPaintRenderer = a;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_AfterPaintRendererEvent(LorlaRel.RENNORIX.DRAROVEL_RendererEvent p0) {
            this.fset_AfterPaintRendererEvent(p0);
        }
        /// <summary>
        /// Reads the handler straight from the control's PaintExtraRenderer field.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_RendererEvent fget_PaintExtraEvent() {
            LorlaRel.RENNORIX.DRAROVEL_RendererEvent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).PaintExtraRenderer;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_RendererEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_PaintExtraEvent() {
            return this.fget_PaintExtraEvent();
        }
        /// <summary>
        /// Writes the control's PaintExtraRenderer. The public PaintExtraEvent property works only
        /// on the paintExtraEvent field.
        /// </summary>
        internal void fset_PaintExtraEvent(LorlaRel.RENNORIX.DRAROVEL_RendererEvent a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).PaintExtraRenderer = a;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_PaintExtraEvent(LorlaRel.RENNORIX.DRAROVEL_RendererEvent p0) {
            this.fset_PaintExtraEvent(p0);
        }
        /// <summary>
        /// BeforeUpdateEvent and AfterUpdateEvent are not backed by the control. The getters return
        /// default(DRAROVEL_RendererEvent), and the setters ignore their arguments, so a handler
        /// given here is never called through this class.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_RendererEvent fget_BeforeUpdateEvent() {
            LorlaRel.RENNORIX.DRAROVEL_RendererEvent a = default;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_RendererEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_BeforeUpdateEvent() {
            return this.fget_BeforeUpdateEvent();
        }
        internal void fset_BeforeUpdateEvent(LorlaRel.RENNORIX.DRAROVEL_RendererEvent a) {
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_BeforeUpdateEvent(LorlaRel.RENNORIX.DRAROVEL_RendererEvent p0) {
            this.fset_BeforeUpdateEvent(p0);
        }
        internal LorlaRel.RENNORIX.DRAROVEL_RendererEvent fget_AfterUpdateEvent() {
            LorlaRel.RENNORIX.DRAROVEL_RendererEvent a = default;
            return a;
        }
        LorlaRel.RENNORIX.DRAROVEL_RendererEvent LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fget_AfterUpdateEvent() {
            return this.fget_AfterUpdateEvent();
        }
        internal void fset_AfterUpdateEvent(LorlaRel.RENNORIX.DRAROVEL_RendererEvent a) {
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlViewerBmp.fset_AfterUpdateEvent(LorlaRel.RENNORIX.DRAROVEL_RendererEvent p0) {
            this.fset_AfterUpdateEvent(p0);
        }
        /// <summary>
        /// Returns whatever long value the control's ChangeHash produces. No value is stored or
        /// combined in this class.
        /// </summary>
        public long ChangeHash() {
            long a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ChangeHash();
            return a;
        }
        /// <summary>
        /// Subscribe, UnSubscribe and NotifySubscribers all pass their arguments to the control.
        /// This class keeps no subscriber list of its own.
        /// </summary>
        public void Subscribe(LorlaRel.RENNORIX.IGIS_Subscribe a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Subscribe(a);
        }
        public void UnSubscribe(LorlaRel.RENNORIX.IGIS_Subscribe a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).UnSubscribe(a);
        }
        public void NotifySubscribers(int a, object b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).NotifySubscribers(a, b);
        }
        /// <summary>
        /// Hands the message and the exception to the control and returns the control's bool
        /// unchanged.
        /// </summary>
        public bool NotifyPaintException(string a, System.Exception b) {
            bool c = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).NotifyPaintException(a, b);
            return c;
        }
        /// <summary>
        /// Lock and both Unlock overloads forward to the control. Any rule about pairing calls or
        /// nesting depth is enforced there, not in this class.
        /// </summary>
        public void Lock() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Lock();
        }
        public void Unlock() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Unlock();
        }
        public void Unlock(bool a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Unlock(a);
        }
        /// <summary>
        /// Interrupt sets nothing in this class. Interrupted reads the result back from the
        /// control.
        /// </summary>
        public void Interrupt() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Interrupt();
        }
        public bool Interrupted() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Interrupted();
            return a;
        }
        /// <summary>
        /// The five hourglass members forward one to one. Their return values come from the control
        /// unchanged.
        /// </summary>
        public bool HourglassActive() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).HourglassActive();
            return a;
        }
        public void HourglassPrepare() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).HourglassPrepare();
        }
        public void HourglassRelease() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).HourglassRelease();
        }
        public bool HourglassShake() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).HourglassShake();
            return a;
        }
        public void HourglassRestart() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).HourglassRestart();
        }
        /// <summary>
        /// BusyPrepare, BusyRelease and BusyShake forward to the control. BusyShake passes d on by
        /// ref, so any value the control writes to it reaches the caller's variable through this
        /// wrapper.
        /// </summary>
        public void BusyPrepare(object a, string b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BusyPrepare(a, b);
        }
        public void BusyRelease(object a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BusyRelease(a);
        }
        public void BusyShake(object a, long b, long c, ref bool d) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BusyShake(a, b, c, ref d);
        }
        /// <summary>
        /// RaiseBusyEvent and RaiseHelpEvent hand the sender and args to the control's methods of
        /// the same names. Nothing is invoked in this class directly.
        /// </summary>
        public void RaiseBusyEvent(object a, LorlaRel.RENNORIX.DRAROVEL_BusyEventArgs b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RaiseBusyEvent(a, b);
        }
        public void RaiseHelpEvent(object a, LorlaRel.RENNORIX.DRAROVEL_HelpEventArgs b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RaiseHelpEvent(a, b);
        }
        /// <summary>
        /// Asks the control for its assigned busy handler. The result can differ from
        /// fget_BusyEvent, which returns the busyEvent field held here.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_BusyEvent AssignedBusyEvent() {
            LorlaRel.RENNORIX.DRAROVEL_BusyEvent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).AssignedBusyEvent();
            return a;
        }
        public LorlaRel.RENNORIX.DRAROVEL_HelpEvent AssignedHelpEvent() {
            LorlaRel.RENNORIX.DRAROVEL_HelpEvent a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).AssignedHelpEvent();
            return a;
        }
        /// <summary>
        /// The saved paint state is opaque to this class. RestorePaintState passes its argument on
        /// by ref, so the control can replace or clear the caller's variable.
        /// </summary>
        public object StorePaintState() {
            object a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).StorePaintState();
            return a;
        }
        public void RestorePaintState(ref object a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RestorePaintState(ref a);
        }
        /// <summary>
        /// BeginPaintInternal and EndPaintInternal forward separately. This class does not track
        /// whether a begin call has a matching end call.
        /// </summary>
        public void BeginPaintInternal() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).BeginPaintInternal();
        }
        public void EndPaintInternal() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).EndPaintInternal();
        }
        /// <summary>
        /// The flag is passed in and the control's bool result is returned unchanged.
        /// </summary>
        public bool SynchronizePaint(bool a) {
            bool b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SynchronizePaint(a);
            return b;
        }
        /// <summary>
        /// ReParentLock, ReParentUnlock and ReParent forward to the control. ReParent returns
        /// whatever parent object the control gives back.
        /// </summary>
        public void ReParentLock() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ReParentLock();
        }
        public void ReParentUnlock() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ReParentUnlock();
        }
        public LorlaRel.RENNORIX.IGIS_ViewerParent ReParent(LorlaRel.RENNORIX.IGIS_ViewerParent a) {
            LorlaRel.RENNORIX.IGIS_ViewerParent b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ReParent(a);
            return b;
        }
        /// <summary>
        /// Passes the layer to the control and returns the IGIS_Viewer that the control reports.
        /// </summary>
        public LorlaRel.RENNORIX.IGIS_Viewer AttachLayer(LorlaRel.RENNORIX.DRAROVEL_LayerAbstract a) {
            LorlaRel.RENNORIX.IGIS_Viewer b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).AttachLayer(a);
            return b;
        }
        /// <summary>
        /// The Open and OpenEx overloads only differ in which control overload they call. The
        /// optional bool is passed along as it is.
        /// </summary>
        public void Open(string a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Open(a);
        }
        public void Open(string a, bool b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Open(a, b);
        }
        public void OpenEx(LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract a, string b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).OpenEx(a, b);
        }
        public void OpenEx(LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract a, string b, bool c) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).OpenEx(a, b, c);
        }
        /// <summary>
        /// The async overloads return the control's Task unchanged. This class does not await it,
        /// so the caller sees completion and any fault through that task.
        /// </summary>
        public System.Threading.Tasks.Task<LorlaRel.RENNORIX.IGIS_AsyncResult> OpenAsync(string a, LorlaRel.RENNORIX.DRAROVEL_AsyncCallback b) {
            System.Threading.Tasks.Task<LorlaRel.RENNORIX.IGIS_AsyncResult> c = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).OpenAsync(a, b);
            return c;
        }
        public System.Threading.Tasks.Task<LorlaRel.RENNORIX.IGIS_AsyncResult> OpenAsync(string a, bool b, LorlaRel.RENNORIX.DRAROVEL_AsyncCallback c) {
            System.Threading.Tasks.Task<LorlaRel.RENNORIX.IGIS_AsyncResult> d = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).OpenAsync(a, b, c);
            return d;
        }
        public System.Threading.Tasks.Task<LorlaRel.RENNORIX.IGIS_AsyncResult> OpenExAsync(LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract a, string b, LorlaRel.RENNORIX.DRAROVEL_AsyncCallback c) {
            System.Threading.Tasks.Task<LorlaRel.RENNORIX.IGIS_AsyncResult> d = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).OpenExAsync(a, b, c);
            return d;
        }
        public System.Threading.Tasks.Task<LorlaRel.RENNORIX.IGIS_AsyncResult> OpenExAsync(LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract a, string b, bool c, LorlaRel.RENNORIX.DRAROVEL_AsyncCallback d) {
            System.Threading.Tasks.Task<LorlaRel.RENNORIX.IGIS_AsyncResult> e = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).OpenExAsync(a, b, c, d);
            return e;
        }
        /// <summary>
        /// Close, ReadConfig, RereadConfig and WriteConfig each forward with no arguments and no
        /// state change in this class.
        /// </summary>
        public void Close() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Close();
        }
        public void ReadConfig() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ReadConfig();
        }
        public void RereadConfig() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RereadConfig();
        }
        public void WriteConfig() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).WriteConfig();
        }
        /// <summary>
        /// Add takes a layer object, while Get and Delete take a name string. Get returns what the
        /// control finds for that name.
        /// </summary>
        public void Add(LorlaRel.RENNORIX.DRAROVEL_LayerAbstract a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Add(a);
        }
        public LorlaRel.RENNORIX.DRAROVEL_LayerAbstract Get(string a) {
            LorlaRel.RENNORIX.DRAROVEL_LayerAbstract b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Get(a);
            return b;
        }
        public void Delete(string a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Delete(a);
        }
        public void AddHierarchy() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).AddHierarchy();
        }
        /// <summary>
        /// The two Draw overloads map one to one onto the control's Draw overloads.
        /// </summary>
        public void Draw(object a, LorlaRel.RENNORIX.DRAROVEL_DrawMode b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Draw(a, b);
        }
        public void Draw() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Draw();
        }
        /// <summary>
        /// The caller's jagged array is passed by reference as any array is, so the control can
        /// write into its rows. The control's bool result is returned.
        /// </summary>
        public bool GetGrid(LorlaRel.RENNORIX.DRAROVEL_Extent a, float[][] b) {
            bool c = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).GetGrid(a, b);
            return c;
        }
        /// <summary>
        /// RevertAll and the save family forward directly. Each SaveProject, SaveProjectAs and
        /// SaveProjectAsEx overload calls the control overload with the same argument list.
        /// </summary>
        public void RevertAll() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RevertAll();
        }
        public void SaveProject() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SaveProject();
        }
        public void SaveProject(bool a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SaveProject(a);
        }
        public void SaveProjectAs(string a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SaveProjectAs(a);
        }
        public void SaveProjectAs(string a, bool b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SaveProjectAs(a, b);
        }
        public void SaveProjectAsEx(LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract a, string b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SaveProjectAsEx(a, b);
        }
        public void SaveProjectAsEx(LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract a, string b, bool c) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SaveProjectAsEx(a, b, c);
        }
        public void SaveData() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SaveData();
        }
        public void SaveAll() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SaveAll();
        }
        /// <summary>
        /// MustSave reads the control's answer, and MarkModified forwards to the control. No
        /// modified flag is kept in this class.
        /// </summary>
        public bool MustSave() {
            bool a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MustSave();
            return a;
        }
        public void MarkModified() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MarkModified();
        }
        /// <summary>
        /// RecalcExtent and Reposition forward with no arguments.
        /// </summary>
        public void RecalcExtent() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RecalcExtent();
        }
        public void Reposition() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Reposition();
        }
        /// <summary>
        /// Both InvalidateExtent overloads carry ObsoleteAttribute without a message. Calls to them
        /// give a compiler warning but still reach the control.
        /// </summary>
        [System.ObsoleteAttribute]
        public void InvalidateExtent(LorlaRel.RENNORIX.DRAROVEL_Extent a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).InvalidateExtent(a);
        }
        [System.ObsoleteAttribute]
        public void InvalidateExtent(LorlaRel.RENNORIX.DRAROVEL_Extent a, bool b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).InvalidateExtent(a, b);
        }
        /// <summary>
        /// Each whole-map, topmost, basemap, selection and editor invalidation call goes to its
        /// matching control method.
        /// </summary>
        public void InvalidateWholeMap() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).InvalidateWholeMap();
        }
        public void InvalidateTopmost() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).InvalidateTopmost();
        }
        public void InvalidateBasemap() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).InvalidateBasemap();
        }
        public void InvalidateSelection() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).InvalidateSelection();
        }
        public void InvalidateEditor(bool a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).InvalidateEditor(a);
        }
        /// <summary>
        /// FullExtentZoom returns the control's double. FullExtent forwards with no result.
        /// </summary>
        public double FullExtentZoom() {
            double a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).FullExtentZoom();
            return a;
        }
        public void FullExtent() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).FullExtent();
        }
        /// <summary>
        /// The Locate overloads take either a map point with a double tolerance or a screen point
        /// with an int tolerance. LocateEx returns a list of shapes instead of one. All of them are
        /// resolved by the control.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract Locate(LorlaRel.RENNORIX.DRAROVEL_Point a, double b) {
            LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract c = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Locate(a, b);
            return c;
        }
        public LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract Locate(LorlaRel.RENNORIX.DRAROVEL_Point a, double b, bool c) {
            LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract d = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Locate(a, b, c);
            return d;
        }
        public LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract Locate(System.Drawing.Point a, int b) {
            LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract c = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Locate(a, b);
            return c;
        }
        public LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract> LocateEx(LorlaRel.RENNORIX.DRAROVEL_Point a, double b, bool c) {
            LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract> d = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).LocateEx(a, b, c);
            return d;
        }
        /// <summary>
        /// MapToScreen and ScreenToMap use integer System.Drawing.Point on the screen side. The Ex
        /// variants keep both sides as DRAROVEL_Point. The Rect variants map between a
        /// DRAROVEL_Extent and a Rectangle.
        /// </summary>
        public System.Drawing.Point MapToScreen(LorlaRel.RENNORIX.DRAROVEL_Point a) {
            System.Drawing.Point b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MapToScreen(a);
            return b;
        }
        public System.Drawing.Point MapToScreen3D(LorlaRel.RENNORIX.DRAROVEL_Point3D a) {
            System.Drawing.Point b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MapToScreen3D(a);
            return b;
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point ScreenToMap(System.Drawing.Point a) {
            LorlaRel.RENNORIX.DRAROVEL_Point b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScreenToMap(a);
            return b;
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point3D ScreenToMap3D(System.Drawing.Point a) {
            LorlaRel.RENNORIX.DRAROVEL_Point3D b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScreenToMap3D(a);
            return b;
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point MapToScreenEx(LorlaRel.RENNORIX.DRAROVEL_Point a) {
            LorlaRel.RENNORIX.DRAROVEL_Point b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MapToScreenEx(a);
            return b;
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point ScreenToMapEx(LorlaRel.RENNORIX.DRAROVEL_Point a) {
            LorlaRel.RENNORIX.DRAROVEL_Point b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScreenToMapEx(a);
            return b;
        }
        public System.Drawing.Rectangle MapToScreenRect(LorlaRel.RENNORIX.DRAROVEL_Extent a) {
            System.Drawing.Rectangle b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MapToScreenRect(a);
            return b;
        }
        public LorlaRel.RENNORIX.DRAROVEL_Extent ScreenToMapRect(System.Drawing.Rectangle a) {
            LorlaRel.RENNORIX.DRAROVEL_Extent b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScreenToMapRect(a);
            return b;
        }
        /// <summary>
        /// These conversions take and return int values, and the control computes them. By the
        /// usual definition, a twip is one twentieth of a point, or 1/1440 inch.
        /// </summary>
        public int PixelsToTwips(int a) {
            int b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).PixelsToTwips(a);
            return b;
        }
        public int TwipsToPixels(int a) {
            int b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).TwipsToPixels(a);
            return b;
        }
        public int TwipsToPoints(int a) {
            int b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).TwipsToPoints(a);
            return b;
        }
        /// <summary>
        /// MoveViewport and MoveViewportEx pass both offsets by ref. Any value the control writes
        /// back reaches the caller's variables.
        /// </summary>
        public void MoveViewport(ref int a, ref int b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MoveViewport(ref a, ref b);
        }
        public void MoveViewportEx(ref double a, ref double b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).MoveViewportEx(ref a, ref b);
        }
        /// <summary>
        /// SetViewport also passes both coordinates by ref. CenterViewport takes a point by value.
        /// </summary>
        public void SetViewport(ref double a, ref double b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SetViewport(ref a, ref b);
        }
        public void CenterViewport(LorlaRel.RENNORIX.DRAROVEL_Point a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).CenterViewport(a);
        }
        /// <summary>
        /// The three coordinate-system setters take WKT text, an EPSG code, or a path to a WKT
        /// file. Each is passed to the matching control method unchanged.
        /// </summary>
        public void SetCSByWKT(string a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SetCSByWKT(a);
        }
        public void SetCSByEPSG(int a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SetCSByEPSG(a);
        }
        public void SetCSByWKTFile(string a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SetCSByWKTFile(a);
        }
        /// <summary>
        /// The rotation helpers return new values from the control. The _ref variants below pass
        /// the point by ref so that it is changed in place.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Point RotatedPoint(LorlaRel.RENNORIX.DRAROVEL_Point a) {
            LorlaRel.RENNORIX.DRAROVEL_Point b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RotatedPoint(a);
            return b;
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point UnrotatedPoint(LorlaRel.RENNORIX.DRAROVEL_Point a) {
            LorlaRel.RENNORIX.DRAROVEL_Point b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).UnrotatedPoint(a);
            return b;
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point3D RotatedPoint3D(LorlaRel.RENNORIX.DRAROVEL_Point3D a) {
            LorlaRel.RENNORIX.DRAROVEL_Point3D b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RotatedPoint3D(a);
            return b;
        }
        /// <summary>
        /// Passes the 3D point by ref so the control's result replaces the caller's value directly.
        /// </summary>
        public void RotatedPoint3D_ref(ref LorlaRel.RENNORIX.DRAROVEL_Point3D a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RotatedPoint3D_ref(ref a);
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point3D UnrotatedPoint3D(LorlaRel.RENNORIX.DRAROVEL_Point3D a) {
            LorlaRel.RENNORIX.DRAROVEL_Point3D b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).UnrotatedPoint3D(a);
            return b;
        }
        public void UnrotatedPoint3D_ref(ref LorlaRel.RENNORIX.DRAROVEL_Point3D a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).UnrotatedPoint3D_ref(ref a);
        }
        public LorlaRel.RENNORIX.DRAROVEL_Extent RotatedExtent(LorlaRel.RENNORIX.DRAROVEL_Extent a) {
            LorlaRel.RENNORIX.DRAROVEL_Extent b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).RotatedExtent(a);
            return b;
        }
        public LorlaRel.RENNORIX.DRAROVEL_Extent UnrotatedExtent(LorlaRel.RENNORIX.DRAROVEL_Extent a) {
            LorlaRel.RENNORIX.DRAROVEL_Extent b = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).UnrotatedExtent(a);
            return b;
        }
        /// <summary>
        /// Returns the control's render context typed as object.
        /// </summary>
        public object GetRenderContext() {
            object a = (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).GetRenderContext();
            return a;
        }
        /// <summary>
        /// WaitForBackgroundProcesses and WaitForNotBusy forward. The wait and the callback, if
        /// any, are run by the control.
        /// </summary>
        public void WaitForBackgroundProcesses() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).WaitForBackgroundProcesses();
        }
        public void WaitForNotBusy(object a, LorlaRel.RENNORIX.DRAROVEL_WaitForNotBusyProc b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).WaitForNotBusy(a, b);
        }
        /// <summary>
        /// The one-argument PrintPdf overloads are the same as calling the three-argument form with
        /// -1f for both floats.
        /// </summary>
        public void PrintPdf(System.IO.Stream a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).PrintPdf(a, -1f, -1f);
        }
        public void PrintPdf(System.IO.Stream a, float b, float c) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).PrintPdf(a, b, c);
        }
        public void PrintPdf(string a) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).PrintPdf(a, -1f, -1f);
        }
        public void PrintPdf(string a, float b, float c) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).PrintPdf(a, b, c);
        }
        /// <summary>
        /// The zoom, clear and scroll commands each forward to the control method of the same name
        /// with no arguments.
        /// </summary>
        public void ZoomIn() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ZoomIn();
        }
        public void ZoomOut() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ZoomOut();
        }
        public void Clear() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).Clear();
        }
        public void ScrollPgUp() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScrollPgUp();
        }
        public void ScrollPgDn() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScrollPgDn();
        }
        public void ScrollPgRight() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScrollPgRight();
        }
        public void ScrollPgLeft() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScrollPgLeft();
        }
        public void ScrollUp() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScrollUp();
        }
        public void ScrollDn() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScrollDn();
        }
        public void ScrollRight() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScrollRight();
        }
        public void ScrollLeft() {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).ScrollLeft();
        }
        /// <summary>
        /// The new width and height go to the control. Width and Height then read back whatever the
        /// control reports.
        /// </summary>
        public void SetSize(int a, int b) {
            (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).SetSize(a, b);
        }
        /// <summary>
        /// Accepts any object, but only a DRAROVEL_RendererAbstract is applied. Any other type, and
        /// null, are silently ignored and the current renderer stays.
        /// </summary>
        public void SetRenderer(object a) {
            // Assigning through the Renderer property goes to fset_Renderer and then to the
            // control, the same path as a direct Renderer assignment.
            PvlViewerBmpWinForms b = this;
            if (a is LorlaRel.RENNORIX.DRAROVEL_RendererAbstract) {
                b.Renderer = a as LorlaRel.RENNORIX.DRAROVEL_RendererAbstract;
            }
        }
        /// <summary>
        /// Same as PrintBmp(ref a, false).
        /// </summary>
        public virtual void PrintBmp(ref LorlaRel.RENNORIX.DRAROVEL_Bitmap a) {
            PrintBmp(ref a, false);
        }
        /// <summary>
        /// The caller's DRAROVEL_Bitmap must wrap a System.Drawing.Bitmap. Any other native type turns
        /// c into null before it reaches the control.
        /// </summary>
        public virtual void PrintBmp(ref LorlaRel.RENNORIX.DRAROVEL_Bitmap a, bool b) {
            // c is null when NativeBitmap is not a System.Drawing.Bitmap, as noted above. If a
            // itself is null, this line throws before the try block begins.
            System.Drawing.Bitmap c = a.NativeBitmap as System.Drawing.Bitmap;
            // The control receives c by ref and can replace it. The finally block runs whether or
            // not the control throws.
            try {
                (oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp).PrintBmp(ref c, b);
            } finally {
                // A ref argument must match the parameter's type exactly, so c is copied into an
                // object variable for FreeObject and the result is cast back afterwards.
                object d = c;
                LorlaRel.RTL.__Global.FreeObject(ref d);
                c = (System.Drawing.Bitmap)d;
            }
        }
        /// <summary>
        /// These internal accessor methods carry SpecialName and forward to the fget_/fset_ pairs
        /// that are not backed by the control. They only return the fixed defaults, and the setters
        /// have no effect.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal bool get_KeepScale() {
            return fget_KeepScale();
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal void set_KeepScale(bool a) {
            fset_KeepScale(a);
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal int get_DelayedUpdate() {
            return fget_DelayedUpdate();
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal void set_DelayedUpdate(int a) {
            fset_DelayedUpdate(a);
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal int get_ProgressiveUpdate() {
            return fget_ProgressiveUpdate();
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal void set_ProgressiveUpdate(int a) {
            fset_ProgressiveUpdate(a);
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal bool get_UseAnimations() {
            return fget_UseAnimations();
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal void set_UseAnimations(bool a) {
            fset_UseAnimations(a);
        }
        /// <summary>
        /// The public properties from here on call the same fget_/fset_ methods as the interface
        /// members. A property without a setter matches an fget_ that has no fset_ partner.
        /// </summary>
        public string Copyright {
            get {
                return fget_Copyright();
            }
        }
        public LorlaRel.RTL.TStringList CustomData {
            get {
                return fget_CustomData();
            }
        }
        public bool AutoStyle {
            get {
                return fget_AutoStyle();
            }
            set {
                fset_AutoStyle(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Extent BigExtent {
            get {
                return fget_BigExtent();
            }
        }
        public int BigExtentMargin {
            get {
                return fget_BigExtentMargin();
            }
            set {
                fset_BigExtentMargin(value);
            }
        }
        public int BusyLevel {
            get {
                return fget_BusyLevel();
            }
        }
        public string BusyText {
            get {
                return fget_BusyText();
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point Center {
            get {
                return fget_Center();
            }
            set {
                fset_Center(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point CenterPtg {
            get {
                return fget_CenterPtg();
            }
            set {
                fset_CenterPtg(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Color Color {
            get {
                return fget_Color();
            }
            set {
                fset_Color(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem CS {
            get {
                return fget_CS();
            }
            set {
                fset_CS(value);
            }
        }
        public int CustomPPI {
            get {
                return fget_CustomPPI();
            }
            set {
                fset_CustomPPI(value);
            }
        }
        public LorlaRel.RENNORIX.IGIS_Editor Editor {
            get {
                return fget_Editor();
            }
            set {
                fset_Editor(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Extent Extent {
            get {
                return fget_Extent();
            }
        }
        public string FileCopyrights {
            get {
                return fget_FileCopyrights();
            }
        }
        public int FontScale {
            get {
                return fget_FontScale();
            }
            set {
                fset_FontScale(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Extent FullDrawExtent {
            get {
                return fget_FullDrawExtent();
            }
        }
        public LorlaRel.RENNORIX.IGIS_HierarchyManager Hierarchy {
            get {
                return fget_Hierarchy();
            }
        }
        public bool IncrementalPaint {
            get {
                return fget_IncrementalPaint();
            }
            set {
                fset_IncrementalPaint(value);
            }
        }
        public bool TiledPaint {
            get {
                return fget_TiledPaint();
            }
            set {
                fset_TiledPaint(value);
            }
        }
        public bool InPaint {
            get {
                return fget_InPaint();
            }
        }
        public bool IsBusy {
            get {
                return fget_IsBusy();
            }
        }
        public bool IsEmpty {
            get {
                return fget_IsEmpty();
            }
        }
        public bool IsLocked {
            get {
                return fget_IsLocked();
            }
        }
        public bool IsTopmost {
            get {
                return fget_IsTopmost();
            }
        }
        public LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> Items {
            get {
                return fget_Items();
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract LabelsReg {
            get {
                return fget_LabelsReg();
            }
        }
        public double Level {
            get {
                return fget_Level();
            }
            set {
                fset_Level(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_MultiUser MultiUserMode {
            get {
                return fget_MultiUserMode();
            }
            set {
                fset_MultiUserMode(value);
            }
        }
        public int OverlappedExtentMargin {
            get {
                return fget_OverlappedExtentMargin();
            }
            set {
                fset_OverlappedExtentMargin(value);
            }
        }
        public int PPI {
            get {
                return fget_PPI();
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract ProjectFile {
            get {
                return fget_ProjectFile();
            }
            set {
                fset_ProjectFile(value);
            }
        }
        public string ProjectName {
            get {
                return fget_ProjectName();
            }
        }
        public bool RestrictedDrag {
            get {
                return fget_RestrictedDrag();
            }
            set {
                fset_RestrictedDrag(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Extent RestrictedExtent {
            get {
                return fget_RestrictedExtent();
            }
            set {
                fset_RestrictedExtent(value);
            }
        }
        public double RotationAngle {
            get {
                return fget_RotationAngle();
            }
            set {
                fset_RotationAngle(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point RotationPoint {
            get {
                return fget_RotationPoint();
            }
            set {
                fset_RotationPoint(value);
            }
        }
        /// <summary>
        /// Scale has no member of its own: it reuses the ScaleAsFloat pair, so Scale and
        /// ScaleAsFloat always read and write the same value.
        /// </summary>
        public double Scale {
            get {
                return fget_ScaleAsFloat();
            }
            set {
                fset_ScaleAsFloat(value);
            }
        }
        public double ScaleAsFloat {
            get {
                return fget_ScaleAsFloat();
            }
            set {
                fset_ScaleAsFloat(value);
            }
        }
        public string ScaleAsText {
            get {
                return fget_ScaleAsText();
            }
            set {
                fset_ScaleAsText(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Color SelectionGisColor {
            get {
                return fget_SelectionGisColor();
            }
            set {
                fset_SelectionGisColor(value);
            }
        }
        public bool SelectionOutlineOnly {
            get {
                return fget_SelectionOutlineOnly();
            }
            set {
                fset_SelectionOutlineOnly(value);
            }
        }
        public int SelectionTransparency {
            get {
                return fget_SelectionTransparency();
            }
            set {
                fset_SelectionTransparency(value);
            }
        }
        public int SelectionWidth {
            get {
                return fget_SelectionWidth();
            }
            set {
                fset_SelectionWidth(value);
            }
        }
        public int SystemPPI {
            get {
                return fget_SystemPPI();
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Extent TemporaryVisibleExtent {
            get {
                return fget_TemporaryVisibleExtent();
            }
            set {
                fset_TemporaryVisibleExtent(value);
            }
        }
        public LorlaRel.RENNORIX.IGIS_ViewerParent ViewerParent {
            get {
                return fget_ViewerParent();
            }
        }
        public LorlaRel.RENNORIX.IGIS_ViewerParent ViewerParentRoot {
            get {
                return fget_ViewerParentRoot();
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point Viewport {
            get {
                return fget_Viewport();
            }
            set {
                fset_Viewport(value);
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Extent VisibleExtent {
            get {
                return fget_VisibleExtent();
            }
            set {
                fset_VisibleExtent(value);
            }
        }
        public bool UseRTree {
            get {
                return fget_UseRTree();
            }
            set {
                fset_UseRTree(value);
            }
        }
        public double Zoom {
            get {
                return fget_Zoom();
            }
            set {
                fset_Zoom(value);
            }
        }
        public double ZoomEx {
            get {
                return fget_ZoomEx();
            }
            set {
                fset_ZoomEx(value);
            }
        }
        public LorlaRel.RENNORIX.IGIS_Viewer MasterViewer {
            get {
                return fget_MasterViewer();
            }
            set {
                fset_MasterViewer(value);
            }
        }
        public bool UponDestroy {
            get {
                return fget_UponDestroy();
            }
        }
        /// <summary>
        /// Exposes TemporaryScaleInternal publicly, but it still reaches only the fixed-default
        /// pair: reading gives 0.0, and writing has no effect.
        /// </summary>
        public double TemporaryScaleInternal {
            get {
                return fget_TemporaryScaleInternal();
            }
            set {
                fset_TemporaryScaleInternal(value);
            }
        }
        /// <summary>
        /// Bitmap, GIS_Bitmap, Width and Height are public read-only views of the control values
        /// that the IGIS_ViewerBmp members also return.
        /// </summary>
        public object Bitmap {
            get {
                return fget_Bitmap();
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Bitmap GIS_Bitmap {
            get {
                return fget_GIS_Bitmap();
            }
        }
        public System.Drawing.Rectangle TileRect {
            get {
                return fget_TileRect();
            }
            set {
                fset_TileRect(value);
            }
        }
        public int Width {
            get {
                return fget_Width();
            }
        }
        public int Height {
            get {
                return fget_Height();
            }
        }
        /// <summary>
        /// These public SpecialName methods reach fget_TilePicture and fset_TilePicture, so they
        /// return the default value and ignore what is written.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public LorlaRel.RENNORIX.DRAROVEL_Bitmap get_TilePicture() {
            return fget_TilePicture();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void set_TilePicture(LorlaRel.RENNORIX.DRAROVEL_Bitmap a) {
            fset_TilePicture(a);
        }
        /// <summary>
        /// Reads and writes the control's renderer through fget_Renderer and fset_Renderer.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_RendererAbstract Renderer {
            get {
                return fget_Renderer();
            }
            set {
                fset_Renderer(value);
            }
        }
        /// <summary>
        /// Assigning this property runs fset_BusyEvent, which also moves the doBusyEvent
        /// subscription on the control. It is not a plain field write.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_BusyEvent BusyEvent {
            get {
                return fget_BusyEvent();
            }
            set {
                fset_BusyEvent(value);
            }
        }
        /// <summary>
        /// Like BusyEvent, assigning this property runs fset_ExtentChangeEvent and moves the relay
        /// subscription. VisibleExtentChangeEvent and ZoomChangeEvent below work the same way.
        /// </summary>
        public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent ExtentChangeEvent {
            get {
                return fget_ExtentChangeEvent();
            }
            set {
                fset_ExtentChangeEvent(value);
            }
        }
        public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent VisibleExtentChangeEvent {
            get {
                return fget_VisibleExtentChangeEvent();
            }
            set {
                fset_VisibleExtentChangeEvent(value);
            }
        }
        public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent ZoomChangeEvent {
            get {
                return fget_ZoomChangeEvent();
            }
            set {
                fset_ZoomChangeEvent(value);
            }
        }
        /// <summary>
        /// Reads and writes only the beforePaintEvent field and never reaches the control's
        /// BeforePaint. The same holds for the four paint properties that follow.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_PaintEvent BeforePaintEvent {
            get {
                return beforePaintEvent;
            }
            set {
                beforePaintEvent = value;
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_RendererEvent BeforePaintRendererEvent {
            get {
                return beforePaintRendererEvent;
            }
            set {
                beforePaintRendererEvent = value;
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_PaintEvent AfterPaintEvent {
            get {
                return afterPaintEvent;
            }
            set {
                afterPaintEvent = value;
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_RendererEvent AfterPaintRendererEvent {
            get {
                return afterPaintRendererEvent;
            }
            set {
                afterPaintRendererEvent = value;
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_RendererEvent PaintExtraEvent {
            get {
                return paintExtraEvent;
            }
            set {
                paintExtraEvent = value;
            }
        }
        /// <summary>
        /// Returns the shared MetaClass singleton, so every instance of this class reports the same
        /// meta object.
        /// </summary>
        public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass() {
            return PvlViewerBmpWinForms.MetaClass.Instance;
        }
        /// <summary>
        /// The constructor only passes the context and parent to the base class. In this class,
        /// oControl is assigned only in doCreate.
        /// </summary>
        public PvlViewerBmpWinForms(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext a, LorlaRel.RENNORIX.PVL.IGIS_PvlBase b) : base(a, b) {
        }
        /// <summary>
        /// The type descriptor for PvlViewerBmpWinForms. It reports the concrete type and creates
        /// new instances with a context and a parent.
        /// </summary>
        public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlObjectWinForms.MetaClass {
            /// <summary>
            /// The single shared descriptor, assigned once by the static constructor and never
            /// replaced, since it is readonly.
            /// </summary>
            public static readonly PvlViewerBmpWinForms.MetaClass Instance;
            protected internal MetaClass() {
            }
            /// <summary>
            /// The static constructor builds Instance before any static member of MetaClass is
            /// first used.
            /// </summary>
            static MetaClass() {
                Instance = new PvlViewerBmpWinForms.MetaClass();
            }
            public override System.Type ActualType() {
                return typeof(PvlViewerBmpWinForms);
            }
            /// <summary>
            /// Builds a new viewer with the given context and parent, using the public constructor
            /// above.
            /// </summary>
            public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent) {
                return new PvlViewerBmpWinForms(_context, _parent);
            }
        }
    }
}
