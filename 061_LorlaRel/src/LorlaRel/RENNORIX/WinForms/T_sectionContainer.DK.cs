/*
 * Builds and holds the editing panels shown in the legend form's right-hand area, choosing which
 * ones to create from the layer kind reported by the form's cLFMVC object. The constructor runs
 * one of four init routines (vector, grid, pixel or default). Each routine creates its panels,
 * adds them to pnlRight at the front of the z-order, docks them to fill, hides them, names them
 * and appends them to lstFeatures in creation order. Read and Write pass through every panel in
 * that order, and FindPanel and the indexer give callers a panel by its ItemText or its position.
 * The wizard button is disabled in the constructor and enabled again only by the vector and grid
 * routines.
 */
using System.Collections.Generic;

using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms {
    /// <summary>
    /// Section container class.
    /// </summary>
    internal class T_sectionContainer {

        /// <summary>
        /// ParentWindow.
        /// </summary>
       internal DRAROVEL_ControlLegendForm oParentWindow;

        /// <summary>
        /// List of section panels.
        /// </summary>
        internal TObjectList<T_scrollablePanel> lstFeatures ;

        /// <summary>
        /// Get value of Count.
        /// </summary>
        /// <returns>
        ///   Value.
        /// </returns>
        internal int fget_Count(
        ) {
            // The count is fixed by the init routine run in the constructor: 5 to 8 for vector
            // layers depending on the marker, line and area flags, 3 for grid or pixel, and 1 for
            // the default layout.
            return lstFeatures.Count;
        }

        /// <summary>
        /// Get value of Panel.
        /// </summary>
        /// <returns>
        ///   Value.
        /// </returns>
        internal T_scrollablePanel fget_Panel(
              int    _i
        ) {
            // Positions follow creation order. In the vector layout 0 is pnlSection and 1 is
            // pnlRenderer, while 2 is pnlMarker only when HasMarker is true; otherwise it is
            // whichever panel was created next.
            return lstFeatures[_i];
        }

        /// <summary>
        /// Create Vector dedicated section.
        /// </summary>
        public void initVector(
         ) {
            System.Windows.Forms.Panel prnt;
            T_scrollablePanel pnl ;

            // Vector layers turn the wizard back on after the constructor disabled it.
            oParentWindow.btnWizard.Enabled = true ;
            prnt = oParentWindow.pnlRight;

            // Left and Top are set before the panel is added. Dock = Fill then makes it cover the
            // whole of pnlRight, so all section panels overlap. They start hidden, so none is seen
            // until its Visible is turned on.
            pnl = new T_panelSectionVector(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addVectorPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnlSection";
            // Appending here fixes the panel's index for the indexer and its turn in Read and
            // Write.
            lstFeatures.Add(pnl);

            pnl = new T_panelRenderer(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addVectorPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnlRenderer";
            lstFeatures.Add(pnl);

            // Each flag is checked on its own. A layer with only HasLine gives section, renderer,
            // line, label, chart and 3D, which is 6 panels.
            if( oParentWindow.cLFMVC.HasMarker ) {
                pnl = new T_panelMarker(oParentWindow);
                pnl.Left = 0;
                pnl.Top = 0;
                addVectorPanel(prnt, pnl);
                pnl.Dock = DockStyle.Fill;
                pnl.Visible = false;
                pnl.Name = "pnlMarker";
                lstFeatures.Add(pnl);
            }

            if( oParentWindow.cLFMVC.HasLine ) {
                pnl = new T_panelLine(oParentWindow);
                pnl.Left = 0;
                pnl.Top = 0;
                addVectorPanel(prnt, pnl);
                pnl.Dock = DockStyle.Fill;
                pnl.Visible = false;
                pnl.Name = "pnlLine";
                lstFeatures.Add(pnl);
            }

            if( oParentWindow.cLFMVC.HasArea ) {
                pnl = new T_panelArea(oParentWindow);
                pnl.Left = 0;
                pnl.Top = 0;
                addVectorPanel(prnt, pnl);
                pnl.Dock = DockStyle.Fill;
                pnl.Visible = false;
                pnl.Name = "pnlArea";
                lstFeatures.Add(pnl);
            }

            // Label, chart and 3D panels are added for every vector layer, after any optional
            // panels.
            pnl = new T_panelLabel(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addVectorPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnlLabel";
            lstFeatures.Add(pnl);

            pnl = new T_panelChart(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addVectorPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnlChart";
            lstFeatures.Add(pnl);

            pnl = new T_panel3D(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addVectorPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnl3D";
            lstFeatures.Add(pnl);
        }

        /// <summary>
        /// Create Pixel dedicated section.
        /// </summary>
        public void initPixel(
        ) {
            System.Windows.Forms.Panel prnt;
            T_scrollablePanel pnl;

            // The pixel layout never touches btnWizard, so it stays disabled as the constructor
            // left it.
            prnt = oParentWindow.pnlRight;

            // Non-vector layouts use T_panelSection rather than T_panelSectionVector, but under
            // the same name "pnlSection".
            pnl = new T_panelSection(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addPixelPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnlSection";
            lstFeatures.Add(pnl);

            pnl = new T_panelPixel(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addPixelPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnlPixel";
            lstFeatures.Add(pnl);

            pnl = new T_panel3D(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addPixelPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnl3D";
            lstFeatures.Add(pnl);
        }

        /// <summary>
        /// Create Grid dedicated section.
        /// </summary>
        public void initGrid(
        ) {
            System.Windows.Forms.Panel prnt;
            T_scrollablePanel pnl;

            // Grid layers enable the wizard, like vector layers.
            oParentWindow.btnWizard.Enabled = true;
            prnt = oParentWindow.pnlRight;

            pnl = new T_panelSection(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addGridPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnlSection";
            lstFeatures.Add(pnl);

            pnl = new T_panelGrid(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addGridPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnlGrid";
            lstFeatures.Add(pnl);

            pnl = new T_panel3D(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addGridPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnl3D";
            lstFeatures.Add(pnl);
        }

        /// <summary>
        /// Create Default dedicated section.
        /// </summary>
        public void initDefault(
        ) {
            System.Windows.Forms.Panel prnt;
            T_scrollablePanel pnl;

            // The default layout has a single section panel, so Count is 1 and the wizard stays
            // disabled.
            prnt = oParentWindow.pnlRight;

            pnl = new T_panelSection(oParentWindow);
            pnl.Left = 0;
            pnl.Top = 0;
            addDefaultPanel(prnt, pnl);
            pnl.Dock = DockStyle.Fill;
            pnl.Visible = false;
            pnl.Name = "pnlSection";
            lstFeatures.Add(pnl);
        }

        /// <summary>
        /// Default constructor. 
        /// </summary>
        /// <param name="_pwnd">
        /// parent window
        /// </param>
        public T_sectionContainer(
            DRAROVEL_ControlLegendForm _pwnd
        )
        {
            oParentWindow = _pwnd;
            // The list must exist before any init routine runs, because each routine appends to
            // it.
            lstFeatures = new TObjectList<T_scrollablePanel>();
            // It is disabled first so that whether it ends enabled depends only on which init
            // routine runs.
            oParentWindow.btnWizard.Enabled = false;

            // The checks run in a fixed order (vector, grid, pixel) and the first true flag wins.
            // A layer reporting both IsVector and IsGrid gets the vector layout. When no flag is
            // true, control falls through to initDefault.
            if( oParentWindow.cLFMVC.IsVector ) {
                initVector();
                return;
            }
            if( oParentWindow.cLFMVC.IsGrid ) {
                initGrid();
                return;
            }
            if( oParentWindow.cLFMVC.IsPixel ) {
                initPixel();
                return;
            }

            initDefault();
        }

        /// <summary>
        /// Execute Read of all panels.
        /// </summary>
        public void Read(
        ){
            // Panels are read in list order, so the section panel is always handled before the
            // feature panels added after it.
            for (int i = 0; i <= Count - 1; i++){
                lstFeatures[i].Read();
            }
        }

        /// <summary>
        /// Execute Write of all panels.
        /// </summary>
        public void Write(
        ) {
            // Write visits the panels in the same order as Read.
            for (int i = 0; i <= Count - 1; i++){
                lstFeatures[i].Write();
            }
        }

        /// <summary>
        /// Find panel with given label.
        /// </summary>
        /// <param name="_text">
        /// label text to search for
        /// </param>
        /// <returns>
        /// panel, or null if not found
        /// </returns>
        public T_scrollablePanel FindPanel(
           string _text
        )
        {
            T_scrollablePanel result;
            result = null;
            for (int i = 0; i <= Count - 1; i++)
            {
                // The string comparison is exact and case-sensitive. If two panels share an
                // ItemText, the one added first is returned because the loop breaks on the first
                // hit. If nothing matches, result stays null.
                if (lstFeatures[i].ItemText == _text)
                {
                    result = lstFeatures[i];
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Get the value of an element count.
        /// </summary>
        public int Count {
            get {
                // The property goes through fget_Count, which reads the list's Count directly.
                return fget_Count();
             }
        }

        /// <summary>
        /// Panel with given index.
        /// </summary>
        /// <param name="_i">
        /// element index
        /// </param>
        /// <returns>
        /// current element value
        /// </returns>
        [System.Runtime.CompilerServices.IndexerName("Panel")]
        public T_scrollablePanel this[int _i] {
            // IndexerName exposes this indexer under the name "Panel" to other .NET languages. C#
            // callers still write container[i], which goes through fget_Panel.
            get{
                return fget_Panel(_i);
            }
        }

        /// <summary>
        /// Add vector section panel on top of the parent.
        /// </summary>
        public static void addVectorPanel(System.Windows.Forms.Panel _prnt, T_scrollablePanel _pnl) { _prnt.Controls.Add(_pnl); _prnt.Controls.SetChildIndex(_pnl, 0); }

        /// <summary>
        /// Add pixel section panel on top of the parent.
        /// </summary>
        public static void addPixelPanel(System.Windows.Forms.Panel _prnt, T_scrollablePanel _pnl) { _prnt.Controls.Add(_pnl); _prnt.Controls.SetChildIndex(_pnl, 0); }

        /// <summary>
        /// Add grid section panel on top of the parent.
        /// </summary>
        public static void addGridPanel(System.Windows.Forms.Panel _prnt, T_scrollablePanel _pnl) { _prnt.Controls.Add(_pnl); _prnt.Controls.SetChildIndex(_pnl, 0); }

        /// <summary>
        /// Add default section panel on top of the parent.
        /// </summary>
        public static void addDefaultPanel(System.Windows.Forms.Panel _prnt, T_scrollablePanel _pnl) { _prnt.Controls.Add(_pnl); _prnt.Controls.SetChildIndex(_pnl, 0); }
    }
}
