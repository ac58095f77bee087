/*
 * Adapts a base marker list, built with the shared document factory, to the generic IList of
 * IMarker by forwarding each interface member to the matching base member and casting to the
 * concrete Marker. It also finds a marker by reference id with a linear scan, and passes a visitor
 * to each element in enumeration order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Renmevik.Library.Base;

namespace Renmevik.Library
{
	class MarkerList : Renmevik.Library.Base.MarkerList, IMarkerList, ILibraryEntityVisitable
	{
		public MarkerList() : base(DocumentFactory.Instance)
		{
		}

		//=================================================================================================

		internal Marker LocateMarkerByRefId(int id)
		{
		    // An id of zero counts as no reference, so the method returns null without scanning.
		    if (id == 0) return null;

		    // The first marker whose id matches wins, so later duplicates are never returned.
		    foreach (Marker marker in this)
		        if (marker.ReferenceId == id) return marker;
		    return null;
		}

		//=================================================================================================

		#region IList Implementation

		IEnumerator<IMarker> IEnumerable<IMarker>.GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
			{
				yield return (IMarker)this[i];
			}
		}

		void ICollection<IMarker>.Add(IMarker item)
		{
			// An IMarker that is not a Marker throws InvalidCastException here, as in the other
			// casting members below.
			Add((Marker)item);
		}

		void ICollection<IMarker>.Clear()
		{
			Clear();
		}

		bool ICollection<IMarker>.Contains(IMarker item)
		{
			return Contains((Marker)item);
		}

		void ICollection<IMarker>.CopyTo(IMarker[] array, int arrayIndex)
		{
			for (int i = 0; i < Count; i++)
			{
				// The array needs Count slots from arrayIndex; for example, Count 3 with
				// arrayIndex 2 writes slots 2, 3 and 4.
				array[arrayIndex + i] = (IMarker)this[i];
			}
		}

		int ICollection<IMarker>.Count
		{
			get { return Count; }
		}

		bool ICollection<IMarker>.IsReadOnly
		{
			get { return IsReadOnly; }
		}

		bool ICollection<IMarker>.Remove(IMarker item)
		{
			return Remove((Marker)item);
		}

		int IList<IMarker>.IndexOf(IMarker item)
		{
			return IndexOf((Marker)item);
		}

		void IList<IMarker>.Insert(int index, IMarker item)
		{
			Insert(index, (Marker)item);
		}

		void IList<IMarker>.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		IMarker IList<IMarker>.this[int index]
		{
			get
			{
				return (IMarker)this[index];
			}
			set
			{
				this[index] = (Marker)value;
			}
		}

		#endregion
				
		#region ILibraryEntity implementation
		
		public void Accept(ILibraryEntityVisitor visitor)
		{			
			  // Each element must implement ILibraryEntityVisitable, or the cast in this loop
			  // throws.
			  foreach (ILibraryEntityVisitable m in this)
				m.Accept(visitor);
		}
		
		#endregion		
	}
}
