using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Dynamic;
using System.Runtime.Serialization;


namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// The enums are not data members themselves. They travel only through the int-typed
    /// ...AsIntForMarshal properties below.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "FilterDisplaySettings")]
    public class FilterDisplaySettings
    {
        /// <summary>
        /// Sorting for categories
        /// </summary>
        public FilterSortingEnum CategorySorting { get; set; }

        /// <summary>
        /// Sorting for values in categories
        /// </summary>
        public FilterSortingEnum ValueSorting { get; set; }

        /// <summary>
        /// Set of opotion flags for display
        /// </summary>
        public FilterDisplayOptionFlags FilterDisplayOptions { get; set; }

        /// <summary>
        /// list of filter to order
        /// </summary>
        [DataMember(Name = "FilterOrderInfoList")]
        public List<string> FilterOrderInfoList { get; set; }

        /// <summary>
        /// Sorting for categories for a Mashal
        /// </summary>
        [DataMember(Name = "CategorySortingAsIntForMarshal")]
        public int CategorySortingAsIntForMarshal
        {
            get
            {
                // Cast to int for the wire, so the enum's numeric values (1 and 2) form part of
                // the contract.
                return (int)this.CategorySorting;
            }
            set
            {
                // The cast does not validate, so an unknown integer from a peer is stored as an
                // undefined enum value without error.
                this.CategorySorting = (FilterSortingEnum)value;
            }
        }

        /// <summary>
        /// Sorting for values in categoriesSorting for a Mashal
        /// </summary>
        [DataMember(Name = "ValueSortingAsIntForMarshal")]
        public int ValueSortingAsIntForMarshal
        {
            get
            {
                return (int)this.ValueSorting;
            }
            set
            {
                // Zero is not a defined FilterSortingEnum member, but a missing element leaves
                // this at 0 unless something sets it.
                this.ValueSorting = (FilterSortingEnum)value;
            }
        }

        /// <summary>
        /// Set of opotion flags for display for a Marshal
        /// </summary>
        [DataMember(Name = "FilterDisplayOptionsAsIntForMarshal")]
        public int FilterDisplayOptionsAsIntForMarshal
        {
            get
            {
                // Flags are combined bitwise, for example Hide100Percent | ShowOnlyList is sent as
                // 5.
                return (int)this.FilterDisplayOptions;
            }
            set
            {
                // Unknown bits from a peer are kept as they arrive and are not masked out.
                this.FilterDisplayOptions = (FilterDisplayOptionFlags)value;
            }
        }

        /// <summary>
        /// Sorting enum values
        /// </summary>
        public enum FilterSortingEnum
        {
            NameAscending = 1,
            CountDescending = 2
        }

        /// <summary>
        ///  flags
        /// </summary>
        [Flags]
        public enum FilterDisplayOptionFlags
        {
            /// <summary>
            /// Don't display the filters with 100% concerned
            /// </summary>
            Hide100Percent = 0x1,
            /// <summary>
            /// By default the filter pane should be collapsed
            /// </summary>
            CollapseByDefault = 0x2,
            /// <summary>
            /// the filter pane should be collapsed
            /// </summary>
            ShowOnlyList = 0x4,
        }
    }

}
