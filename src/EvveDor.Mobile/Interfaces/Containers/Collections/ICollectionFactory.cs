/*
 * Declares operations on container collections: add or edit a collection, attach or detach
 * containers by ID list, delete a collection, list all collections, and search the containers
 * inside one.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Containers.Collections;

namespace EvveDor.Mobile.Interfaces.Containers.Collections
{
    public interface ICollectionFactory
    {
        /// <summary>
        /// Returns a named tuple, so callers read the success flag and the collection ID from the
        /// same result.
        /// </summary>
        Task<(bool Success, int EbinderCollectionID)> AddEdit(Collection collection);

        /// <summary>
        /// The ID list applies to the single collection named by the first argument, and the raw
        /// HttpWebResponse is handed back.
        /// </summary>
        Task<HttpWebResponse> AddEditCollectionContainer(int ebinderCollectionId, List<int> ebinderContainerIds);

        Task<HttpWebResponse> RemoveCollectionContainer(int ebinderCollectionId, List<int> ebinderContainerIds);

        Task<HttpWebResponse> Delete(int ebinderCollectionId);

        Task<SearchResults<Collection>> Get();

        /// <summary>
        /// The collection to search is carried inside the search parameters rather than passed as a
        /// separate ID.
        /// </summary>
        Task<SearchResults<Container>> GetCollectionContainer(ContainerSearchParameters parameters);
    }
}
