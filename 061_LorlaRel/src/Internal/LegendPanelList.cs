/*
 * Builds, owns and drives the editing panels that a legend form shows in its right-hand panel,
 * choosing which panels to create from the kind of model the form edits. The constructor disables
 * the wizard button and picks exactly one Init method from the model's flags. Each Init creates
 * its panels in a fixed order and attaches each to pnlRight at child index 0. It then docks each
 * to fill, hides it, names it and appends it to the list. Callers then use Count, the indexer,
 * FindPanel, ReadFirst, ReadAll and WriteAll, which pass data between model and panels through
 * each panel's own Read and Write.
 */
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RTL;

namespace Internal
{
    internal class LegendPanelList
    {
        /// <summary>
        /// Owning form: its pnlRight hosts every panel, its Model decides which panels exist, and
        /// its btnWizard is enabled or disabled during construction.
        /// </summary>
        private DRAROVEL_ControlLegendForm legendForm;
        /// <summary>
        /// Panels in creation order; every Init adds a section panel first, so index 0 is always a
        /// section panel.
        /// </summary>
        private TObjectList<LegendPanel> panels;
        internal int GetCount()
        {
            int Result = panels.Count;

            return Result;
        }

        /// <summary>
        /// Indexes follow creation order; for a vector model with no marker, line or area, index 1
        /// is the renderer panel and index 2 the label panel.
        /// </summary>
        internal LegendPanel GetPanel(int AIndex)
        {
            LegendPanel Result = panels[AIndex];

            return Result;
        }

        /// <summary>
        /// Creates section, renderer, the optional marker, line and area panels, then label, chart
        /// and 3D, giving 5 to 8 panels; with HasMarker and HasArea true and HasLine false the list
        /// holds 7.
        /// </summary>
        public void InitVector()
        {
            // One context is reused: prnt stays pnlRight while pnl is replaced for each new panel
            // before it is attached.
            var param = default(VectorContext);
            legendForm.btnWizard.Enabled = true;
            param.prnt = legendForm.pnlRight;
            param.pnl = new LegendPanelVectorSection(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            // Inserting at child index 0 puts each new panel at the front of pnlRight's children,
            // so the last one created ends up frontmost; all are left hidden here.
            AttachVector(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnlSection";
            panels.Add(param.pnl);
            param.pnl = new LegendPanelRenderer(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachVector(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnlRenderer";
            panels.Add(param.pnl);
            // Each optional panel is created only when the model reports that feature, so later
            // panels shift to lower indexes when one is skipped.
            if (legendForm.Model.HasMarker)
            {
                param.pnl = new LegendPanelMarker(legendForm);
                param.pnl.Left = 0;
                param.pnl.Top = 0;
                AttachVector(ref param);
                param.pnl.Dock = DockStyle.Fill;
                param.pnl.Visible = false;
                param.pnl.Name = "pnlMarker";
                panels.Add(param.pnl);
            }

            if (legendForm.Model.HasLine)
            {
                param.pnl = new LegendPanelLine(legendForm);
                param.pnl.Left = 0;
                param.pnl.Top = 0;
                AttachVector(ref param);
                param.pnl.Dock = DockStyle.Fill;
                param.pnl.Visible = false;
                param.pnl.Name = "pnlLine";
                panels.Add(param.pnl);
            }

            if (legendForm.Model.HasArea)
            {
                param.pnl = new LegendPanelArea(legendForm);
                param.pnl.Left = 0;
                param.pnl.Top = 0;
                AttachVector(ref param);
                param.pnl.Dock = DockStyle.Fill;
                param.pnl.Visible = false;
                param.pnl.Name = "pnlArea";
                panels.Add(param.pnl);
            }

            param.pnl = new LegendPanelLabel(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachVector(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnlLabel";
            panels.Add(param.pnl);
            param.pnl = new LegendPanelChart(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachVector(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnlChart";
            panels.Add(param.pnl);
            param.pnl = new LegendPanel3D(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachVector(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnl3D";
            panels.Add(param.pnl);
        }

        /// <summary>
        /// Creates section, pixel and 3D panels; the wizard button keeps the disabled state set by
        /// the constructor.
        /// </summary>
        public void InitPixel()
        {
            var param = default(PixelContext);
            param.prnt = legendForm.pnlRight;
            param.pnl = new LegendPanelSection(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachPixel(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnlSection";
            panels.Add(param.pnl);
            param.pnl = new LegendPanelPixel(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachPixel(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnlPixel";
            panels.Add(param.pnl);
            param.pnl = new LegendPanel3D(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachPixel(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnl3D";
            panels.Add(param.pnl);
        }

        public void InitGrid()
        {
            var param = default(GridContext);
            // Needs Model.Layer to be a DRAROVEL_LayerPixel; MinHeight 10 and MaxHeight 10
            // disables the wizard, while 0 and 100 enables it.
            if ((legendForm.Model.Layer as DRAROVEL_LayerPixel).MinHeight >= (legendForm.Model.Layer as DRAROVEL_LayerPixel).MaxHeight)
            {
                legendForm.btnWizard.Enabled = false;
            }
            else
            {
                legendForm.btnWizard.Enabled = true;
            }

            param.prnt = legendForm.pnlRight;
            param.pnl = new LegendPanelSection(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachGrid(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnlSection";
            panels.Add(param.pnl);
            param.pnl = new LegendPanelGrid(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachGrid(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnlGrid";
            panels.Add(param.pnl);
            param.pnl = new LegendPanel3D(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachGrid(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnl3D";
            panels.Add(param.pnl);
        }

        /// <summary>
        /// Only a section panel is created, so Count is 1 for this model kind.
        /// </summary>
        public void InitOther()
        {
            var param = default(OtherContext);
            param.prnt = legendForm.pnlRight;
            param.pnl = new LegendPanelSection(legendForm);
            param.pnl.Left = 0;
            param.pnl.Top = 0;
            AttachOther(ref param);
            param.pnl.Dock = DockStyle.Fill;
            param.pnl.Visible = false;
            param.pnl.Name = "pnlSection";
            panels.Add(param.pnl);
        }

        /// <summary>
        /// Checks run vector, grid, pixel in that order, so a model flagged as both grid and pixel
        /// gets the grid panels; the button is disabled first so only the vector and grid paths can
        /// turn it on.
        /// </summary>
        public LegendPanelList(DRAROVEL_ControlLegendForm AOwner)
        {
            legendForm = AOwner;
            panels = new TObjectList<LegendPanel> ();
            legendForm.btnWizard.Enabled = false;
            if (legendForm.Model.IsVector)
            {
                InitVector();
            }
            else if (legendForm.Model.IsGrid)
            {
                InitGrid();
            }
            else if (legendForm.Model.IsPixel)
            {
                InitPixel();
            }
            else
            {
                InitOther();
            }
        }

        /// <summary>
        /// Reads only the section panel at index 0, which every Init creates, so the list is never
        /// empty here.
        /// </summary>
        public void ReadFirst()
        {
            panels[0].Read();
        }

        /// <summary>
        /// Reads every panel in creation order through Count, so optional vector panels that were
        /// skipped are never visited.
        /// </summary>
        public void ReadAll()
        {
            for (int i = 0; i < Count; i++)
            {
                panels[i].Read();
            }
        }

        /// <summary>
        /// Writes every panel back in the same creation order as ReadAll.
        /// </summary>
        public void WriteAll()
        {
            for (int i = 0; i < Count; i++)
            {
                panels[i].Write();
            }
        }

        /// <summary>
        /// Matches on each panel's GetItemName, not on the control Name set during init; returns
        /// the first match in creation order, or null when none matches.
        /// </summary>
        public LegendPanel FindPanel(string AName)
        {
            LegendPanel Result = null;
            for (int i = 0; i < Count; i++)
            {
                if (panels[i].GetItemName() == AName)
                {
                    Result = panels[i];
                    break;
                }
            }
            return Result;
        }

        public int Count
        {
            get
            {
                return GetCount();
            }
        }

        /// <summary>
        /// Exposes the indexer under the name Panel instead of the default Item to other .NET
        /// languages.
        /// </summary>
        [global::System.Runtime.CompilerServices.IndexerName("Panel")]
        public LegendPanel this[int AIndex]
        {
            get
            {
                return GetPanel(AIndex);
            }
        }

        /// <summary>
        /// Adds the panel to the parent's controls, then moves it to child index 0; the four Attach
        /// methods differ only in their context type.
        /// </summary>
        internal static void AttachVector(ref VectorContext param)
        {
            param.prnt.Controls.Add(param.pnl);
            param.prnt.Controls.SetChildIndex(param.pnl, 0);
        }

        internal static void AttachPixel(ref PixelContext param)
        {
            param.prnt.Controls.Add(param.pnl);
            param.prnt.Controls.SetChildIndex(param.pnl, 0);
        }

        internal static void AttachGrid(ref GridContext param)
        {
            param.prnt.Controls.Add(param.pnl);
            param.prnt.Controls.SetChildIndex(param.pnl, 0);
        }

        internal static void AttachOther(ref OtherContext param)
        {
            param.prnt.Controls.Add(param.pnl);
            param.prnt.Controls.SetChildIndex(param.pnl, 0);
        }

        /// <summary>
        /// Pairs the parent that hosts panels with the panel currently being attached.
        /// </summary>
        internal struct VectorContext
        {
            public Panel prnt;
            public LegendPanel pnl;
        }

        internal struct PixelContext
        {
            public Panel prnt;
            public LegendPanel pnl;
        }

        internal struct GridContext
        {
            public Panel prnt;
            public LegendPanel pnl;
        }

        internal struct OtherContext
        {
            public Panel prnt;
            public LegendPanel pnl;
        }
    }
}
