/*
 * Generic search result shape: a list of T plus a separate total result count.
 */
using System.Collections.Generic;

namespace EvveDor.Mobile.Interfaces
{
    public interface ISearchResults<T>
    {
        IList<T> results { get; set; }

        int total_result_count { get; set; }
    }
}
