using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX
{
	internal partial class T_WCSCapabilities
	{
		/// <summary>
		/// Grid size (columns, rows) of the coverage last selected with SelectCoverage, taken from
		/// the GridEnvelope of its DescribeCoverage reply; 0, 0 when the reply gives none.
		/// </summary>
		internal System.Drawing.Point describedSize;

		/// <summary>
		/// Selects the coverage the layer reads: its DescribeCoverage reply is fetched and merged
		/// (CRS list, formats, lat/lon box) and its grid size is kept in DescribedSize. An unknown
		/// name leaves the size at 0, 0.
		/// </summary>
		internal void SelectCoverage( System.String _name )
		{
			describedSize = new System.Drawing.Point( 0, 0 );
			DRAROVEL_WCSCoverage cov = FindCoverageByName( _name );
			if ( cov == null )
				return;
			DescribeCoverage( cov, false );
			LorlaRel.XML.IXMLNode doc = xDoc.DocumentElement;
			LorlaRel.XML.IXMLNode low = findDescendant( doc, "low" );
			LorlaRel.XML.IXMLNode high = findDescendant( doc, "high" );
			if ( ( low == null ) || ( high == null ) )
				return;
			string[] lo = low.Text.Split( new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries );
			string[] hi = high.Text.Split( new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries );
			int x0, y0, x1, y1;
			if ( ( lo.Length >= 2 ) && ( hi.Length >= 2 ) &&
				 int.TryParse( lo[0], out x0 ) && int.TryParse( lo[1], out y0 ) &&
				 int.TryParse( hi[0], out x1 ) && int.TryParse( hi[1], out y1 ) )
				describedSize = new System.Drawing.Point( x1 - x0 + 1, y1 - y0 + 1 );
		}

		/// <summary>
		/// First element with the local name _name at or below _node (depth first), or null.
		/// </summary>
		internal static LorlaRel.XML.IXMLNode findDescendant( LorlaRel.XML.IXMLNode _node, System.String _name )
		{
			if ( _node == null )
				return null;
			for ( int i = 0; i <= _node.ChildNodes.Count - 1; i++ )
			{
				LorlaRel.XML.IXMLNode child = _node.ChildNodes[i];
				if ( child.LocalName == _name )
					return child;
				LorlaRel.XML.IXMLNode found = findDescendant( child, _name );
				if ( found != null )
					return found;
			}
			return null;
		}

		/// <summary>
		/// Grid size of the selected coverage (see SelectCoverage).
		/// </summary>
		public System.Drawing.Point DescribedSize
		{
			get
			{
				return describedSize;
			}
		}
	}
}
