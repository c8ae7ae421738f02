/*
 * Keeps a list of values keyed by an integer id, with a share count for each entry. String ids are
 * turned into ints with GetHashCode, so strings with equal hash codes map to the same entry.
 * Adding an existing id raises its count instead of adding a second entry, and each removal lowers
 * the count, dropping the entry when it reaches zero.
 */
using System;
using System.Collections;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// One entry: the stored value, how many adds currently share it, and its id.
	/// </summary>
	internal class SharedNode
	{
		public object m_oNodeValue;
		public uint m_uiRefCount = 0;
		public int m_iId = 0;
	}

	public class SharedArrayList : ICollection
	{
		private ArrayList recordList = new ArrayList();

		public SharedArrayList()
		{
		}

		public object this[int index]
		{
			get
			{
				return ((SharedNode)this.recordList[index]).m_oNodeValue;
			}
		}

		public int IndexOf( string pstrId )
		{
			int iId = CalcId( pstrId );
			
			return IndexOf( iId );
		}

		/// <summary>
		/// Linear search that returns the position of the first node with this id, or -1.
		/// </summary>
		public int IndexOf( int piId )
		{
			int i = 0;
			foreach ( SharedNode node in this.recordList )
			{
				if ( node.m_iId == piId )
					return i;
					
				i++;
			}
			
			return -1;		
		}

		public int Add( object poValue, string pstrId )
		{
			int iId = CalcId( pstrId );
			
			return Add( poValue, iId );
		}

		/// <summary>
		/// A new id gets a node with count 1, at the index ArrayList.Add returns. For an existing
		/// id the count rises, the new value is ignored, and the existing index is returned.
		/// </summary>
		public int Add( object poValue, int piId )
		{

			int iLocation = this.IndexOf( piId );
			if( iLocation == -1 )
			{				
				SharedNode node			= new SharedNode( );
				node.m_oNodeValue		= poValue;
				node.m_iId				= piId;
				node.m_uiRefCount		= 1;
			
				return( this.recordList.Add( node ) );
			}
			else
			{
				((SharedNode)this.recordList[iLocation]).m_uiRefCount++;
			}
		
			return( iLocation );
		}

		public int Add( string pstrId )
		{
			int iId = CalcId( pstrId );
			
			return( Add( iId ) );
		}

		/// <summary>
		/// Only raises the count of an existing entry. An unknown id returns -1 and adds nothing.
		/// </summary>
		public int Add( int piId )
		{
			int iLocation = IndexOf( piId );
			if( iLocation != -1 )
			{
				((SharedNode)this.recordList[iLocation]).m_uiRefCount++;
			}
		
			return( iLocation );
		}

		public void Remove( string pstrId )
		{
			int iId = CalcId( pstrId );
			
			Remove( iId );
		}

		public void Remove( int piId )
		{
			int iLocation = IndexOf( piId );
			if( iLocation != -1 )
				this.RemoveAt( iLocation );
		}

		/// <summary>
		/// Lowers the count and removes the node at zero. Removal shifts the positions of all later
		/// entries down by one.
		/// </summary>
		public void RemoveAt(int piLocation)
		{
			SharedNode node	= (SharedNode)this.recordList[piLocation];
			node.m_uiRefCount--;
			
			if( node.m_uiRefCount <= 0 )
				this.recordList.RemoveAt( piLocation );
		}

		public uint ShareCountAt(int piLocation)
		{
			return( ((SharedNode)this.recordList[piLocation]).m_uiRefCount );
		}

		/// <summary>
		/// A null id throws NullReferenceException.
		/// </summary>
		public static int CalcId( string pstrId )
		{
			return( pstrId.GetHashCode() );
		}

		public bool IsSynchronized
		{
			get
			{
				return this.recordList.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return this.recordList.Count;
			}
		}

		/// <summary>
		/// CopyTo and the enumerator yield the internal SharedNode objects, not the stored values
		/// that the indexer returns.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			this.recordList.CopyTo( array, index );
		}

		public object SyncRoot
		{
			get
			{
				return this.recordList.SyncRoot;
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.recordList.GetEnumerator();
		}
	
	}
}
