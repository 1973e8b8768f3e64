using System;
using System.Security;
using System.Security.Permissions;
using System.Management;
using System.Windows.Forms;
using System.Windows;
using LorlaRel.RTL;
using System.Diagnostics.CodeAnalysis;
using GisHelpers = LorlaRel.RENNORIX.__Global;
using LorlaRel.RENNORIX;
using System.Xml.Serialization;

namespace Internal
{
    /// <summary>
    /// New basemaps.
    /// </summary>
    /// <category>NewBaseMap</category>
    /// <exception class="System.Exception">Exception. on error.</exception>
    internal class PipelineNewBaseMap : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <summary>
		/// MetaClass. Used for reflection mechanism.
		/// </summary>
		public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass    {
			/// <summary>
			/// MetaClass Instance.
			/// </summary>
			public static readonly new global::Internal.PipelineNewBaseMap.MetaClass Instance  = new global::Internal.PipelineNewBaseMap.MetaClass() ;
			/// <summary>
			/// MetaClass entry.
			/// </summary>
			protected internal MetaClass()
			{}

			/// <summary>
			/// Type of actual Object.
			/// </summary>
			public override Type ActualType()
			{
				// Reports the concrete operation type so that reflection-based registration can
				// create this step.
				return typeof(global::Internal.PipelineNewBaseMap);
			}
			
			/// <summary>
			/// Creator.
			/// </summary>
			/// <param name="_pipeline">Owner.</param>
			/// <param name="_name">Name.</param>
			/// <param name="_line">Line.</param>
			/// <returns><see cref="DRAROVEL_PipelineOperationAbstract"/></returns>
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline,
								  String _name,
								  int _line
								) 
			{
				// Factory used by the pipeline to build the step from a script line.
				return    new global::Internal.PipelineNewBaseMap( _pipeline,
													_name,
													_line
												  ) ;
			}
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_pipeline"> owner </param>
        /// <param name="_name">     name  </param>
        /// <param name="_line">     line  </param>
        public PipelineNewBaseMap( DRAROVEL_Pipeline _pipeline,
                           String        _name,
                           int           _line
                         )
            : base( _pipeline, _name, _line )
		{}
        /// <summary>
        /// Get MetaClass of current object. NewBaseMap.
        /// </summary>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return MetaClass.Instance ;
        }
    }
}
