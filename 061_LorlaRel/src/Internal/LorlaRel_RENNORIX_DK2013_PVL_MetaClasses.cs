using System;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RTL;
namespace Internal {
#if SECOND_COPY // second copy of PvlSVGListWinForms, built from src/Internal/Q5.cs (that one also raises OnChange)
internal class PvlSVGListWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlSVGList {
private LorlaRel.RENNORIX.DRAROVEL_SymbolLibrarySVG oSymbolLibrary;
private LorlaRel.RTL.TStringList oItems;
private System.Windows.Forms.ImageList oImageList;
private LorlaRel.RENNORIX.DRAROVEL_Color colorText;
private LorlaRel.RENNORIX.DRAROVEL_Color colorBackground;
protected internal override void doCreate(
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext context) {
PvlSVGListWinForms self = this;
oControl = new
System.Windows.Forms.ListView();
((System.Windows.Forms.ListView)
oControl).BorderStyle = System.Windows.Forms.BorderStyle.None;
((System.Windows.Forms.ListView)
oControl).MultiSelect = false;
// The symbol library is opened for browsing before any preview or caption is requested from it in
// ItemsAdd.
oSymbolLibrary = LorlaRel.RENNORIX.DRAROVEL_SymbolLibrarySVG.Handle;
oSymbolLibrary.OpenForBrowsing();
oImageList = new System.Windows.Forms.ImageList();
System.Drawing.Size imageSize = oImageList.ImageSize;
// The image height is the 64-pixel base times the canvas scale and the GUI scale, rounded. For
// example, 64 * 1.5 * 1.0 = 96 pixels. PPIFix is not applied here, but ItemsClear does apply it.
imageSize.Height = ((int)(LorlaRel.RTL.__Global.RoundS((float)((64 * oContext.CanvasScale) * LorlaRel.RENNORIX.__Global.GUIScale))));
oImageList.ImageSize = imageSize;
// Size is a struct, so the copy is read back after each assignment and the edited dimension is
// written back in full. Editing oImageList.ImageSize.Width in place would not compile.
imageSize = oImageList.ImageSize;
imageSize.Width = ((int)(LorlaRel.RTL.__Global.RoundS((float)((64 * oContext.CanvasScale) * LorlaRel.RENNORIX.__Global.GUIScale))));
oImageList.ImageSize = imageSize;
((System.Windows.Forms.Control)oControl).Parent = ((System.Windows.Forms.Control)context.NativeParent);
((System.Windows.Forms.ListView)oControl).LargeImageList
= oImageList;
((System.Windows.Forms.ListView)oControl).View =
System.Windows.Forms.View.LargeIcon;
((System.Windows.Forms.ListView)oControl).Width = self.fget_Width();
((System.Windows.Forms.ListView)oControl).Height = self.fget_Height();
// The text and background colours are taken from the system Window colours when the control is
// created. They are not recomputed here when system colours change.
self.updateColors();
}
protected internal override void doDestroy() {
object obj;
// FreeObject takes a ref object, so each field is routed through a local and written back. This
// leaves the field holding whatever FreeObject puts into the reference.
obj = oControl;
LorlaRel.RTL.__Global.FreeObject(ref
obj);
oControl = ((System.Windows.Forms.ListView)obj);
obj = oImageList;
LorlaRel.RTL.__Global.FreeObject(ref
obj);
oImageList = ((System.Windows.Forms.ImageList)obj);
// The list view and the image list are released before the base teardown runs.
base.doDestroy();
}
internal void updateColors() {
colorText =
LorlaRel.RTL.__Global.GISColor(System.Drawing.SystemColors.WindowText);
colorBackground =
LorlaRel.RTL.__Global.GISColor(System.Drawing.SystemColors.Window);
}
protected internal LorlaRel.RTL.TList<string>
fget_ItemList() {
int index;
LorlaRel.RTL.TList<string> list =
new LorlaRel.RTL.TList<string>();
// Both bounds come from Items.Count, so an empty list gives last = -1, the guard skips the loop,
// and an empty list is returned rather than null.
int last = ((System.Windows.Forms.ListView)
oControl).Items.Count - 1;
index = 0;
if (index <= last) {
// The bound is raised past the last index so the loop can use an exit test of index == last and
// still read the final item. With 3 items, last goes from 2 to 3 and indices 0, 1 and 2 are read.
last++;
do {
list.Add(((System.Windows.Forms.ListView)
oControl).Items[index].Name);
index = index + 1;
} while (!(index == last));
}
return list;
}
LorlaRel.RTL.TList<string> LorlaRel.RENNORIX.PVL.IGIS_PvlListBox.fget_ItemList()
{
return this.fget_ItemList();
}
protected internal int fget_ItemsCount() {
int count =
((System.Windows.Forms.ListView) oControl).Items.Count;
return count;
}
int LorlaRel.RENNORIX.PVL.IGIS_PvlListBox.fget_ItemsCount() {
return
this.fget_ItemsCount();
}
protected internal string fget_Item(
int index) {
string item;
item = null;
// Only negative indices are screened and give null. An index at or above the count still reaches
// the Items indexer, which throws.
if (index >= 0)
{
item =
((System.Windows.Forms.ListView)
oControl).Items[index].Name;
}
return item;
}
string LorlaRel.RENNORIX.PVL.IGIS_PvlListBox.fget_Item(int index) {
return
this.fget_Item(index);
}
protected internal LorlaRel.RTL.TList<string>
fget_SelectedItems() {
LorlaRel.RTL.TList<string> selectedItems;
selectedItems = null;
return
selectedItems;
}
LorlaRel.RTL.TList<string>
LorlaRel.RENNORIX.PVL.IGIS_PvlListBox.fget_SelectedItems() {
return
this.fget_SelectedItems();
}
protected internal bool fget_Multiselect() {
bool
multiselect;
multiselect = false;
return multiselect;
}
bool LorlaRel.RENNORIX.PVL.IGIS_PvlListBox.fget_Multiselect() {
return
this.fget_Multiselect();
}
protected internal void fset_Multiselect(
bool value) {
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlListBox.fset_Multiselect(
bool value) {
this.fset_Multiselect( value);
}
protected internal bool
fget_Selected(int index) {
bool selected;
selected = false;
return selected;
}
bool LorlaRel.RENNORIX.PVL.IGIS_PvlListBox.fget_Selected(int index) {
return
this.fget_Selected(index);
}
protected internal void fset_Selected(int index, bool
value) {
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlListBox.fset_Selected(int index, bool value) {
this.fset_Selected( index, value);
}
protected internal int fget_ItemIndex() {
// The result is -1 when nothing is selected. Otherwise it is the first selected item's index;
// MultiSelect is off, so there is at most one.
int itemIndex = -1;
if (((System.Windows.Forms.ListView)
oControl).SelectedItems.Count > 0) {
itemIndex =
((System.Windows.Forms.ListView)
oControl).SelectedItems[0].Index;
}
return itemIndex;
}
int LorlaRel.RENNORIX.PVL.IGIS_PvlListBox.fget_ItemIndex() {
return
this.fget_ItemIndex();
}
protected internal void fset_ItemIndex(
int index) {
((System.Windows.Forms.ListView)
oControl).FocusedItem =
((System.Windows.Forms.ListView)
oControl).Items[index];
((System.Windows.Forms.ListView)
oControl).Items[index].Selected = true;
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlListBox.fset_ItemIndex(int index) {
this.fset_ItemIndex( index);
}
public void BeginUpdate() {
((System.Windows.Forms.ListView)
oControl).BeginUpdate();
}
public void EndUpdate() {
((System.Windows.Forms.ListView)
oControl).EndUpdate();
}
public void ItemsClear() {
((System.Windows.Forms.ListView)
oControl).Items.Clear();
// Items and images are cleared together because ItemsAdd links each item to its image by index. If
// only one were cleared, new items would point at the wrong previews.
oImageList.Images.Clear();
oContext.Refresh();
// The icon size is recomputed on every clear, now with PPIFix included, so it follows the current
// DPI and scale. For example, 64 * 1.0 * 1.25 * 1.0 = 80 pixels. ImageList.ImageSize is best
// changed while the list is empty, which is why this runs after Images.Clear.
int size =
((int)(LorlaRel.RTL.__Global.RoundS((float)(((64 *
oContext.CanvasScale) * oContext.PPIFix) * LorlaRel.RENNORIX.__Global.GUIScale))));
System.Drawing.Size imageSize = oImageList.ImageSize;
imageSize.Height = ((int)LorlaRel.RTL.__Global.RoundS((float)(size)));
oImageList.ImageSize = imageSize;
imageSize = oImageList.ImageSize;
imageSize.Width = ((int)LorlaRel.RTL.__Global.RoundS((float)(size)));
oImageList.ImageSize = imageSize;
}
public void ItemsAdd(
string name) {
// The context is refreshed before oContext.PPI is read, so the preview is rendered at the current
// resolution.
oContext.Refresh();
// The preview is requested at the image list's current height, so it matches the cell size set by
// doCreate or by the last ItemsClear.
System.Drawing.Bitmap preview =
(System.Drawing.Bitmap)(oSymbolLibrary.GetPreview(name,
oContext.PPI, oImageList.ImageSize.Height).NativeBitmap);
oImageList.Images.Add(((System.Drawing.Image)preview));
oImageList.Images[oImageList.Images.Count - 1].ToString();
((System.Windows.Forms.ListView)oControl).Items.Add(name,
oSymbolLibrary.GetCaption(name), oImageList.Images.Count - 1);
}
public override void SetFocus() {
((System.Windows.Forms.ListView)
oControl).Focus();
}
public override void DoRedraw() {
}
public override
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass() {
return
PvlSVGListWinForms.MetaClass.Instance;
}
public PvlSVGListWinForms(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent) : base(_context, _parent){
}
public class MetaClass :
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass {
public static readonly
PvlSVGListWinForms.MetaClass Instance;
protected internal MetaClass() : base(){
}
static MetaClass() {
Instance = new
Internal.PvlSVGListWinForms.MetaClass();
}
public override Type ActualType() {
return typeof(PvlSVGListWinForms);
}
public override object @new(
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent)
{
return new PvlSVGListWinForms(_context,
_parent);
}
}
} // class
#endif
#if SECOND_COPY // second copy of PvlControl3DWinForms, built from src/Internal/PvlControl3DWinForms.cs (that one also frees the viewer wrapper and sets GIS_Viewer and RightToLeftFromTranslation itself)
internal class PvlControl3DWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms,
LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D {
private
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd oViewer;
protected internal override void doCreate(
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext context) {
oControl = new
LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D();
((System.Windows.Forms.Control)oControl).Parent =
((System.Windows.Forms.Control)context.NativeParent);
}
protected internal override void
doDestroy() {
object obj;
// Only the linked viewer wrapper is freed here. The native 3D control is left to base.doDestroy.
obj = oViewer;
LorlaRel.RTL.__Global.FreeObject(ref obj);
oViewer
= ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd)obj);
base.doDestroy();
}
protected internal void
fset_GIS_Viewer(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd viewer) {
oViewer =
viewer;
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).GIS_Viewer =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd)(oViewer.NativeControl));
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fset_GIS_Viewer(
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd viewer) {
this.fset_GIS_Viewer( viewer);
}
protected internal
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd fget_GIS_Viewer() {
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd viewer;
viewer = oViewer;
return
viewer;
}
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd
LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fget_GIS_Viewer() {
return
this.fget_GIS_Viewer();
}
protected internal void fset_AutosizeEx(
bool value) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).AutoSize = value;
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fset_AutosizeEx(
bool value) {
this.fset_AutosizeEx( value);
}
protected internal bool fget_AutosizeEx()
{
bool autoSize;
autoSize =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).AutoSize;
return
autoSize;
}
bool LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fget_AutosizeEx() {
return
this.fget_AutosizeEx();
}
protected internal void fset_Mode(
LorlaRel.RENNORIX.DRAROVEL_Viewer3DMode mode) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Mode
= mode;
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fset_Mode(
LorlaRel.RENNORIX.DRAROVEL_Viewer3DMode mode) {
this.fset_Mode( mode);
}
protected internal LorlaRel.RENNORIX.DRAROVEL_Viewer3DMode fget_Mode() {
LorlaRel.RENNORIX.DRAROVEL_Viewer3DMode mode =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Mode;
return
mode;
}
LorlaRel.RENNORIX.DRAROVEL_Viewer3DMode
LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fget_Mode() {
return
this.fget_Mode();
}
protected internal void fset_Options(
int flags) {
// Each bit of the toolkit's flags maps to one DRAROVEL_Control3DOption member. Bit 1 is NoOptions,
// then bits 2 through 256 are ShowNavigation, ShowCoordinates, ShowReferencePoint, ShowLights,
// ShowFrameModes, ShowScalings, ShowFloods and ShowWalls. Bits above 256 are dropped. For example,
// flags 6 gives ShowNavigation | ShowCoordinates.
LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption options = new
LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption();
LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption noOptions;
noOptions =
default(LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption);
options = noOptions;
if ((1 & flags) != 0)
{
options |=
LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.NoOptions;
}
if ((2 & flags)
!= 0) {
options |=
LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowNavigation;
}
if ((4 &
flags) != 0) {
options |=
LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowCoordinates;
}
if ((8 & flags)
!= 0) {
options |=
LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowReferencePoint;
}
if ((16 & flags) != 0) {
options |=
LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowLights;
}
if ((32 & flags) != 0) {
options |=
LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowFrameModes;
}
if ((64 & flags) != 0) {
options |= LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowScalings;
}
if ((128 & flags) != 0) {
options |= LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowFloods;
}
if ((256 & flags) != 0) {
options |= LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption.ShowWalls;
}
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Options
= options;
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fset_Options(
int flags) {
this.fset_Options( flags);
}
protected internal int fget_Options() {
int flags, noFlags;
noFlags = 0; flags =
noFlags;
// The reverse mapping tests the enum's raw integer value against the same bit values, so the round
// trip depends on the enum members having numeric values equal to these bits.
if ((1 & (int)((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Options) != 0) {
flags |= 1;
}
if ((2 &
(int)((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Options) != 0) {
flags |= 2;
}
if ((4 & (int)((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Options) != 0) {
flags |= 4;
}
if ((8 & (int)((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Options) != 0) {
flags |= 8;
}
if ((16 & (int)((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Options) != 0) {
flags |= 16;
}
if ((32 & (int)((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Options) != 0) {
flags |= 32;
}
if ((64 & (int)((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Options) != 0) {
flags |= 64;
}
if ((128 & (int)((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Options) != 0) {
flags |= 128;
}
if ((256 &
(int)((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).Options) != 0) {
flags |= 256;
}
return flags;
}
int LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fget_Options() {
return
this.fget_Options();
}
protected internal void
fset_RightToLeftFromTranslation(bool value) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).RightToLeftFromTranslation
= value;
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fset_RightToLeftFromTranslation(
bool value) {
this.fset_RightToLeftFromTranslation( value);
}
protected internal bool
fget_RightToLeftFromTranslation() {
bool fromTranslation;
fromTranslation =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).RightToLeftFromTranslation;
return
fromTranslation;
}
bool
LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fget_RightToLeftFromTranslation() {
return
this.fget_RightToLeftFromTranslation();
}
protected internal void fset_RightToLeft(
bool value) {
// Only Yes and No are ever written. When reading back, anything other than Yes, including Inherit,
// is reported as false.
if (value) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).RightToLeft
=
System.Windows.Forms.RightToLeft.Yes;
} else {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).RightToLeft =
System.Windows.Forms.RightToLeft.No;
}
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fset_RightToLeft(
bool value) {
this.fset_RightToLeft( value);
}
protected internal bool
fget_RightToLeft() {
bool rightToLeft;
rightToLeft =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).RightToLeft
==
System.Windows.Forms.RightToLeft.Yes;
return rightToLeft;
}
bool
LorlaRel.RENNORIX.PVL.IGIS_PvlControl3D.fget_RightToLeft() {
return
this.fget_RightToLeft();
}
public void SubscribedEvent(object sender, int
eventType, object args) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D)oControl).SubscribedEvent(sender,
eventType,
args);
}
public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass
GetMetaClass() {
return
PvlControl3DWinForms.MetaClass.Instance;
}
public PvlControl3DWinForms(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent) : base(_context, _parent){
}
public
class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass {
public
static readonly PvlControl3DWinForms.MetaClass Instance;
protected internal MetaClass() :
base(){
}
static MetaClass() {
Instance = new Internal.PvlControl3DWinForms.MetaClass();
}
public override Type ActualType() {
return typeof(PvlControl3DWinForms);
}
public override object @new(
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent)
{
return new PvlControl3DWinForms(_context,
_parent);
}
}
} // class
#endif
internal class PvlControlAttributesWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms,
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes {
protected internal override void
doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext context) {
oControl = new
LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes();
((System.Windows.Forms.Control)oControl).Parent =
((System.Windows.Forms.Control)context.NativeParent);
}
/// <summary>
/// Teardown is empty and does not call base.doDestroy, unlike the other two wrappers.
/// </summary>
protected internal override void
doDestroy() {
}
internal float fget_FieldNameColumnWidth() {
float width;
width =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).FieldNameColumnWidth;
return
width;
}
float
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fget_FieldNameColumnWidth() {
return
this.fget_FieldNameColumnWidth();
}
internal void
fset_FieldNameColumnWidth(float width) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).FieldNameColumnWidth
= ((int)(LorlaRel.RTL.__Global.RoundS(width)));
}
void
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fset_FieldNameColumnWidth(
float width) {
this.fset_FieldNameColumnWidth( width);
}
internal
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAttibutesLayoutType fget_LayoutType() {
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAttibutesLayoutType layoutType;
// Any native layout other than OneColumn is reported as TwoColumns.
if
(((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).LayoutType ==
LorlaRel.RENNORIX.WinForms.DRAROVEL_LayoutType.OneColumn) {
layoutType
=
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAttibutesLayoutType.OneColumn;
} else {
layoutType = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAttibutesLayoutType.TwoColumns;
}
return layoutType;
}
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAttibutesLayoutType
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fget_LayoutType() {
return
this.fget_LayoutType();
}
internal void fset_LayoutType(
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAttibutesLayoutType layoutType) {
if (layoutType ==
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAttibutesLayoutType.OneColumn) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).LayoutType
= LorlaRel.RENNORIX.WinForms.DRAROVEL_LayoutType.OneColumn;
} else {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).LayoutType =
LorlaRel.RENNORIX.WinForms.DRAROVEL_LayoutType.TwoColumns;
}
}
void
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fset_LayoutType(
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAttibutesLayoutType layoutType) {
this.fset_LayoutType( layoutType);
}
internal bool fget_RightToLeft() {
bool rightToLeft;
rightToLeft =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).RightToLeft ==
System.Windows.Forms.RightToLeft.Yes;
return
rightToLeft;
}
bool
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fget_RightToLeft() {
return
this.fget_RightToLeft();
}
internal void fset_RightToLeft(
bool value) {
if (value) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).RightToLeft
= System.Windows.Forms.RightToLeft.Yes;
} else {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).RightToLeft =
System.Windows.Forms.RightToLeft.No;
}
}
void
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fset_RightToLeft(
bool value) {
this.fset_RightToLeft( value);
}
internal bool
fget_RightToLeftFromTranslation() {
bool fromTranslation;
fromTranslation =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).RightToLeftFromTranslation;
return fromTranslation;
}
bool
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fget_RightToLeftFromTranslation() {
return
this.fget_RightToLeftFromTranslation();
}
internal void
fset_RightToLeftFromTranslation(bool value) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).RightToLeftFromTranslation
= value;
}
void
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fset_RightToLeftFromTranslation(
bool value) {
this.fset_RightToLeftFromTranslation( value);
}
internal bool
fget_ReadOnly() {
bool readOnly;
readOnly =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).ReadOnly;
return readOnly;
}
bool LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fget_ReadOnly() {
return
this.fget_ReadOnly();
}
internal void fset_ReadOnly(
bool value) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).ReadOnly
= value;
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fset_ReadOnly(
bool value) {
this.fset_ReadOnly( value);
}
internal bool
fget_ShowBtnCancel() {
bool showBtnCancel;
showBtnCancel =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).ShowBtnCancel;
return
showBtnCancel;
}
bool
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fget_ShowBtnCancel() {
return
this.fget_ShowBtnCancel();
}
internal void fset_ShowBtnCancel(
bool value) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).ShowBtnCancel
= value;
}
void
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fset_ShowBtnCancel(
bool value) {
this.fset_ShowBtnCancel( value);
}
internal bool
fget_ShowBtnOk() {
bool showBtnOk;
showBtnOk =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).ShowBtnOk;
return
showBtnOk;
}
bool LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fget_ShowBtnOk() {
return
this.fget_ShowBtnOk();
}
internal void fset_ShowBtnOk(
bool value) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).ShowBtnOk
= value;
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fset_ShowBtnOk(
bool value) {
this.fset_ShowBtnOk( value);
}
internal LorlaRel.RENNORIX.DRAROVEL_CSUnits
fget_Units() {
LorlaRel.RENNORIX.DRAROVEL_CSUnits units;
units =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).Units;
return
units;
}
LorlaRel.RENNORIX.DRAROVEL_CSUnits
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fget_Units() {
return
this.fget_Units();
}
internal void fset_Units(
LorlaRel.RENNORIX.DRAROVEL_CSUnits units) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).Units
= units;
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fset_Units(
LorlaRel.RENNORIX.DRAROVEL_CSUnits units) {
this.fset_Units( units);
}
internal int
fget_UnitsEPSG() {
int epsg;
epsg =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).UnitsEPSG;
return
epsg;
}
int LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fget_UnitsEPSG() {
return
this.fget_UnitsEPSG();
}
internal void fset_UnitsEPSG(
int epsg) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).UnitsEPSG
= epsg;
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fset_UnitsEPSG(
int epsg) {
this.fset_UnitsEPSG( epsg);
}
internal LorlaRel.RENNORIX.DRAROVEL_Font
fget_Font() {
LorlaRel.RENNORIX.DRAROVEL_Font font;
// Each read builds a new toolkit font from the native control's Font. Successive reads do not
// return the same object.
font =
LorlaRel.RENNORIX.__Global.FontHelper.DoCreateFromFont(((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).Font);
return
font;
}
LorlaRel.RENNORIX.DRAROVEL_Font
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fget_Font() {
return
this.fget_Font();
}
internal void fset_Font(
LorlaRel.RENNORIX.DRAROVEL_Font font) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).Font =
LorlaRel.RTL.__Global.WinFormsFont(font);
}
void
LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.fset_Font(
LorlaRel.RENNORIX.DRAROVEL_Font font) {
this.fset_Font( font);
}
public void Clear() {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).Clear();
}
public void Invalidate() {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).Invalidate();
}
public void NewShape(LorlaRel.RENNORIX.DRAROVEL_Shape shape) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).NewShape(shape);
}
public void ShowShape(LorlaRel.RENNORIX.DRAROVEL_Shape shape) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).ShowShape(shape);
}
public void ShowSelected(LorlaRel.RENNORIX.DRAROVEL_LayerVector layer) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).ShowSelected(layer);
}
public void CancelChanges() {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).CancelChanges();
}
public bool SaveChanges() {
bool saved;
saved =
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).SaveChanges(
);
return
saved;
}
protected internal void CopyToClipboard() {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).CopyToClipboard();
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.CopyToClipboard() {
this.CopyToClipboard();
}
protected internal void SubscribedEvent(
object sender, int eventType, object args) {
((LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlAttributes)oControl).SubscribedEvent(sender,
eventType,
args);
}
void LorlaRel.RENNORIX.PVL.IGIS_PvlControlAttributes.SubscribedEvent(
object sender, int eventType, object args) {
this.SubscribedEvent( sender, eventType, args);
}
/// <summary>
/// Both the toolkit interface and IGIS_Subscribe route notifications to the same native
/// SubscribedEvent.
/// </summary>
void
LorlaRel.RENNORIX.IGIS_Subscribe.SubscribedEvent(object sender, int eventType, object
args) {
this.SubscribedEvent( sender, eventType, args);
}
public override
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass() {
return
PvlControlAttributesWinForms.MetaClass.Instance;
}
public PvlControlAttributesWinForms(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent) : base(_context, _parent){
}
public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass {
public
static readonly PvlControlAttributesWinForms.MetaClass Instance;
protected internal MetaClass() :
base(){
}
static MetaClass() {
Instance = new Internal.PvlControlAttributesWinForms.MetaClass();
}
public override Type ActualType() {
return typeof(PvlControlAttributesWinForms);
}
public override object @new(
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent) {
return new
PvlControlAttributesWinForms(_context, _parent);
}
}
} // class
} // namespace
