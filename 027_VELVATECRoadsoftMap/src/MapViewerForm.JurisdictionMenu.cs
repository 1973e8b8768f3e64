/*
 * Builds the Zoom to Jurisdiction drop-down from the current view's jurisdiction extents, and sets
 * the select button's caption from the active layer. LoadZoomToJurisdictionMenuItems reads the
 * extents once and derives the sorted list of jurisdiction types. It then picks a layout from the
 * framework info: region submenus plus a County menu, county menus alone, or one submenu per type.
 * The two helper builders receive that same extent list and type list and return items for it to
 * attach. Every zoom item carries its jurisdiction's extent in Tag and is wired to
 * JurisdictionZoom_Click, which reads the extent from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using LorlaRel.RENNORIX;

using VELVATEC.Tatuk;
using VELVATEC.Common;
using VELVATEC.Common.Forms;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Common.Settings;

using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;

using DALRINOR.Common.Extensions.PCL;

using Microsoft.Win32;

using DALRINOR.Common.Maps;

namespace VELVATEC.Roadsoft.Map
{
    public partial class MapViewerForm : RSLDCBaseDockableForm 
    {
        #region Loading the Zoom to Jurisdiction drop-down menu

        /// <summary>
        /// Fills _MapMenuZoomJurisdictionMenuItem by appending to its drop-down items; any
        /// exception during the build is reported to the user rather than propagated.
        /// </summary>
        private void LoadZoomToJurisdictionMenuItems()
        {
            try
            {
                // Read once here and passed to both helpers, so every submenu is built from the
                // same snapshot of extents.
                BindingList<JurisdictionExtent> jeAll = _CurrentView.GetJurisdictionExtents();

                // Distinct jurisdiction types in sorted order: the types Township, City, County,
                // City give City, County, Township. This order sets the order of type submenus
                // everywhere below.
                List<string> jTypeList = (from grp in jeAll group grp by grp.JurisdictionType into sel select sel.First() into ord orderby ord.JurisdictionType select ord.JurisdictionType).ToList();

                // In a region framework the menu is built around counties. Only the JALLETEC
                // framework also gets the region submenus.
                if (_ViewManager.CurrentFrameworkVersionInfo.IsRegion)
                {
                    // Only JALLETEC gets the five region menus; any other region framework falls
                    // to the else branch and gets county menus straight under the drop-down.
                    if (_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.JALLETEC)
                    {
                        // The same string excludes region entries from the candidates and, inside
                        // the helper, selects the region entries that become submenus.
                        const string regionName = "JALLETEC Region";
                        // Candidates for the region submenus: every entry that is not itself a
                        // JALLETEC Region and has a JALLETEC region set. Counties, cities and
                        // townships are all picked from this list, so a city without a JALLETEC
                        // region is left out even when its county is shown.
                        List<JurisdictionExtent> jeForSubs = (from j in jeAll
                                                              where (j.JurisdictionType != regionName && !j.JALLETECRegion.IsNullOrEmpty())
                                                              orderby j.Name
                                                              select j).ToList();

                        // Returns one menu named after the region type, holding one submenu per
                        // region entry of that type.
                        ToolStripMenuItem ms = LoadZoomToJurisdictionMenuItemsForRegion(regionName, jeAll, jTypeList, jeForSubs);
                        _MapMenuZoomJurisdictionMenuItem.DropDownItems.Add(ms);
                        //  Planning
                        const string regionName2 = "Planning Region";
                        // Same pattern as above, filtered on the Planning region field instead of
                        // the JALLETEC one.
                        jeForSubs = (from j in jeAll
                                     where (j.JurisdictionType != regionName2 && !j.PlanningRegion.IsNullOrEmpty())
                                     orderby j.Name
                                     select j).ToList();

                        ms = LoadZoomToJurisdictionMenuItemsForRegion(regionName2, jeAll, jTypeList, jeForSubs);
                        _MapMenuZoomJurisdictionMenuItem.DropDownItems.Add(ms);
                        //  Prosperity
                        const string regionName3 = "Prosperity Region";
                        jeForSubs = (from j in jeAll
                                     where (j.JurisdictionType != regionName3 && !j.ProsperityRegion.IsNullOrEmpty())
                                     orderby j.Name
                                     select j).ToList();

                        ms = LoadZoomToJurisdictionMenuItemsForRegion(regionName3, jeAll, jTypeList, jeForSubs);
                        _MapMenuZoomJurisdictionMenuItem.DropDownItems.Add(ms);
                        //  TSC
                        const string regionNameTSC = "TSC";
                        jeForSubs = (from j in jeAll
                                     where (j.JurisdictionType != regionNameTSC && !j.TSC.IsNullOrEmpty())
                                     orderby j.Name
                                     select j).ToList();

                        ms = LoadZoomToJurisdictionMenuItemsForRegion(regionNameTSC, jeAll, jTypeList, jeForSubs);
                        _MapMenuZoomJurisdictionMenuItem.DropDownItems.Add(ms);
                        //  MPO
                        const string regionName4 = "MPO";
                        jeForSubs = (from j in jeAll
                                     where (j.JurisdictionType != regionName4 && !j.MPO.IsNullOrEmpty())
                                     orderby j.Name
                                     select j).ToList();

                        ms = LoadZoomToJurisdictionMenuItemsForRegion(regionName4, jeAll, jTypeList, jeForSubs);
                        _MapMenuZoomJurisdictionMenuItem.DropDownItems.Add(ms);
                        //  County
                        List<ToolStripMenuItem> counties = LoadZoomToJurisdictionMenuItemsForCounties(jeAll, jTypeList);

                        // Groups the per-county menus under one County item, so they sit beside
                        // the region menus instead of crowding the top level.
                        ToolStripMenuItem countyList = new ToolStripMenuItem("County");
                        foreach (ToolStripMenuItem item in counties)
                        {
                            countyList.DropDownItems.Add(item);
                        }
                        _MapMenuZoomJurisdictionMenuItem.DropDownItems.Add(countyList);
                    }
                    else
                    {
                        // Without the region menus, each county menu is added directly to the
                        // drop-down.
                        List<ToolStripMenuItem> counties = LoadZoomToJurisdictionMenuItemsForCounties(jeAll, jTypeList);
                        foreach (ToolStripMenuItem item in counties)
                        {
                            _MapMenuZoomJurisdictionMenuItem.DropDownItems.Add(item);
                        }
                    }
                }
                else
                {
                    // Non-region frameworks: one submenu per jurisdiction type, in the sorted
                    // order from jTypeList.
                    foreach (string jType in jTypeList)
                    {
                        ToolStripMenuItem mment = new ToolStripMenuItem(jType);
                        // All jurisdictions of this type, sorted by name, each becoming one zoom
                        // item.
                        List<JurisdictionExtent> jesel = (from j in jeAll where (j.JurisdictionType == jType) orderby j.Name select j).ToList();
                        if (jesel.Count > 0)
                        {
                            foreach (JurisdictionExtent je in jesel)
                            {
                                //Tag extent
                                ToolStripMenuItem item = new ToolStripMenuItem(je.Name, null, JurisdictionZoom_Click);
                                // JurisdictionZoom_Click gets the extent to zoom to from Tag, so
                                // every clickable item must have it set.
                                item.Tag = je.Extent;
                                mment.DropDownItems.Add(item);
                            }
                        }
                        _MapMenuZoomJurisdictionMenuItem.DropDownItems.Add(mment);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown with this form as owner; the items added before the failure
                // stay in the menu.
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Returns one menu per county; under each, one submenu per jurisdiction type that the
        /// county has, each holding that county's jurisdictions of that type.
        /// </summary>
        private List<ToolStripMenuItem> LoadZoomToJurisdictionMenuItemsForCounties(BindingList<JurisdictionExtent> jeAll, List<string> jTypeList)
        {
            List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();

            // Distinct non-empty county names, sorted; entries with no county are never placed in
            // any county menu.
            List<string> countyList = (from grp in jeAll where (!grp.County.IsNullOrEmpty()) group grp by grp.County into sel select sel.First() into ord orderby ord.County select ord.County).ToList<string>();
            foreach (string county in countyList)
            {
                ToolStripMenuItem countyOuter = new ToolStripMenuItem(county);
                // Iterating jTypeList keeps the type submenus in the same sorted order in every
                // county.
                foreach (string jType in jTypeList)
                {
                    ToolStripMenuItem mment = new ToolStripMenuItem(jType);
                    List<JurisdictionExtent> jesel = (from j in jeAll where (j.JurisdictionType == jType && j.County == county) orderby j.Name select j).ToList();
                    // A type submenu is created for every type, but only attached when this county
                    // has jurisdictions of that type, so empty type submenus never appear.
                    if (jesel.Count > 0)
                    {
                        foreach (JurisdictionExtent je in jesel)
                        {
                            //Tag extent
                            ToolStripMenuItem item = new ToolStripMenuItem(je.Name, null, JurisdictionZoom_Click);
                            item.Tag = je.Extent;
                            mment.DropDownItems.Add(item);
                        }
                        countyOuter.DropDownItems.Add(mment);
                    }
                }
                items.Add(countyOuter);
            }
            return items;
        }

        /// <summary>
        /// Region entries of the given type come from jeAll, while counties, cities and townships
        /// come only from jeForSubs. Each region submenu lists its counties, then one item labelled
        /// with the region type that zooms to the whole region.
        /// </summary>
        private ToolStripMenuItem LoadZoomToJurisdictionMenuItemsForRegion(string jurisdictionType, BindingList<JurisdictionExtent> jeAll, List<string> jTypeList, List<JurisdictionExtent> jeForSubs)
        {
            List<JurisdictionExtent> jesel = (from j in jeAll where (j.JurisdictionType == jurisdictionType) orderby j.Name select j).ToList();
            ToolStripMenuItem ms = new ToolStripMenuItem(jurisdictionType);
            foreach (JurisdictionExtent jeRegion in jesel)
            {
                ToolStripMenuItem regionmenu = new ToolStripMenuItem(jeRegion.Name);
                // A county matches when any of its five region fields equals this region's name,
                // not only the field belonging to the current region type.
                List<JurisdictionExtent> jeCounties = (from j in jeForSubs where (j.JurisdictionType == "County" && (j.JALLETECRegion == jeRegion.Name || j.PlanningRegion == jeRegion.Name || j.ProsperityRegion == jeRegion.Name || j.TSC == jeRegion.Name || j.MPO == jeRegion.Name)) orderby j.Name select j).ToList();
                foreach (JurisdictionExtent jeCounty in jeCounties)
                {
                    // Cities and townships are tied to the county by name, and must also be in
                    // jeForSubs, so each needs the current region field set.
                    List<JurisdictionExtent> jeCities = (from j in jeForSubs where (j.JurisdictionType == "City" && j.County == jeCounty.Name) orderby j.Name select j).ToList();
                    List<JurisdictionExtent> jeTownships = (from j in jeForSubs where (j.JurisdictionType == "Township" && j.County == jeCounty.Name) orderby j.Name select j).ToList();
                    ToolStripMenuItem countymenu = new ToolStripMenuItem(jeCounty.Name);
                    // Leads each county submenu with a "County" item that zooms to the whole
                    // county, followed by its cities and then its townships.
                    ToolStripMenuItem item = new ToolStripMenuItem("County", null, JurisdictionZoom_Click);
                    item.Tag = jeCounty.Extent;
                    countymenu.DropDownItems.Add(item);
                    if (jeCities.Count > 0)
                    {
                        foreach (JurisdictionExtent je in jeCities)
                        {
                            item = new ToolStripMenuItem(je.Name, null, JurisdictionZoom_Click);
                            item.Tag = je.Extent;
                            countymenu.DropDownItems.Add(item);
                        }
                    }
                    if (jeTownships.Count > 0)
                    {
                        foreach (JurisdictionExtent je in jeTownships)
                        {
                            item = new ToolStripMenuItem(je.Name, null, JurisdictionZoom_Click);
                            item.Tag = je.Extent;
                            countymenu.DropDownItems.Add(item);
                        }
                    }
                    regionmenu.DropDownItems.Add(countymenu);
                }
                // Added after the counties, so a region with no matching counties still shows this
                // one item to zoom to the region's own extent.
                ToolStripMenuItem typeItem = new ToolStripMenuItem(jurisdictionType, null, JurisdictionZoom_Click);
                typeItem.Tag = jeRegion.Extent;
                regionmenu.DropDownItems.Add(typeItem);
                ms.DropDownItems.Add(regionmenu);
            }
            return ms;
        }
        #endregion loadingzoomtomenu

        #region Added to add button to WPF for printing
        /// <summary>
        /// Raises PrintMapRequest through OnEventHandlerEvent; any printing happens in whoever
        /// handles that event.
        /// </summary>
        private void PrintMap()
        {
            OnEventHandlerEvent(PrintMapRequest);
        }
        #endregion

        #region Loading progress and export functions

        /// <summary>
        /// Picks the caption from the active layer. The type checks come first, so a RoadMapLayer
        /// or LinearMarkMapLayer never gets its caption from its display name. With no active
        /// layer, the caption is cleared.
        /// </summary>
        public void SetSelectDropDownButtonText()
        {
            if (_ActiveLayer != null)
            {
                if (_ActiveLayer is RoadMapLayer)
                {
                    RoadMapLayer layer = (RoadMapLayer)_ActiveLayer;
                    // The caption follows the road layer's current select-by mode: it shows that
                    // enum value's description.
                    _SelectDropDownButton.Text = PortableUtils.GetEnumDescription(layer.SelectByAttribute);
                }
                else if (_ActiveLayer is LinearMarkMapLayer)
                {
                    _SelectDropDownButton.Text = "LMark Segment";
                }
                else if (_ActiveLayer.DisplayName.Equals("Point Pavement Marking"))
                {
                    _SelectDropDownButton.Text = "PMark";
                }
                else
                {
                    // Any other layer shows its display name unchanged.
                    _SelectDropDownButton.Text = _ActiveLayer.DisplayName;
                }
            }
            else 
            {
                _SelectDropDownButton.Text = string.Empty;
            }
        }
        #endregion loading
    }
}
