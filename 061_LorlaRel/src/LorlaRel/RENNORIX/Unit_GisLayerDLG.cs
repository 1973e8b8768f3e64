#pragma warning disable 1591

using System.Device.Location;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX {
   //--------------------------------------------------------------------------
   //                                  Unit
   //--------------------------------------------------------------------------

   /// <summary> 
   /// Private unit for DRAROVEL_LayerDLG implementation.
   /// </summary>
   public class Unit_GisLayerDLG
   {
      /// <summary> 
      /// Self registration procedure.
      /// </summary>
      static public void SelfRegisterLayer()
      {
         // Maps both .opt and .dlg files, given as one semicolon-separated list, to the
         // DRAROVEL_LayerDLG meta class, registered as a local vector format under the identifier
         // "DK-DLG".
         __Global.RegisterLayer("DK-DLG", 
                                "Digital Line Graphs DLG", 
                                DRAROVEL_LayerDLG.MetaClass.Instance, 
                                ".opt;.dlg", 
                                DRAROVEL_RegisteredLayerType.Vector, 
                                DRAROVEL_RegisteredFormatType.Local, 1 ,false
                               );
      }
   }
}
#pragma warning restore 1591
