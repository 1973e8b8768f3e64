/*
 * Holds a chart panel's alarm zones in list order and ties each zone to that panel as it goes in,
 * giving it a generated name when it has none or a clashing one. Add, Insert and the
 * CollectionBase OnInsert hook all route through SetParent, while each insert, remove or clear
 * ends in the panel's NotifyChanges so the chart can redraw.
 */
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

using C1.Win.C1Chart;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Collection of alarm zones.
	/// </summary>
	[Editor(typeof(AlarmZonesCollectionEditor), typeof(UITypeEditor))]
	public class AlarmZonesCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Owning panel, or null for a collection made with the public constructor; zones attached
		/// through SetParent get this value.
		/// </summary>
		private ChartPanel m_parent;

		public AlarmZonesCollection()
		{
			m_parent = null;
		}

		internal AlarmZonesCollection( ChartPanel parent )
		{
			m_parent = parent;
		}
		/// <summary>
		/// Clear raises a change notice first, then each source zone gets a fresh attached zone
		/// whose settings, name included, are overwritten from the source.
		/// </summary>
		internal void CopyFrom( AlarmZonesCollection src )
		{
			this.Clear();
			foreach( AlarmZone azone in src )
			{
				AlarmZone dst = this.AddNewZone();
				dst.CopyFrom( azone );
			}
		} // End of CopyFrom
    
		/// <summary>
		/// Gets/sets parent object
		/// </summary>
		internal ChartPanel Owner 
		{
			get
			{
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}

		/// <summary>
		/// Tries zone0, zone1 and so on until the name indexer finds no match; with zones named
		/// zone0 and zone2 it returns zone1.
		/// </summary>
		string NextVacant()
		{
			string name = null;

			int i=0;
			do
			{
				name = "zone" + i.ToString();
				i++;
			}
			while( this[name] != null );
			return name;
		} // End of NextVacant

		/// <summary>
		/// Notify the parent that something changed.
		/// </summary>
		internal void NotifyChanges()
		{
			if( Owner  != null )
			{
				Owner.NotifyChanges();
			}
		} // End of NotifyChanges

		/// <summary>
		/// Gets an AlarmZone object for the specified numeric index
		/// </summary>
		[LocalizedDescription( "Gets the specified AlarmZone from the collection by numeric index" )]
		[RefreshProperties( RefreshProperties.Repaint )]
		public AlarmZone this[int index]
		{
			get
			{
				return (AlarmZone)InnerList[index];
			}
		}

		/// <summary>
		/// Gets an AlarmZone object for the specified name
		/// </summary>
		[LocalizedDescription( "Gets the specified AlarmZone from the collection by name" )]
		public AlarmZone this[ string name ] 
		{
			// Linear scan returning the first zone whose Name equals the argument, or null when
			// none does.
			get 
			{
				for( int i = 0; i < InnerList.Count; i++ )
				{
					AlarmZone azone = (AlarmZone)InnerList[i];
					if( azone.Name == name )
					{
						return azone;
					}
				}
				return null;
			}
		}

		public void Remove( AlarmZone azone )
		{
			List.Remove( azone );
		}

		/// <summary>
		/// Only zones with no parent panel are attached, so the second SetParent call made from
		/// OnInsert leaves a zone that Add already attached unchanged.
		/// </summary>
		void SetParent( AlarmZone azone )
		{
			if( azone.ParentChart == null )
			{
				azone.Attach( m_parent, NextVacant() );
			}
		}

		public int Add( AlarmZone azone )
		{
			SetParent( azone );
            return List.Add( azone );
		}

		public void Insert( int index, AlarmZone azone )
		{
			SetParent( azone );
			List.Insert( index, azone );
		}
	
		public AlarmZone AddNewZone()
		{
			AlarmZone azone = new AlarmZone();
			this.Add( azone );
			return azone;
		}

		public AlarmZone InsertNewZone( int index )
		{
			AlarmZone azone = new AlarmZone();
			this.Insert( index, azone );
			return azone;
		}

		/// <summary>
		/// Returns the first zone in list order whose IsInsideZone accepts the point, so on overlap
		/// the earlier zone wins; hidden zones are never returned.
		/// </summary>
		public AlarmZone AlarmZoneAtCoord( int XCoord, int YCoord )
		{
			foreach( AlarmZone azone in this )
			{
				if( azone.IsInsideZone( XCoord, YCoord ) )
				{
					return azone;
				}
			}		
			return null;
		}
		protected override void OnInsert( int index, object value )
		{
			SetParent( (AlarmZone)value );
			base.OnInsert( index, value );
		}

		protected override void OnInsertComplete( int index, object value ) 
		{
			base.OnInsertComplete( index, value );
			NotifyChanges();
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			NotifyChanges();
		}

		protected override void OnRemoveComplete( int index, object value ) 
		{
			base.OnRemoveComplete( index, value );
			NotifyChanges();
		}	
	} // End of AlarmZonesCollection
}
