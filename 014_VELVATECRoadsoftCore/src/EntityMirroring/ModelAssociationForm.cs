/*
 * Runs a modal dialog that links several node entities to one edge entity, placing a node panel
 * for each association around a central edge panel. The constructor first builds the layout, which
 * creates the edge control. It then points each matching link of the edge model at the edge
 * model's ID and hooks every node link's Saved event to re-apply that ID and rebuild the edge
 * control. On Save, unresolved field conflicts from the edge control's resolvers block closing;
 * otherwise each resolver copies its giver value onto the edge model. Resolvers come from
 * CreateResolvers and BuildMappablePropertyList. The file also holds entity edit helpers, a
 * WebView2 page listing toggleable features, and lazily created database contexts.
 */
using C1.Win.C1FlexGrid;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public class ModelAssociationForm : RSLDCBaseForm
    {
        /// <summary>
        /// Bold 11-point font from the generic serif family, built once per process and shared as a
        /// public static.
        /// </summary>
        public static readonly Font LabelFont = new Font(new FontFamily(System.Drawing.Text.GenericFontFamilies.Serif), 11, FontStyle.Bold);
        /// <summary>
        /// The view model passed to the constructor; read again when the form closes and when Save
        /// applies the resolvers.
        /// </summary>
        private AssociationViewModel _AssociationViewModel;
        /// <summary>
        /// Assigned inside BuildLinkableForm. The constructor calls that before it attaches the
        /// Saved handlers that rebuild this control, and DoneButton_Click reads its Resolvers.
        /// </summary>
        private LinkableEdgeControl _LinkedEdgeControl;

        /// <summary>
        /// Creates the dialog, shows it modally and disposes it through the using block. It returns
        /// OK only after Save passes the conflict check.
        /// </summary>
        public static DialogResult Show(AssociationViewModel avm)
        {
            using (var f = new ModelAssociationForm(avm))
                return f.ShowDialog();
        }

        public ModelAssociationForm(AssociationViewModel avm)
        {
            // First throws if the view model has no associations. The icon is the 16x16 link image
            // from the first association's edge module.
            var edgeModule = avm.Associations.First().EdgeModule;
            var tags = new ImageTagStack(new ImageTag[] { ImageTag.Tags.Size16x16, ImageTag.Tags.Actions.Link });
            var img = edgeModule.DBSet.ShapeLayer.ImageProvider.GetImage(tags);
            Icon = img.AsIcon();

            Text = "Asset Association Form";
            _AssociationViewModel = avm;

            // This must run before the loop below, because the Saved handlers call Rebuild on
            // _LinkedEdgeControl, which this call assigns.
            Controls.Add(BuildLinkableForm(avm));
            Size = new Size(1000, 500);
            Closed += ModelAssociationForm_Closed;

            // Turns off the non-edit-window features on the edge model and on every node model
            // while the dialog is open; the Closed handler turns them back on.
            ShowNonEditWindowFeatures(avm, false);
            DialogResult = DialogResult.Cancel;

            // If the edge changed, update the links IDs to the changed ID and set a handler to do the same in the event of a revert
            foreach (var lvm in _AssociationViewModel.Associations)
            {
                // For each node link, the edge model's link with the same ID is retargeted to the
                // edge model's ID. Links without a match on the edge model are left as they are.
                foreach (var nodeEdgeLink in lvm.NodeModel.NodeEdgeLinks)
                {
                    var link = _AssociationViewModel.EdgeModel.NodeEdgeLinks.FirstOrDefault(nel => nel.ID == nodeEdgeLink.ID);
                    if ((link != null))
                        link.EdgeID = _AssociationViewModel.EdgeModel.ID;

                    // The handler captures its own nodeEdgeLink from the foreach variable, so each
                    // handler looks up only that link's ID on the edge model.
                    nodeEdgeLink.Saved += (sender, args) =>
                    {
                        var myNodeEdgeLink = _AssociationViewModel.EdgeModel.NodeEdgeLinks.FirstOrDefault(nel => nel.ID == nodeEdgeLink.ID);
                        if (myNodeEdgeLink != null)
                        {
                            // store the value we wish to use
                            var id = myNodeEdgeLink.EdgeID;
                            // undo to force reload from database (where the links hold the original edge id)
                            myNodeEdgeLink.Undo();
                            // set the edge id to the stored value (links are deleted until the activeEdge is saved)
                            myNodeEdgeLink.EdgeID = id;
                        }
                        // Runs whether or not a matching link was found, so every save of a node
                        // link refreshes the edge control.
                        _LinkedEdgeControl.Rebuild();
                    };
                }
            }
        }

        /// <summary>
        /// Sets the same flag on the edge model and on each association's node model.
        /// </summary>
        private void ShowNonEditWindowFeatures(AssociationViewModel avm, bool show)
        {
            avm.EdgeModel.ShowNonEditWindowFeatures = show;
            foreach (var lvm in avm.Associations)
                lvm.NodeModel.ShowNonEditWindowFeatures = show;
        }

        /// <summary>
        /// Restores the features hidden in the constructor. Any exception is shown to the user
        /// instead of escaping from the close event.
        /// </summary>
        private void ModelAssociationForm_Closed(object sender, EventArgs e)
        {
            try
            {
                ShowNonEditWindowFeatures(_AssociationViewModel, true);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Places one node control per association in row 0, with the edge control in the middle
        /// for an even count. For 2 associations, findCenter is 1: node A goes to column 0, then
        /// the control count equals 1, so the edge goes to column 1 and node B to column 2. For an
        /// odd count such as 3, the nodes fill columns 0 to 2 and the edge follows in column 3.
        /// </summary>
        private Control BuildLinkableForm(AssociationViewModel avm)
        {
            // 3 column layout, each column 33% width
            // Center column has the LinkedEdgeControl, left and right columns with Linkable nodes.
            var tableLayoutPanel = new TableLayoutPanel()
            {
                Dock = DockStyle.Fill,
                ColumnStyles =
                {
                    new ColumnStyle(SizeType.Percent, 33),
                    new ColumnStyle(SizeType.Percent, 33),
                    new ColumnStyle(SizeType.Percent, 33)
                }
            };

            // build list of LinkableNodeControls
            var linkedAssociations = new List<LinkableNodeControl>();
            // Both this control's NodeUnlinked event and each node control's NodeLinked event
            // route to Linked_NodeLinksChanged.
            _LinkedEdgeControl = new LinkableEdgeControl(avm) { Dock = DockStyle.Fill };
            _LinkedEdgeControl.NodeUnlinked += Linked_NodeLinksChanged;
            // findCenter is the number of node controls placed before the edge control when the
            // count is even, for example 4 / 2 = 2.
            var evenCount = avm.Associations.Count % 2 == 0;
            var findCenter = avm.Associations.Count / 2;
            var i = 0;
            foreach (var association in avm.Associations)
            {
                //if even lets place the edge control at the center
                if (evenCount)
                {
                    // Controls.Count counts every control placed so far. It equals findCenter only
                    // once, because inserting the edge control pushes the count past findCenter.
                    if (tableLayoutPanel.Controls.Count == findCenter)
                    {
                        tableLayoutPanel.Controls.Add(_LinkedEdgeControl, i, 0);
                        i++;
                    }
                }

                var control = new LinkableNodeControl(avm, association) { Dock = DockStyle.Fill };
                control.NodeLinked += Linked_NodeLinksChanged;
                linkedAssociations.Add(control);
                tableLayoutPanel.Controls.Add(control, i, 0);
                i++;
            }

            // With an odd number of associations, the edge control goes after the node controls.
            if (!evenCount)
                tableLayoutPanel.Controls.Add(_LinkedEdgeControl, i, 0);

            // add dialog buttons
            var cancelButton = new Button() { Text = "Cancel", Anchor = AnchorStyles.Right, Image = Resources.cancel, TextImageRelation = TextImageRelation.ImageBeforeText, MinimumSize = new Size(75, 45), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            // The buttons flow right to left, so Cancel, added first, sits at the far right with
            // Save to its left.
            cancelButton.Click += CancelButton_Click;
            var doneButton = new Button() { Text = "Save", Anchor = AnchorStyles.Right, Image = Resources.accept, TextImageRelation = TextImageRelation.ImageBeforeText, MinimumSize = new Size(75, 45) };
            doneButton.Click += DoneButton_Click;
            var flowLayoutPanel = new FlowLayoutPanel() { FlowDirection = FlowDirection.RightToLeft, AutoSizeMode = AutoSizeMode.GrowAndShrink, Controls = { cancelButton, doneButton }, AutoSize = true, Padding = new Padding(0), Margin = new Padding(0), Dock = DockStyle.Right };

            // 2 row layout, 1 = 100%, 2 = rest
            var globalTableLayout = new TableLayoutPanel()
            {
                RowStyles = { new RowStyle(SizeType.Percent, 100), new RowStyle(SizeType.AutoSize) },
                Controls = {
                    { tableLayoutPanel, 0, 0 },
                    { flowLayoutPanel, 0, 1 }
                },
                Dock = DockStyle.Fill
            };

            return globalTableLayout;
        }

        /// <summary>
        /// Refuses to close while any resolver is conflicted but not yet resolved. Otherwise it
        /// marks the result OK and copies the resolved values to the edge model, but only when the
        /// edge model has at least one link.
        /// </summary>
        private void DoneButton_Click(object sender, EventArgs e)
        {
            try
            {
                // First, check for conflicted property resolvers.  Halt form closing if any are found.
                if (_LinkedEdgeControl.Resolvers.Any(pmr => pmr.IsConflicted && !pmr.IsConflictResolved))
                {
                    var message = $"Please resolve 'Mapped Field' conflicts before saving.";
                    var caption = "Resolve Conflicts";
                    MessageBox.Show(this, message, caption);
                    return;
                }

                DialogResult = DialogResult.OK;

                if (_AssociationViewModel.EdgeModel.NodeEdgeLinks.Any())
                    ApplyPropertyResolvers(_LinkedEdgeControl.Resolvers, _AssociationViewModel.EdgeModel);

                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Precondition: each resolver's Selection carries the ID of one of the edge model's links;
        /// First throws otherwise. The value is read from that link through the giver definition.
        /// For a lookup, the receiver's list is searched by Description: if the giver holds
        /// "Gravel" and the receiver list has "Gravel", that entry is reused; if not, a new entry
        /// is created, stored and assigned.
        /// </summary>
        private void ApplyPropertyResolvers(IEnumerable<TypePropertyMergeResolver.PropertyMergeResolver> resolvers, ILinkableEdge edgeModel)
        {
            // Iterate the minor type property dictionary
            foreach (var resolver in resolvers)
            {
                // Find the matching link
                var link = edgeModel.NodeEdgeLinks.First(nel => nel.ID == resolver.Selection.ID);
                // Get the user selected value from the receiver property resolver
                var val = resolver.GiverPropertyDefinition.GetValue(link);

                // see if this is a lookup property and determine if it needs to be added (from the link being mapped to)
                if (resolver.GiverPropertyDefinition.IsLookupValueProperty(link, out var giverProperty, out var giverLookup))
                {
                    // The cast throws if the giver's lookup value is not an EnhancedLookupValue. A
                    // null value becomes null here and then fails when its Description is read.
                    var lookupVal = (EnhancedLookupValue)val;

                    // Check to see if there is a corresponding value to be added. If so add it otherwise add a new value.
                    resolver.ReceiverPropertyDefinition.IsLookupValueProperty(edgeModel, out var receiverProperty, out var receiverLookup);

                    // Uses == on the description strings, so "gravel" and "Gravel" are different
                    // entries and a new one is created.
                    var existingLv = receiverLookup.Cast<EnhancedLookupValue>().FirstOrDefault((EnhancedLookupValue lv) => lv.Description == lookupVal.Description);
                    if (existingLv != null)
                    {
                        // Found match, set the value in the receiver field for this resolver
                        resolver.ReceiverPropertyDefinition.SetValue(edgeModel, existingLv);
                    }
                    else
                    {
                        // Create and add the new looup value and save it
                        var newLv = receiverLookup.Default();
                        newLv.Description = lookupVal.Description;
                        newLv.Abbreviation = lookupVal.Abbreviation;
                        // Passed by ref, so newLv may be replaced by whatever CreateOrUpdate hands
                        // back, and that instance is assigned below.
                        receiverLookup.CreateOrUpdate(ref newLv);

                        // Set the value in the receiver field for this resolver
                        resolver.ReceiverPropertyDefinition.SetValue(edgeModel, newLv);
                    }

                    // Skips the plain assignment below, which would write the giver's lookup
                    // object rather than the receiver's own entry.
                    continue;
                }

                // no lookup requirements, just set the value in the receiver field for this resolver
                resolver.ReceiverPropertyDefinition.SetValue(edgeModel, val);
            }
        }

        /// <summary>
        /// Closes with Cancel, so no resolver values are applied.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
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

        /// <summary>
        /// Ignores the event args and rebuilds the whole edge control after any node is linked or
        /// unlinked.
        /// </summary>
        private void Linked_NodeLinksChanged(object sender, NodeLinkedEventArgs e)
        {
            _LinkedEdgeControl.Rebuild();
        }
    }

    public static class DatabaseEntityExtensions
    {
        /// <summary>
        /// async void, so callers cannot await it; failures are shown through DisplayException. It
        /// saves only when the edit dialog returns OK. If EditItem or Save throws, the restoring
        /// line is skipped and the flag stays false.
        /// </summary>
        public static async void Edit(this IDatabaseEntity entity)
        {
            try
            {
                entity.ShowNonEditWindowFeatures = false;
                if (await RoadsoftUIHelper.Helper.EditItem(entity) == DALRINOR.Entity.View.Core.DialogResult.OK) entity.Save();
                entity.ShowNonEditWindowFeatures = true;
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e);
            }
        }

        /// <summary>
        /// Like Edit, except it never saves and leaves that to the caller. It returns the dialog
        /// result, or Cancel after showing an exception.
        /// </summary>
        public static async Task<DALRINOR.Entity.View.Core.DialogResult> NewEdit(this IDatabaseEntity entity)
        {
            try
            {
                entity.ShowNonEditWindowFeatures = false;
                var res = await RoadsoftUIHelper.Helper.EditItem(entity);
                entity.ShowNonEditWindowFeatures = true;
                return res;
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e);
            }

            return DALRINOR.Entity.View.Core.DialogResult.Cancel;
        }
    }

    public class TypePropertyMergeResolver
    {
        /// <summary>
        /// Represents one receiver property, with one GiverValues entry per giver entity keyed by
        /// that giver's DisplayValue. Selection holds the value the user picked to resolve a
        /// difference.
        /// </summary>
        public class PropertyMergeResolver
        {
            /// <summary>
            /// Backing flag set through IsConflictResolved; the getter combines it with
            /// IsConflicted and an empty GiverValues list.
            /// </summary>
            bool _IsConflictResolved = false;

            public string ReceiverDisplayName { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            LookupValue _Selection;
            /// <summary>
            /// Any selection other than LookupValue.Empty (compared with !=) marks the conflict as
            /// resolved. PropertyChanged fires first for IsConflictResolved, through its setter,
            /// and then for Selection.
            /// </summary>
            public LookupValue Selection
            {
                get { return _Selection; }
                set
                {
                    _Selection = value;
                    IsConflictResolved = _Selection != LookupValue.Empty;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// If any of the SelectedValues differ that is a conflict.
            /// </summary>
            public bool IsConflicted
            {
                get
                {
                    // Counts distinct descriptions. "Asphalt" and "Asphalt" give 1, so there is no
                    // conflict; "Asphalt" and "Gravel" give 2, a conflict; an empty list gives 0,
                    // which counts as conflicted, but IsConflictResolved then reports true.
                    return DistinctBy(GiverValues, lv => lv.Value.Description).Count() != 1;
                }
            }
            public bool IsConflictResolved
            {
                // When IsConflicted is false, return true
                get => !IsConflicted || _IsConflictResolved || GiverValues.IsEmpty();
                set
                {
                    _IsConflictResolved = value;
                    OnPropertyChanged();
                }
            }
            [Browsable(false)]
            public PropertyDefinitionWrapper ReceiverPropertyDefinition { get; set; }

            [Browsable(false)]
            public PropertyDefinitionWrapper GiverPropertyDefinition { get; set; }

            /// <summary>
            /// CallerMemberName fills in the name of the calling property, so the setters pass no
            /// argument.
            /// </summary>
            protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

            /// <summary>
            /// Each LookupValue's ID is the giver entity's ID, set in CreateResolvers.
            /// </summary>
            public List<KeyValuePair<string, LookupValue>> GiverValues { get; set; } = new List<KeyValuePair<string, LookupValue>>();
        }

        /// <summary>
        /// Lazy and order-preserving: the first element for each key is yielded and later
        /// duplicates are skipped, using the key type's default equality.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// Creates a set of property merge resolvers from giver entities to a single receiver entity by Type.
        /// </summary>
        public static IEnumerable<PropertyMergeResolver> CreateResolvers(IEnumerable<IDatabaseEntity> giverEntities, IDatabaseEntity receiverEntity, IEnumerable<TypeToTypePropertyMap> typeMappings)
        {
            // Mappings whose receiver display name is not among the receiver's mappable properties
            // are skipped with no resolver.
            var resolvers = new List<PropertyMergeResolver>();
            var rProperties = TypePropertyMappingExtensions.BuildMappablePropertyList(receiverEntity);
            // Create the selection values.
            foreach (var propMap in typeMappings)
            {
                if (rProperties.Any(prop => prop.DisplayName == propMap.ReceiverDisplayName))
                {
                    var rProperty = rProperties.First(prop => prop.DisplayName == propMap.ReceiverDisplayName);
                    var resolver = new PropertyMergeResolver()
                    {
                        ReceiverDisplayName = rProperty.DisplayName,
                        ReceiverPropertyDefinition = rProperty
                    };

                    foreach (var giverEntity in giverEntities)
                    {
                        var gProperties = TypePropertyMappingExtensions.BuildMappablePropertyList(giverEntity);
                        // First throws if a giver entity has no mappable property with the mapped
                        // giver display name.
                        var gProperty = gProperties.First(pd => pd.DisplayName == propMap.GiverDisplayName);
                        // This is overwritten for each giver, so it ends up holding the last
                        // giver's definition. ApplyPropertyResolvers reads the value through that
                        // one definition.
                        resolver.GiverPropertyDefinition = gProperty;
                        var currValue = gProperty.GetValue(giverEntity);
                        // A lookup value keeps its Description. Any other value is stored as its
                        // ToString text, and a null value gets a null description. The ID is
                        // always the giver's ID.
                        if (currValue != null && typeof(LookupValue).IsAssignableFrom(currValue.GetType()))
                        {
                            var lookupVal = (LookupValue)currValue;
                            var currLookupValue = new LookupValue(giverEntity.ID, lookupVal.Description);
                            resolver.GiverValues.Add(new KeyValuePair<string, LookupValue>(giverEntity.DisplayValue, currLookupValue));

                        }
                        else
                        {
                            var currLookupValue = new LookupValue(giverEntity.ID, currValue?.ToString());
                            resolver.GiverValues.Add(new KeyValuePair<string, LookupValue>(giverEntity.DisplayValue, currLookupValue));
                        }
                    }

                    resolvers.Add(resolver);
                }
            }

            return resolvers;
        }
    }

    public static class TypePropertyMappingExtensions
    {
        /// <summary>
        /// Two properties match when their types are equal or both derive from LookupValue. Two
        /// different lookup subclasses match, but int and long do not.
        /// </summary>
        public static IEnumerable<PropertyDefinitionWrapper> WhereMappable(this IEnumerable<PropertyDefinitionWrapper> collection, PropertyDefinitionWrapper matchTo)
        {
            return collection.Where(pdw =>
            {
                if (pdw.PropertyType == matchTo.PropertyType)
                    return true;

                if (typeof(LookupValue).IsAssignableFrom(pdw.PropertyType) && typeof(LookupValue).IsAssignableFrom(matchTo.PropertyType))
                    return true;

                return false;
            });
        }

        /// <summary>
        /// The result has three parts in this order: the writable plain properties sorted by Order,
        /// then the writable lookup properties in the same order, then any custom columns. The
        /// properties come from the configurable list for the runtime type.
        /// </summary>
        public static IEnumerable<PropertyDefinitionWrapper> BuildMappablePropertyList(this object obj)
        {
            var objType = obj.GetType();
            List<PropertyDefinitionWrapper> mappablePropertyList = new List<PropertyDefinitionWrapper>();
            var visibleProperties = ExternalLayerToModuleViewModel.GetConfigurablePropertyList(objType);

            Action<IEnumerable<PropertyInfo>, ObjectPropertyInstance> addProperties = (infos, parent) =>
            {
                // First add value properties making note of the lookup properties
                var lookupProperties = new List<PropertyInfo>();
                foreach (var propInfo in infos.OrderBy(pri => pri.Order()))
                {
                    // Read-only properties are skipped because a mapped value could not be written
                    // to them.
                    if (propInfo.IsReadOnly()) continue;

                    if (propInfo.PropertyType.IsLookupValue())
                    {
                        lookupProperties.Add(propInfo);
                        continue;
                    }

                    mappablePropertyList.Add(new PropertyDefinitionWrapper(propInfo));
                }

                // Next add Lookup properties accounting for what they represent by using their IsLookupValue attribute
                foreach (var propInfo in lookupProperties)
                {
                    if (propInfo.IsLookupValueProperty(out _))
                    {
                        mappablePropertyList.Add(new PropertyDefinitionWrapper(propInfo));
                        continue;
                    }
                    // A lookup-typed property that fails IsLookupValueProperty stops the whole
                    // build with NotImplementedException.
                    throw new NotImplementedException();
                }
            };

            addProperties(visibleProperties, null);


            // ImplementedInterfaces includes interfaces inherited from base types, so derived
            // entities also get their custom columns.
            if (objType.GetTypeInfo().ImplementedInterfaces.Contains(typeof(IInstanceDataEntity)))
            {
                var config = ((IInstanceDataEntity)obj).CustomData;
                foreach (var cc in config.CustomColumns)
                {
                    mappablePropertyList.Add(new PropertyDefinitionWrapper((CustomColumn)cc));
                }
            }
            return mappablePropertyList;
        }
    }

    /// <summary>
    /// Carries the link involved in a NodeLinked or NodeUnlinked event; the handler in this file
    /// does not read it.
    /// </summary>
    public class NodeLinkedEventArgs : EventArgs
    {
        public INodeEdgeLink NodeEdgeLink { get; }
        public NodeLinkedEventArgs(INodeEdgeLink nodeEdgeLink) => NodeEdgeLink = nodeEdgeLink;
    }

    public class DocumentationForm : RSLDCBaseDockableForm
    {
        public DocumentationForm(System.Collections.ObjectModel.ObservableCollection<IToggleableFeature> features)
        {
            CloseButtonVisible = false;
            InitBrowser(features);
        }
        /// <summary>
        /// async void started from the constructor, so the constructor returns before the browser
        /// is ready. The browser is added to Controls only after its environment, with a user data
        /// folder under AppData, is initialised.
        /// </summary>
        private async void InitBrowser(System.Collections.ObjectModel.ObservableCollection<IToggleableFeature> features)
        {
            var browser = new Microsoft.Web.WebView2.WinForms.WebView2 { Dock = DockStyle.Fill };
            var tempFolder = $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\VELVATEC\\Roadsoft";
            var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, tempFolder);
            await browser.EnsureCoreWebView2Async(env);

            string html = "<!DOCTYPE html><html><head></head><body><table>";

            // loop to build tool control items for each feature
            if (features.Any())
            {
                foreach (var feature in features)
                {
                    // Get the HTML to display a single tool feature
                    var innerHtml = BuildToolControl(feature);
                    html += innerHtml;
                }

                html += "</table></body></html>";
            }

            // add a listener for when the ObservableCollection changed event is fired and update our HTML to add the new tool to the form
            features.CollectionChanged += (sender, args) =>
            {
                // loop to build tool control items for each feature
                html = "<!DOCTYPE html><html><head></head><body><table>";
                foreach (var feature in features)
                {
                    // Get the HTML to display a single tool feature
                    var innerHtml = BuildToolControl(feature);
                    html += innerHtml;
                }

                html += "</table></body></html>";

                browser.CoreWebView2.NavigateToString(html);
            };

            // Update the HTML in case any new tools were registered when the form was loading (or out of process)
            browser.CoreWebView2.NavigateToString(html);
            Controls.Add(browser);
        }

        /// <summary>
        /// Builds an inline image URI labelled image/png from the bytes ConvertToByteArray returns.
        /// </summary>
        private string ImageData(Image image) => $"data:image/png;base64,{Convert.ToBase64String(image.ConvertToByteArray())}";

        /// <summary>
        /// Each feature becomes a bold name and its description, with the image cell spanning both
        /// rows and a blank spacer row after. Images are scaled to fit within 50 pixels: 200x100
        /// becomes 50x25, 80x160 becomes 25x50, 60x60 becomes 50x50, and 40x30 is left unchanged.
        /// </summary>
        private string BuildToolControl(IToggleableFeature feature)
        {
            // Some images are giant, so we need to make sure they are at most 50x50
            Image baseImage;
            if (feature.Image.Width >= feature.Image.Height && feature.Image.Width > 50)
                baseImage = SharedUtils.ResizeImage(feature.Image, 50, (int)(50 / (double)feature.Image.Width * (double)feature.Image.Height));
            else if (feature.Image.Width < feature.Image.Height && feature.Image.Height > 50)
                baseImage = SharedUtils.ResizeImage(feature.Image, (int)(50 / (double)feature.Image.Height * (double)feature.Image.Width), 50);
            else
                baseImage = feature.Image;

            var html = string.Format("<tr><td rowspan=2> <img width={0} src=\"{1}\"></td>", baseImage.Width, ImageData(baseImage));
            return html + "<td><b>" + feature.Name + "</b></td></tr>" + "<tr><td>" + feature.Description + "</td></tr>" + "<tr><td>&nbsp</td></tr>";
        }
    }

    public static class NetworkApp
    {
        private static NetworkSettingsDBContext _NetworkDBContext;
        private static TypeMappingDBContext _TypeMappingDBContext;
        /// <summary>
        /// Each context is created on first access with the shared connection provider and the
        /// current T-SQL language service, then reused for later calls.
        /// </summary>
        public static NetworkSettingsDBContext NetworkDBContext => _NetworkDBContext ?? (_NetworkDBContext = new NetworkSettingsDBContext(SharedDAL.OM.ConnectionProvider, DALRINOR.Entity.Storage.TSQL.TsqlLanguageService.Current));
        public static TypeMappingDBContext TypeMappingDBContext => _TypeMappingDBContext ?? (_TypeMappingDBContext = new TypeMappingDBContext(SharedDAL.OM.ConnectionProvider, DALRINOR.Entity.Storage.TSQL.TsqlLanguageService.Current));
    }
}
