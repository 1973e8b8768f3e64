using LorlaRel.RTL;
using System;
using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{
	internal partial class T_StatisticsIO
	{
		// ------------------------------------ TTKSTATS WRITER -------------------------------
		// Writes what readTatukStatsNode and the readers below it read back: one Statistics
		// element (date, Bessel correction, fast statistics) with one StatisticsResult element per
		// available result (name, dataset type, ignore value) holding one STI element per
		// calculated statistic (key, value, params).

		static string valueToStr( object _value )
		{
			if ( LorlaRel.RTL.__Global.VarIsNull( _value ) || LorlaRel.RTL.__Global.VarIsEmpty( _value ) )
				return "" ;
			if ( _value is double )
				return LorlaRel.RTL.__Global.DotFloatToStr( (double)_value ) ;
			if ( _value is float )
				return LorlaRel.RTL.__Global.DotFloatToStr( (float)_value ) ;
			return LorlaRel.RTL.__Global.VarToString( _value ) ;
		}

		static string listToStr( TList<object> _values )
		{
			// An empty list is stored as NaN, which readNodeValues reads back as no list.
			if ( ( _values == null ) || ( _values.Count == 0 ) )
				return "NaN" ;
			var sb = new System.Text.StringBuilder() ;
			for ( int i = 0 ; i < _values.Count ; i++ ) {
				if ( i > 0 ) sb.Append( '|' ) ;
				sb.Append( valueToStr( _values[i] ) ) ;
			}
			return sb.ToString() ;
		}

		static void saveItem( IXMLNode _parent, String _key, object _value, object[] _params )
		{
			IXMLNode sti = _parent.AddChild( NODE_STI ) ;
			sti[ ATTRIBUTE_KEY ] = _key ;
			if ( ( _params != null ) && ( _params.Length > 0 ) ) {
				var sb = new System.Text.StringBuilder() ;
				for ( int i = 0 ; i < _params.Length ; i++ ) {
					if ( i > 0 ) sb.Append( '|' ) ;
					sb.Append( valueToStr( _params[i] ) ) ;
				}
				sti[ ATTRIBUTE_PARAMS ] = sb.ToString() ;
			}
			sti.NodeValue = ( _value is string ) ? (string)_value : valueToStr( _value ) ;
		}

		static void saveNodeStatisticsResult(
			  ref T_StatisticsIO.TtkStatsSaveContext ctx,
			  IXMLNode _node,
			  DRAROVEL_StatisticsLayerResult _res
		)
		{
			if ( _res.Average.Calculated )           saveItem( _node, "Average", _res.Average.value, null ) ;
			if ( _res.Count.Calculated )             saveItem( _node, "Count", _res.Count.value, null ) ;
			if ( _res.CountMissings.Calculated )     saveItem( _node, "CountMissings", _res.CountMissings.value, null ) ;
			if ( _res.Majority.Calculated )          saveItem( _node, "Majority", valueToStr( _res.Majority.value ), null ) ;
			if ( _res.Max.Calculated )               saveItem( _node, "Max", _res.Max.value, null ) ;
			if ( _res.Median.Calculated )            saveItem( _node, "Median", _res.Median.value, null ) ;
			if ( _res.Min.Calculated )               saveItem( _node, "Min", _res.Min.value, null ) ;
			if ( _res.Minority.Calculated )          saveItem( _node, "Minority", valueToStr( _res.Minority.value ), null ) ;
			if ( _res.Range.Calculated )             saveItem( _node, "Range", _res.Range.value, null ) ;
			if ( _res.StandardDeviation.Calculated ) saveItem( _node, "StandardDeviation", _res.StandardDeviation.value, null ) ;
			if ( _res.Sum.Calculated )               saveItem( _node, "Sum", _res.Sum.value, null ) ;
			if ( _res.Variance.Calculated )          saveItem( _node, "Variance", _res.Variance.value, null ) ;
			if ( _res.Variety.Calculated )           saveItem( _node, "Variety", _res.Variety.value, null ) ;
			if ( _res.Unique.Calculated )            saveItem( _node, "Unique", listToStr( _res.Unique.lst ), null ) ;
			if ( _res.Percentile.Calculated )        saveItem( _node, "Percentile", listToStr( _res.Percentile.lst ), _res.Percentile.Params ) ;
			if ( _res.Sample.Calculated )            saveItem( _node, "Sample", listToStr( _res.Sample.lst ), _res.Sample.Params ) ;
		}

		/// <summary>
		/// Writes the statistics under _root. Returns false when there is no available result to
		/// save (the caller then deletes a stale file).
		/// </summary>
		static bool saveTatukStatsNode(
			  ref T_StatisticsIO.TtkStatsSaveContext ctx,
			  IXMLNode _root
		)
		{
			if ( ( ctx.stats == null ) || ( ctx.stats.AvailableResults == null ) ||
				 ( ctx.stats.AvailableResults.Count == 0 ) )
				return false ;

			IXMLNode node = _root.AddChild( NODE_STATISTICS ) ;
			node[ ATTRIBUTE_DATE ] = __Global.DateTimeToXMLString( ctx.stats.lAge, 2, true ) ;
			node[ ATTRIBUTE_USE_BESSEL_CORRECTION ] = LorlaRel.RTL.__Global.BoolToStr( ctx.stats.UseBesselCorrection, true ) ;
			node[ ATTRIBUTE_FAST_STATISTICS ] = LorlaRel.RTL.__Global.BoolToStr( ctx.stats.FastStatistics, true ) ;

			bool result = false ;
			foreach ( String name in ctx.stats.AvailableResults ) {
				DRAROVEL_StatisticsLayerResult res = ctx.stats.Get( name ) ;
				if ( res == null )
					continue ;
				IXMLNode rnode = node.AddChild( NODE_STATISTICS_RESULT ) ;
				rnode[ ATTRIBUTE_NAME ] = name ;
				rnode[ ATTRIBUTE_DATASET_TYPE ] = determineTypeStr( ref ctx, res.DatasetType ) ;
				if ( !LorlaRel.RTL.__Global.VarIsNull( res.IgnoreValue ) )
					rnode[ ATTRIBUTE_IGNORE_VALUE ] = valueToStr( res.IgnoreValue ) ;
				saveNodeStatisticsResult( ref ctx, rnode, res ) ;
				result = true ;
			}
			return result ;
		}

		// ------------------------------------ AUX.XML WRITER --------------------------------
		// Writes what the aux.xml readers read back: one PAMRasterBand element per available
		// result (band = result name) with a Metadata block of MDI items for the calculated
		// statistics that the format knows (maximum, mean, minimum, standard deviation).

		/// <summary>
		/// Writes the band statistics under _root. Returns false when no band has a statistic
		/// the format can hold (the caller then deletes a stale file).
		/// </summary>
		static bool saveAuxXmlNode(
			  ref T_StatisticsIO.AuxXmlSaveContext ctx,
			  IXMLNode _root
		)
		{
			if ( ( ctx.stats == null ) || ( ctx.stats.AvailableResults == null ) )
				return false ;

			bool result = false ;
			foreach ( String name in ctx.stats.AvailableResults ) {
				DRAROVEL_StatisticsLayerResult res = ctx.stats.Get( name ) ;
				if ( res == null )
					continue ;
				DRAROVEL_StatisticsItemDouble[] items = { res.Max, res.Average, res.Min, res.StandardDeviation } ;
				String[] names = { "Max", "Average", "Min", "StandardDeviation" } ;
				IXMLNode meta = null ;
				for ( int i = 0 ; i < items.Length ; i++ ) {
					if ( !items[i].Calculated )
						continue ;
					if ( meta == null ) {
						IXMLNode band = _root.AddChild( PAM_NODE_RASTER_BAND ) ;
						band[ PAM_ATTRIBUTE_BAND ] = name ;
						meta = band.AddChild( PAM_NODE_METADATA ) ;
					}
					IXMLNode mdi = meta.AddChild( PAM_NODE_MDI ) ;
					mdi[ ATTRIBUTE_KEY ] = statsKey2MetaKey( ref ctx, names[i] ) ;
					mdi.NodeValue = LorlaRel.RTL.__Global.DotFloatToStr( items[i].value ) ;
					result = true ;
				}
			}
			return result ;
		}
	}
}
