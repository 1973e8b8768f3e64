/*
 * Shows each legend section of oMVC as one row of an editable grid and writes the edited rows back
 * into the sections. initData rebuilds the grid by setting oMVC.SectionIndex to each section in
 * turn and reading oMVC.Section, then restores the index it started on. saveData walks the same
 * rows the same way and parses each cell back into its section. Row 1 holds the column headers, so
 * section i sits on grid row i + 2, and the goto button and caption edits pair grid row r with
 * navigation tree node Root[r]. Columns 1 to 5 always exist; columns 6 and 7 (query and renderer
 * expression) are added only for vector layers.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

using LorlaRel.RENNORIX.PVL;

using static LorlaRel.RTL.__Global;
using __Global = LorlaRel.RENNORIX.__Global;

namespace Internal
{
    /// <summary>
    /// Legend form panel whose group box holds the sections grid above a button that jumps to the
    /// selected section's tree node.
    /// </summary>
    internal class T_PanelSections : T_Panel
    {
        private DRAROVEL_PvlGroupBox grpSections;
        private DRAROVEL_PvlGrid gridSections;
        private DRAROVEL_PvlButton btnGotoSection;

        /// <summary>
        /// Cell captured when an edit starts; doGridEndEdit uses these, not the active cell, to
        /// find the edited cell and its tree node.
        /// </summary>
        private int editRow;
        private int editColumn;
        /// <summary>
        /// Section count read by the last initData; saveData loops over this many rows rather than
        /// asking oMVC again, so it reads only rows the grid was filled with.
        /// </summary>
        private int sectionCount;

        protected internal override void doCreate(DRAROVEL_PvlContext a)
        {
            T_PanelSections b = this;
            base.doCreate(a);

            grpSections = new DRAROVEL_PvlGroupBox(b.Context);
            // The grid and button are built in the group box's context so they are laid out inside
            // it.
            gridSections = new DRAROVEL_PvlGrid(grpSections.Context);
            btnGotoSection = new DRAROVEL_PvlButton(grpSections.Context);
        }

        /// <summary>
        /// Sizes the group box to end a set distance above oForm.btnWizard, pins the button to the group
        /// box's bottom-left corner and fills the space above it with the grid. It then reloads the
        /// grid and fits oForm.currentPanel to the group box's bottom edge.
        /// </summary>
        public override void Place(int a, int b, DRAROVEL_PvlControl c, int d, DRAROVEL_PvlControl e, int f)
        {
            T_PanelSections h = this;
            base.Place(a, b, c, d, e, f);
            grpSections.Place(
                a - h.Context.HMargin,
                oForm.btnWizard.Top - h.Context.VSpace - 3 * h.Context.VMargin,
                null,
                0,
                null,
                h.Context.VMargin);

            DRAROVEL_PvlContext g = grpSections.Context;

            // The button is placed before the grid because the grid's height is computed from
            // btnGotoSection.Top.
            btnGotoSection.Place(
                150,
                0,
                null,
                g.HMargin,
                null,
                grpSections.Height - btnGotoSection.Height - g.VSpace);

            // The grid spans the group box width less a margin on each side and ends one VSpace
            // above the button.
            gridSections.Place(
                grpSections.Width - 2 * g.HMargin,
                btnGotoSection.Top - g.VSpace - g.VMargin,
                null,
                g.HMargin,
                null,
                g.VMargin);

            // initData runs after placing because for raster layers it sizes column 1 from
            // grpSections.Width.
            initData();

            oForm.currentPanel.Height = grpSections.Top + grpSections.Height + h.Context.VMargin;
        }

        protected internal override void saveData()
        {
            // With no sections there are no data rows to read.
            if (oMVC.SectionCount == 0)
            {
                return;
            }
            int a;
            DRAROVEL_ControlLegendFormMVC_Section b;
            // The count-1 / c++ / do-while pattern runs a from 0 to sectionCount - 1; with 3
            // sections c goes 2, then 3, and a takes 0, 1, 2.
            int c = sectionCount - 1;
            a = 0;
            if (a <= c)
            {
                c++;
                do
                {
                    oMVC.SectionIndex = a;
                    b = oMVC.Section;
                    // Grid row a + 2 holds section a because row 1 is the header.
                    b.Legend = VarToString(gridSections.get_Cell(1, a + 2));
                    b.Visible = VarToBoolean(gridSections.get_Cell(2, a + 2));
                    // UseLevels is stored first because it decides whether columns 4 and 5 are
                    // read as levels or as scales.
                    oMVC.Section.UseLevels = VarToBoolean(gridSections.get_Cell(3, a + 2));
                    if (oMVC.Section.UseLevels)
                    {
                        try
                        {
                            // Columns 4 and 5 are string cells, so text that fails to parse makes
                            // the minimum level fall back to 1 and the maximum to 30.
                            b.MinLevel = DotStrToFloat(VarToString((gridSections.get_Cell(4, a + 2))));
                        }
                        catch (System.Exception)
                        {
                            b.MinLevel = 1;
                        }
                        try
                        {
                            b.MaxLevel = DotStrToFloat(VarToString((gridSections.get_Cell(5, a + 2))));
                        }
                        catch (System.Exception)
                        {
                            b.MaxLevel = 30;
                        }
                    }
                    else
                    {
                        try
                        {
                            // prepareScale gets 0 for the minimum or 1.7e+308 for the maximum as
                            // its second argument, and the same number is stored if it throws, so
                            // an unreadable minimum becomes 0 and an unreadable maximum 1.7e+308.
                            b.MinScale = LorlaRel.RENNORIX.WinForms.__Global.prepareScale(VarToString((gridSections.get_Cell(4, a + 2)))
                                , 0);
                        }
                        catch (System.Exception)
                        {
                            b.MinScale = 0;
                        }
                        try
                        {
                            b.MaxScale = LorlaRel.RENNORIX.WinForms.__Global.prepareScale(VarToString((gridSections.get_Cell(5, a + 2)))
                                , 1.7e+308);
                        }
                        catch (System.Exception)
                        {
                            b.MaxScale = 1.7e+308;
                        }
                    }

                    // Columns 6 and 7 exist only for vector layers, so they are read only then.
                    if (oMVC.IsVector == true)
                    {
                        b.Query = VarToString(gridSections.get_Cell(6, a + 2));
                        oMVC.Renderer.ParamsRender.Expression = VarToString(gridSections.get_Cell(7, a + 2));
                    }

                    a++;
                } while (a != c);
            }
        }

        protected internal override void initData()
        {
            T_PanelSections b = this;

            // Updates stay locked until the outer finally, even if filling the grid throws.
            b.lockUpdates();
            try
            {
                grpSections.Caption = LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_LEGEND_PAG_SECTIONS);
                btnGotoSection.Caption = LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_BTN_GOTOSECTION);
                btnGotoSection.OnClick = doGotoSectionClick;
                int a;
                DRAROVEL_ControlLegendFormMVC_Section b1;
                int c = 0;
                gridSections.BeginUpdate();
                try
                {
                    // The grid is rebuilt from scratch on each call: five columns, plus two more
                    // for vector layers.
                    gridSections.Clear();
                    gridSections.AddColumn();
                    gridSections.AddColumn();
                    gridSections.AddColumn();
                    gridSections.AddColumn();
                    gridSections.AddColumn();
                    if (oMVC.IsVector == true)
                    {
                        gridSections.AddColumn();
                        gridSections.AddColumn();
                    }

                    // This first row becomes the header row, row 1.
                    gridSections.AddRow();

                    gridSections[1].FieldType = DRAROVEL_PvlGridColumnType.String;
                    gridSections[2].FieldType = DRAROVEL_PvlGridColumnType.Boolean;
                    gridSections[3].FieldType = DRAROVEL_PvlGridColumnType.Boolean;
                    // Min and max are string columns because, depending on column 3, they hold
                    // either levels or formatted scales.
                    gridSections[4].FieldType = DRAROVEL_PvlGridColumnType.String;
                    gridSections[5].FieldType = DRAROVEL_PvlGridColumnType.String;
                    if (oMVC.IsVector)
                    {
                        gridSections[6].FieldType = DRAROVEL_PvlGridColumnType.String;
                        gridSections[7].FieldType = DRAROVEL_PvlGridColumnType.String;
                    }

                    gridSections[1].Align = DRAROVEL_PvlGridCellAlignment.Left;
                    gridSections[4].Align = DRAROVEL_PvlGridCellAlignment.Left;
                    gridSections[5].Align = DRAROVEL_PvlGridCellAlignment.Left;
                    if (oMVC.IsVector)
                    {
                        gridSections[6].Align = DRAROVEL_PvlGridCellAlignment.Left;
                        gridSections[7].Align = DRAROVEL_PvlGridCellAlignment.Left;
                    }

                    gridSections.set_Cell(1, 1, LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_LEGEND_PAG_SECTION));
                    gridSections.set_Cell(2, 1, LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_VISIBLE));
                    gridSections.set_Cell(3, 1, LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_USELEVELS));
                    gridSections.set_Cell(4, 1, LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_MIN));
                    gridSections.set_Cell(5, 1, LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_MAX));
                    if (oMVC.IsVector)
                    {
                        gridSections.set_Cell(6, 1, LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_QUERYSHORT));
                        gridSections.set_Cell(7, 1, LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_LEGEND_SEC_RENDERER));
                    }
                    gridSections.ColumnsHeader = DRAROVEL_PVlGridHeader.First;

                    // saveData later loops over this cached count; the current SectionIndex is
                    // kept in c so the finally block can restore it after the loop moves it.
                    sectionCount = oMVC.SectionCount;
                    c = oMVC.SectionIndex;
                    string d,
                        e;
                    int f = sectionCount - 1;
                    a = 0;
                    if (a <= f)
                    {
                        f++;
                        do
                        {
                            oMVC.SectionIndex = a;
                            b1 = oMVC.Section;

                            // Raster layers have no query column, so d stays empty for them.
                            if (oMVC.IsVector == true)
                            {
                                d = oMVC.Section.Query;
                            }
                            else
                            {
                                d = "";
                            }

                            gridSections.AddRow();
                            e = b1.Legend;
                            // An empty legend is shown as the section caption resource followed by
                            // a 1-based number; the third section (a = 2, so SectionIndex 2) gets
                            // 3.
                            if (IsStringEmpty(e) == true)
                            {
                                gridSections.set_Cell(
                                    1,
                                    a + 2,
                                    Format(
                                        "%s %d",
                                        new object[]
                                        {
                                            LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_LEGEND_PAG_SECTION),
                                            oMVC.SectionIndex + 1
                                        }));
                            }
                            else
                            {
                                gridSections.set_Cell(1, a + 2, e);
                            }


                            gridSections.set_Cell(
                                2,
                                a + 2,
                                b1.Visible);
                            gridSections.set_Cell(
                                3,
                                a + 2,
                                oMVC.Section.UseLevels);
                            // Columns 4 and 5 show levels or scales according to the section's
                            // UseLevels flag.
                            if (oMVC.Section.UseLevels)
                            {
                                gridSections.set_Cell(4, a + 2, b1.MinLevel);
                                gridSections.set_Cell(5, a + 2, b1.MaxLevel);
                            }
                            else
                            {
                                // Scales are passed through the one-argument prepareScale for
                                // display, and saveData reads them back with the two-argument
                                // form.
                                gridSections.set_Cell(4, a + 2, LorlaRel.RENNORIX.WinForms.__Global.prepareScale(b1.MinScale));
                                gridSections.set_Cell(5, a + 2, LorlaRel.RENNORIX.WinForms.__Global.prepareScale(b1.MaxScale));
                            }

                            if (oMVC.IsVector)
                            {
                                gridSections.set_Cell(6, a + 2, d);
                                gridSections.set_Cell(7, a + 2, oMVC.Renderer.ParamsRender.Expression);
                            }

                            a++;
                        } while (a != f);
                    }
                }
                finally
                {
                    gridSections.EndUpdate();
                    gridSections.AutoSize();
                    // For raster layers column 1 takes the width left over: group box width minus
                    // both margins minus columns 2 to 5, e.g. 400 - 16 - 60 - 60 - 80 - 80 = 104.
                    if (oMVC.IsVector == false)
                    {
                        gridSections[1].Width = grpSections.Width - 2 * b.Context.HMargin - gridSections[2].Width -
                            gridSections[3].Width - gridSections[4].Width - gridSections[5].Width;
                    }

                    // Restores the section that was current before the loop moved the index.
                    oMVC.SectionIndex = c;
                }
            }
            finally
            {
                b.unlockUpdates();
                // Edit handlers are attached only after the grid has been filled and updates
                // unlocked.
                gridSections.BeginEditEvent = doGridBeginEdit;
                gridSections.EndEditEvent = doGridEndEdit;
            }
        }
        internal void doGotoSectionClick(object a)
        {
            // Root[3] is the fallback when the active cell is the header row, where the loop below
            // does not run.
            DRAROVEL_PvlTreeNode b = oForm.navigationPanel.Root[3];
            int c;
            // d ends as the section index of the active row; the loop leaves b at Root[d + 2], so
            // grid row 4 gives d = 2 and node Root[4].
            int d = gridSections.ActiveCell.Y - 2;
            c = 0;
            if (c <= d)
            {
                d++;
                do
                {
                    b = oForm.navigationPanel.Root[c + 2];
                    c++;
                } while (c != d);
            }
            // A null node leaves the current tree selection unchanged.
            if (b != null)
            {
                oForm.navigationPanel.Selected = b;
            }
        }

        protected internal override bool fget_HasPreview()
        {
            // This panel offers no preview.
            bool a = false;
            return a;
        }

        public T_PanelSections(DRAROVEL_PvlContext a, DRAROVEL_ControlLegendFormMVC b, DRAROVEL_ControlLegendForm c)
            : base(a, b, c)
        { }

        public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public class MetaClass : T_Panel.MetaClass
        {
            /// <summary>
            /// One shared instance, created by the static constructor, serves every GetMetaClass
            /// call.
            /// </summary>
            public static readonly T_PanelSections.MetaClass Instance;
            static MetaClass()
            {
                Instance = new T_PanelSections.MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public override System.Type ActualType()
            {
                return typeof(T_PanelSections);
            }

            /// <summary>
            /// Creates a panel from the same three arguments as the public constructor.
            /// </summary>
            public object @new(DRAROVEL_PvlContext _context, DRAROVEL_ControlLegendFormMVC _mvc, DRAROVEL_ControlLegendForm _form)
            {
                return new T_PanelSections(_context, _mvc, _form);
            }
        }
        internal void doGridBeginEdit(object a)
        {
            // ActiveCell.Y is the grid row and X the column, matching the get_Cell(column, row)
            // order used elsewhere.
            editRow = gridSections.ActiveCell.Y;
            editColumn = gridSections.ActiveCell.X;
        }

        /// <summary>
        /// Leaving the grid with no active cell disables oForm.btnDelete. A caption edit is copied
        /// straight into the matching tree node, so the tree follows the grid before anything is
        /// saved.
        /// </summary>
        internal void doGridEndEdit(object a)
        {
            if (!gridSections.IsActiveCell)
            {
                oForm.btnDelete.Enabled = false;
                return;
            }
            // Only edits to column 1, the section name, are copied into the tree.
            if (editColumn == 1)
            {
                // The index reduces to editRow, so grid row r maps to tree node Root[r], the same
                // pairing the goto button uses.
                DRAROVEL_PvlTreeNode b = oForm.navigationPanel.Root[editRow - 2 + 2];
                string c = VarToString(gridSections.get_Cell(editColumn, editRow));
                if (IsStringEmpty(c))
                {
                    // An empty name is replaced by the default name numbered ActiveCell.Y - 1;
                    // editing row 3 gives the caption resource followed by 2.
                    b.Caption = Format(
                        "%s %d",
                        new object[]
                        {
                                    LorlaRel.RENNORIX.__Global._rsrc(__Global.GIS_RS_LEGEND_PAG_SECTION),
                                    gridSections.ActiveCell.Y - 1
                        });
                }
                else
                {
                    b.Caption = c;
                }

                // Writing the caption back makes the grid show the default name too, not an empty
                // cell.
                gridSections.set_Cell(editColumn, editRow, b.Caption);
            }
            // Columns are resized to fit the edited text.
            gridSections.AutoSize();
        }
    }

}
