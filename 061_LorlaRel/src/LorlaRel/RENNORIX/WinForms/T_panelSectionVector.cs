/*
 * Provides a vector-layer section of a legend settings panel: it adds a query combo box and a
 * legend text box to the inherited group box and keeps the legend following the query until the
 * user makes them differ. Read loads both values from mvc and Write stores them back. Control text
 * changes are passed to mvc, and doCallback sends the QueryChange, LegendChange and VisibleClick
 * codes to handlers. Those handlers share the wasLegendEdited flag and refresh the item caption,
 * the selected tree node and the top summary label.
 */
namespace LorlaRel.RENNORIX.WinForms {
   internal class T_panelSectionVector : T_panelSection {

      // query text
      protected internal System.Windows.Forms.Label lblQuery;
      // query combo
      protected internal System.Windows.Forms.ComboBox cmbQuery;
      // legend text
      protected internal System.Windows.Forms.Label lblLegend;
      // legend editor
      protected internal System.Windows.Forms.TextBox edtLegend;
      // was legend edited
      protected internal bool wasLegendEdited ;

      /// <summary>
      /// Lays the controls out top to bottom with a running offset ly, starting 16 scaled pixels
      /// below btnMaxScaleCur. Each label takes its preferred size, its editor sits 2 pixels lower,
      /// and the two groups are 8 pixels apart. Layout is suspended so the additions and placements
      /// are applied in one pass.
      /// </summary>
      protected internal override void init(
         
      ) {
         base.init(
         ); 
         System.Windows.Forms.RightToLeft rtl;
         int ly ;
         rtl =oParentWindow. RightToLeft; 
         ItemText =LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_SEC_VISIBLE); 
         lblQuery = new  System.Windows.Forms.Label ( ); 
         cmbQuery = new  System.Windows.Forms.ComboBox ( ); 
         lblLegend = new  System.Windows.Forms.Label ( ); 
         edtLegend = new  System.Windows.Forms.TextBox ( ); 
         gpbSection.SuspendLayout(
         ); 
         gpbSection.Controls. Add(cmbQuery); 
         gpbSection.Controls. Add(lblQuery); 
         gpbSection.Controls. Add(edtLegend); 
         gpbSection.Controls. Add(lblLegend); 
         ly =btnMaxScaleCur. Top+btnMaxScaleCur. Height+ppiFix (16); 
         // create Query
         lblQuery.Top =ly; 
         lblQuery.Text =LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_QUERY); 
         lblQuery.Size = lblQuery.PreferredSize; 
         __Global.PlaceControl( rtl,null , lblQuery ,ppiFix (16 ),lblQuery.Width ); 
         ly =ly +lblQuery.Height +ppiFix(2); 
         cmbQuery.Top =ly; 
         __Global.PlaceControl( rtl,null , cmbQuery ,ppiFix (16 ),-1 ); 
         cmbQuery.SelectedIndex = -1;
         cmbQuery.TextChanged += new System.EventHandler(
           doQueryChange
         ); 
         cmbQuery.DropDownHeight = 105; 
         oParentWindow.getFieldNames(cmbQuery);  
         ly =ly +cmbQuery.Height +ppiFix(8); 
         // create Legend
         lblLegend.Top =ly; 
         lblLegend.Text =LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_LEGEND); 
         lblLegend.Size = lblLegend.PreferredSize; 
         __Global.PlaceControl( rtl,null , lblLegend ,ppiFix (16 ),lblLegend.Width ); 
         ly =ly +lblLegend.Height +ppiFix(2); 
         edtLegend.Top =ly; 
         __Global.PlaceControl( rtl,null , edtLegend ,ppiFix (16 ),-1 ); 
         edtLegend.Text ="";
         edtLegend.TextChanged += new System.EventHandler(
           doLegendChange
         ); 
         // A new section starts with the legend following the query.
         wasLegendEdited = false; 
         gpbSection.ResumeLayout(
         false
         ); 
         // The group box ends 16 scaled pixels below the legend box, so it grows to fit the added
         // controls.
         gpbSection.Height =ly+edtLegend. Height +ppiFix (16); 
      }

      /// <summary>
      /// The caption falls back to the section resource text plus a one-based index; SectionIndex 0
      /// gives that text followed by 1. The summary label gets the visibility, scales and query,
      /// plus two empty strings, and the top panel is repainted.
      /// </summary>
      protected internal override void updateNode(
         
      ) {
         if (RTL.__Global.IsStringEmpty( edtLegend.Text)) {
            ItemText =RTL.__Global.Format ("%s %d",new object[]{LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION),oParentWindow.cLFMVC.SectionIndex + 1 }); 
         }
         else {
            ItemText =edtLegend. Text; 
         }
         oParentWindow.lblTop.Text =__Global.lstParamsPrepare (
           ckbVisible.Checked,
           cmbMinScale.Text,
           cmbMaxScale.Text,
           cmbQuery.Text,
           "",
           ""
        ); 
         oParentWindow.pnlTop.Refresh(); 
      }

      /// <summary>
      /// Renames only a selected node at level 1 whose parent is a level-0 node. With no selection,
      /// or with a root node selected, the tree is left unchanged.
      /// </summary>
      protected internal  void updateSectionNode(
         
      ) {
         System.Windows.Forms.TreeNode aNodeSection ;
         System.Windows.Forms.TreeNode aNodeGroup ;
         aNodeSection =oParentWindow.tvwList.SelectedNode ; 
         if (aNodeSection==  null) {
            return ; 
         }
         aNodeGroup =aNodeSection. Parent ; 
         if (aNodeGroup==  null) {
            return ; 
         }
         if (aNodeGroup.Level ==0 && aNodeSection.Level ==1) {
            if (RTL.__Global.IsStringEmpty( edtLegend.Text)) {
               aNodeSection.Text =RTL.__Global.Format ("%s %d",new object[]{LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION),oParentWindow.cLFMVC.SectionIndex + 1 }); 
            }
            else {
               aNodeSection.Text =edtLegend. Text; 
            }
         }
      }

      /*
        Copy properties from the section.
      */
      public override void Read(
         
      ) { 
         base.Read(
         ); 
         // Unlocking happens in finally, so updates are unlocked even if an assignment throws.
         lockUpdates(
         ); 
         try {
            cmbQuery.Text =mvc.Query ; 
            edtLegend.Text =mvc.Legend ; 
            // The legend counts as user-edited only when it differs from the query. A query "A"
            // with legend "A" keeps following later query changes.
            wasLegendEdited = edtLegend.Text != cmbQuery.Text; 
            mvc.DoVisibleClick(); 
         }
         finally { 
            unlockUpdates(
            ); 
         }
      }

      /*
        Write value back to DRAROVEL_LayerSection.
      */
      public override void Write(
         
      ) { 
         base.Write(
         ); 
         // Values are stored as typed, without validation.
         mvc.Query = cmbQuery.Text;
         mvc.Legend = edtLegend.Text;
      }

      protected internal override void doCallback( 
           object  _sender,
           DRAROVEL_ControlLegendCallbackEventArgs  _e
        ) {
           // The base class handles its own codes first; codes not listed here are ignored.
           base.doCallback (_sender,_e );
            switch (_e.Code) { 
               case LorlaRel.RENNORIX.DRAROVEL_ControlLegendEvent.VisibleClick : 
                   doVisibleClickEvent(); 
                  break;
               case LorlaRel.RENNORIX.DRAROVEL_ControlLegendEvent.QueryChange : 
                   doQueryChangeEvent(); 
                  break;
               case LorlaRel.RENNORIX.DRAROVEL_ControlLegendEvent.LegendChange : 
                   doLegendChangeEvent(); 
                  break;
               default :
                  break;
            }
      }

      /*
        The query has been changed by the user.
      */
      protected internal  void doQueryChange( 
           object  _sender,
           System.EventArgs  _e
      ) {

         mvc.DoQueryChange(
         );

      }
      /*
        The legend has been changed by the user.
      */
      protected internal  void doLegendChange( 
           object  _sender,
           System.EventArgs  _e
      ) {

         mvc.DoLegendChange(
         );


      }

      public T_panelSectionVector(DRAROVEL_ControlLegendForm  _pwnd)  : base ( _pwnd )
{}

      public  void doQueryChangeEvent (
         
      ) { 
         // While the legend has not been edited, it mirrors every query change.
         if (!(wasLegendEdited  ))   {
            edtLegend.Text =cmbQuery. Text; 
         }
         updateNode(); 
      }

      public  void doLegendChangeEvent (
         
      ) { 
         // The tree node is renamed on every legend change, before the edited check.
         updateSectionNode();
         // Once the flag is set, later legend changes return here without calling updateNode. The
         // flag is reassigned only by Read and init.
         if (wasLegendEdited ) {
            return;
         }
         // The first change that makes the legend differ from the query sets the flag, and that
         // change still refreshes the caption.
         if(edtLegend.Text!=cmbQuery.Text) {
            wasLegendEdited =true; 
         }
         updateNode(); 
      }

      public  void doVisibleClickEvent (
         
      ) { 
         // A visibility change refreshes the caption and the summary label.
         updateNode(); 
      }
    
   }
}
