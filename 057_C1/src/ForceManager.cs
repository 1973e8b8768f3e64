using System;using System.Collections.Generic;using System.ComponentModel;using System.Diagnostics.CodeAnalysis;using System.Linq;using System.Text;using C1.Chart;
/// <summary>
/// fOpt is the same object as Options, so count overwrites Options.MaxNodes on every call. Only the
/// first min(p.Count, count) labels are laid out, in coordinates relative to the centre of rect.
/// </summary>
internal class AutoLabelArranger{public void Arrange(IRenderEngine engine,List<PlacedLabel> p,_Rect rect,int count=100){ForceLayoutOptions fOpt=Options;fOpt.MaxNodes=count;var num = Math.Min(p.Count, Options.MaxNodes);var center = new _Point(rect.Left + 0.5 * rect.Width, rect.Top + 0.5 * rect.Height);var nodes = new List<Node>();
for (int i = 0; i < num; i++){
var pt =p[i].Anchor;
pt.X -= center.X;pt.Y -= center.Y;
// Anchor nodes take indices 0 to num - 1. They are pinned at their anchor by FixedX and FixedY.
nodes.Add(new Node { Weight = 6, HalfWidth = 6, HalfHeight = 6, Index = i, FixedX = pt.X, FixedY = pt.Y });}
for (int i = 0; i < num; i++){
var pt=p[i].Anchor;
pt.X -= center.X;pt.Y -= center.Y;
// Label nodes take indices num to 2 * num - 1. They start on their anchor and are free to move,
// since FixedX and FixedY are NaN.
var node = new Node { Weight = fOpt.NodeRadius, Index = i + num, X = pt.X, Y = pt.Y, FixedX = double.NaN, FixedY = double.NaN,Data=p[i].Tag};
var rct = p[i].Rect.Value;
// Half-sizes are scaled by sqrt(2) / 4, and width by a further 1.3. A 40 x 20 label gives about
// 18.4 and 7.1. Weight ends as the larger of the two.
node.HalfWidth = 1.3 * rct.Width * (Math.Sqrt(2))/ 4;node.HalfHeight = rct.Height * (Math.Sqrt(2))/ 4;node.Weight = Math.Max(node.HalfWidth, node.HalfHeight);
nodes.Add(node);}
var links = new List<ILink>();
// Label node i + num is linked to its anchor node i; the later index lookups rely on this pairing.
for (int i = 0; i < num; i++)
{var link = new Link { Source = nodes[i + num], Target = nodes[i] };links.Add(link);}
// The simulation moves the label nodes in place; the results are read back below.
this.CreateSimulation(nodes, links, rect).Run();
for (int i = 0; i < num; i++){
// Adds the centre back to return to chart coordinates. The rectangle keeps its size and is
// recentred on the node.
var node = nodes[i + num];var pt = new _Point(node.X + center.X, node.Y + center.Y);var rct = p[i].Rect.Value;var rw=0.5*rct.Width;var rh= 0.5*rct.Height;
p[i].Rect = new _Rect(pt.X - rw, pt.Y - rh, rct.Width, rct.Height);
// Steps from the label centre back toward the anchor by the half-sizes. A label directly right of
// its anchor gets its leader point at the middle of its left edge.
var angle = Math.Atan2(pt.Y - p[i].Anchor.Y, pt.X - p[i].Anchor.X);pt.X -= rw * Math.Cos(angle);pt.Y -= rh * Math.Sin(angle);p[i].LeaderPoint = pt;
}
// Labels beyond the node limit are left with no rectangle.
if (p.Count > num){for (int i = num; i < p.Count; i++){p[i].Rect =null;}}}
/// <summary>
/// Creates the force simulation for the label nodes and their links.
/// </summary>
/// <param name="nodes">The anchor nodes followed by the label nodes.</param>
/// <param name="links">The links between labels and anchors.</param>
/// <param name="rect">The plot bounds.</param>
/// <returns>The simulation.</returns>
protected virtual ForceSimulation CreateSimulation(List<Node> nodes, List<ILink> links, _Rect rect){var npts = nodes.Count / 2;var simulation = new ForceSimulation(nodes);
// npts equals num, because nodes holds anchors and then labels. Every link uses the same distance
// and strength from Options.
simulation.SetForce("link", new LinkForceLayout(links).SetDistanceFunction(delegate(ILink l, int i, IList<ILink> ls) { return Options.LinkDistance; }).SetStrengthFunction(delegate(ILink l, int i, IList<ILink> ls) { return Options.LinkStrength; }))
.SetVelocityDecay(0.2).SetForce("collide", new OverlapRemovalLayout().SetStrength(Options.CollideStrength).SetIterations(Options.CollideIterations));
// Runs only when XStrength is non-zero. The strength scales with width, so XStrength 1 over width
// 500 gives -0.1. Indices above npts target their anchor's FixedX minus half the width; all others
// target 0.
if (Options.XStrength != 0){simulation.SetForce("x", new ForceX(null).SetStrength(delegate(Node l, int i, IList<Node> ls) { return -50d*Options.XStrength/rect.Width; }).SetX(delegate(Node l, int i, IList<Node> ls) { return i > npts ? nodes[i - npts].FixedX - 0.5*rect.Width : 0; }));}
// Same as the X force, using YStrength, height and FixedY.
if (Options.YStrength != 0){simulation.SetForce("y", new ForceY(null).SetStrength(delegate(Node l, int i, IList<Node> ls) {return -50d*Options.YStrength/rect.Height; }).SetY(delegate(Node l, int i, IList<Node> ls) { return i > npts ? nodes[i - npts].FixedY - 0.5*rect.Height : 0; }));}
// Each arranger owns its options, and Arrange rewrites MaxNodes on every call.
return simulation;}protected ForceLayoutOptions Options = new ForceLayoutOptions();}/// <summary>
/// Options of the force-directed label layout.
///</summary>
[SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
[SuppressMessage("SonarQube", "S2094", Justification = "<Pending>")]
[SuppressMessage("SonarQube", "S3881", Justification = "<Pending>")]
[SuppressMessage("SonarQube", "S4220", Justification = "<Pending>")]
[SuppressMessage("SonarQube", "S2292", Justification = "<Pending>")]
internal class ForceLayoutOptions : INotifyPropertyChanged{public ForceLayoutOptions()
{
// NodeRadius defaults to 5. Unlike the other options, its setter raises no PropertyChanged.
this.NodeRadius = 5;
}private double alpha;
/// <summary>
/// PropertyChanged is raised only when the value differs. Because NaN != NaN is true, assigning NaN
/// raises it every time.
/// </summary>
public double Alpha{get { return alpha; }set { if (value != alpha) { alpha = value; this.OnPropertyChanged("Alpha"); } }}
/// <summary>
/// Gets or sets the collide strength.
/// </summary>
/// <value>The collide strength.</value>
public double CollideStrength{get{
return this.collideStrength;}set{if (value != this.collideStrength){this.collideStrength = value;this.OnPropertyChanged("CollideStrength");}}}private double collideStrength = 0.5;
/// <summary> 
/// Gets or sets the collide iterations.
/// </summary>
/// <value>The collide iterations.</value>
public int CollideIterations{get{
return this.collideIterations;}set {if (value != this.collideIterations){this.collideIterations = value;this.OnPropertyChanged("CollideIterations");}}}private int collideIterations = 2;
/// <summary>
/// Gets or sets the node radius.
/// </summary>
/// <value>The node radius.</value>
public double NodeRadius{get { return nodeRadius; } set { nodeRadius = value; }}private double nodeRadius;
/// <summary>
/// Gets or sets the link distance.
/// </summary>
/// <value>The link distance.</value>
public double LinkDistance{get{
return this.linkDistance;}set{if (value != this.linkDistance){this.linkDistance = value;this.OnPropertyChanged("LinkDistance");}}}private double linkDistance= 8;
/// <summary>
/// Gets or sets the link strength.
/// </summary>
/// <value>The link strength.</value>
public double LinkStrength{get{
return this.linkStrength;}set{if (value != this.linkStrength){this.linkStrength = value;this.OnPropertyChanged("LinkStrength");}}}private double linkStrength = 2;
/// <summary>
/// Gets or sets a value indicating whether the layout is enabled.
/// </summary>
///  <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
public bool IsEnabled{get{
return this.isEnabled;}set{if (value != this.isEnabled){this.isEnabled = value;this.OnPropertyChanged("IsEnabled");}}}private bool isEnabled;
/// <summary>
/// Gets or sets the x strength.
/// </summary>
/// <value>The x strength.</value>
public double XStrength{get{
return this.xStrength;}set{if (value != this.xStrength){this.xStrength = value;this.OnPropertyChanged("XStrength");}}}private double xStrength;
/// <summary>
/// Gets or sets the y strength.
/// </summary>
/// <value>The y strength.</value>
public double YStrength{get{
return this.yStrength;}set{if (value != this.yStrength){this.yStrength = value;this.OnPropertyChanged("YStrength");}}}private double yStrength;
/// <summary>
/// Gets or sets the maximum number of nodes.
/// </summary>
/// <value>The maximum number of nodes.</value>
public int MaxNodes{get{
// The default of 100 is replaced by the count passed to Arrange.
return this.maxNodes;}set{if (value != this.maxNodes){this.maxNodes = value;this.OnPropertyChanged("MaxNodes");}}}private int maxNodes = 100;
/// <summary> Event queue for all listeners interested in PropertyChanged events.</summary>
public event PropertyChangedEventHandler PropertyChanged;
/// <summary>Notifies the property changed.</summary>
/// <param name="propertyName">Name of the property.</param>
 private void OnPropertyChanged(string propertyName)
{if (PropertyChanged != null){PropertyChanged(this, new PropertyChangedEventArgs(propertyName));}}}
