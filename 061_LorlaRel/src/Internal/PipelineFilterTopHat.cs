/*
 * Provides a pipeline operation that looks up the source and destination pixel layers named by its
 * parameters in the parent pipeline, then hands them to a DRAROVEL_PixelFilterTopHat and runs it.
 * Initialize declares the operation's parameters and their defaults. Execute reads those
 * parameters back by name, maps the colour-space and structure strings onto enum values, then
 * configures, runs and frees a new filter before calling the base Execute. A nested MetaClass
 * singleton reports the concrete type and builds new instances from a pipeline, a name and a line.
 */
namespace Internal
{
	using System;

	using Pipeline=LorlaRel.RENNORIX.DRAROVEL_Pipeline
		;

	using RuntimeSupport;

	internal class PipelineFilterTopHat : LorlaRel.RENNORIX.
DRAROVEL_PipelineOperationExtendedAbstract 

	{
		public override void Initialize()
		{
			var self=this;
			// The base setup runs first. The definitions below then add this operation's own
			// parameters, each with a default given as text: Band 1, ColorSpace HSL, BlockSize 3
			// and Structure Disk.
			base.Initialize(); 
			self.defineParam("Band",LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int,1,double.NaN,false,@"1",@""); 
			self.defineParam("ColorSpace",LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String,double.NaN,double.NaN,false,@"HSL",@"!RGB|HSL"); 
			self.defineParam("BlockSize",LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int,3,double.NaN,false,@"3",@""); 
			self.defineParam("Structure",LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String,double.NaN,double.NaN,false,@"Disk",@"!Square|Diamond|Disk|LineHorizontal|LineVertical|LineLeftDiagonal|LineRightDiagonal|Custom"); 
			// The default Custom value is nine comma-separated entries. Execute reads it only when
			// Structure is Custom.
			self.defineParam("Custom",LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String,double.NaN,double.NaN,false,@"0,0,0,0,1,0,0,0,0",@""); 
		}

		public override void Execute()
		{
			var self=this;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterTopHat filter = default(LorlaRel.RENNORIX.DRAROVEL_PixelFilterTopHat)
; 
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel sourceLayer, destinationLayer = default(LorlaRel.RENNORIX.DRAROVEL_LayerPixel)
; 
			string sourceName;
			string destinationName;
			int band = default(int)
;
			string colorSpaceName;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace colorSpace = default(LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace)
;
			int blockSize = default(int)
;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType structure = default(LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType)
;
			string structureName = default(string)
;
			string customElement; 
			customElement=null; 
			sourceLayer=null;destinationLayer=null;
			sourceName=self.ParamAsString(@"Source"); 
			var layerVar=self.Parent.GetVar(sourceName); 
			// A variable that exists but is not a pixel layer is logged as the wrong type, and
			// the source layer stays null.
			if(layerVar is LorlaRel.RENNORIX.DRAROVEL_LayerPixel)
				sourceLayer=layerVar as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			else
				self.LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type",new object[]{sourceName})); 
			destinationName=self.ParamAsString(@"Destination"); 
			layerVar=self.Parent.GetVar(destinationName); 
			if(layerVar!=null)
				destinationLayer=layerVar as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			else
				self.LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type",new object[]{destinationName})); 
			band=self.ParamAsInt(@"Band",1); 
			// Only a name that CompareText reports equal to "RGB" selects RGB. Every other value,
			// including an empty or unrecognised one, selects HSL.
			colorSpaceName=self.ParamAsString(@"ColorSpace");if(LorlaRel.RTL.__Global.CompareText(colorSpaceName,@"RGB")==0)
				colorSpace=LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB;
			else
				colorSpace=LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL; 
			blockSize=self.ParamAsInt(@"BlockSize",3); 
			// Disk is assigned before the comparisons, so a name that matches no branch keeps it.
			// For example, "Star" falls through every test and yields Disk.
			structureName=self.ParamAsString(@"Structure");structure=LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Disk;
			if(LorlaRel.RTL.__Global.CompareText(structureName,@"Square")==0)
				structure=LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Square;
			else if(LorlaRel.RTL.__Global.CompareText(structureName,@"Diamond")==0)
				structure=LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Diamond;
			else if(LorlaRel.RTL.__Global.CompareText(structureName,@"Disk")==0)
				structure=LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Disk;
			else if(LorlaRel.RTL.__Global.CompareText(structureName,@"LineHorizontal")==0)
				structure=LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineHorizontal;
			else if(LorlaRel.RTL.__Global.CompareText(structureName,@"LineVertical")==0)
				structure=LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineVertical;
			else if(LorlaRel.RTL.__Global.CompareText(structureName,@"LineLeftDiagonal")==0)
				structure=LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineLeftDiagonal;
			else if(LorlaRel.RTL.__Global.CompareText(structureName,@"LineRightDiagonal")==0)
				structure=LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineRightDiagonal;
			else if(LorlaRel.RTL.__Global.CompareText(structureName,@"Custom")==0)
			{
				structure=LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Custom;
				// The custom element text is read only on this branch, so customElement stays null
				// for every other structure.
				customElement=self.ParamAsString(@"Custom"); 
			}
			filter=new LorlaRel.RENNORIX.DRAROVEL_PixelFilterTopHat();
			try
			{
				filter.SourceLayer=sourceLayer; 
				filter.DestinationLayer=destinationLayer; 
				filter.Band=band; 
				filter.ColorSpace=colorSpace; 
				filter.BlockSize=blockSize; 
				filter.StructuringElementType=structure;
				// The custom element is assigned only for the Custom type. For any other type the
				// filter's CustomStructuringElement is not set here.
				if(structure==LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Custom) { 
					filter.CustomStructuringElement=customElement; 
				} 
				// Busy notifications from the filter go to DoBusyEvent, which is not declared in
				// this class.
				filter.OnBusy=new LorlaRel.RENNORIX.DRAROVEL_BusyEvent(DoBusyEvent); 
				filter.Execute();
			}
			finally
			{object freeObject;
				// The filter is created in this method and released in this finally block whether
				// its Execute completes or throws. FreeObject takes an object by ref, so the
				// filter is copied into an object variable and the result is cast back. The layers
				// are not freed here.
				freeObject=filter;
				LorlaRel.RTL.__Global.FreeObject(ref freeObject);
				filter=(LorlaRel.RENNORIX.DRAROVEL_PixelFilterTopHat)freeObject;
			}
  // base.Execute runs only after the filter has run and been freed. It is skipped if any earlier
  // step throws.
  base.Execute(); 
		}

		public PipelineFilterTopHat(Pipeline 
_pipeline, string _name, int _line) : base(_pipeline,_name,_line) 
		{
// The arguments pass straight to the base constructor, and the guard and module check then run on
// every construction.
RuntimeLoader.Guard.Initialize();ModuleCheck.Run();
		}

		/// <summary>
		/// Returns the shared MetaClass instance rather than creating a new one.
		/// </summary>
		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
GetMetaClass() { 
		return	Internal.PipelineFilterTopHat.MetaClass.Instance;}
public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{public static new readonly PipelineFilterTopHat.MetaClass Instance;protected internal MetaClass() : base()
			{RuntimeLoader.Guard.Initialize();ModuleCheck.Run();
			}static MetaClass()
			{RuntimeLoader.Guard.Initialize();ModuleCheck.Run();Instance = new PipelineFilterTopHat.MetaClass();
			}public override System.Type ActualType() { 
			return	typeof(Internal.PipelineFilterTopHat);}
public object @new(Pipeline 
_pipeline, string _name, int _line) { 
			return	new Internal.PipelineFilterTopHat(_pipeline,_name,_line);}
	}}}
