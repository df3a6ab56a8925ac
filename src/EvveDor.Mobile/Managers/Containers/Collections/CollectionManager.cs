/*
 * Implements ICollectionFactory by passing every call to another ICollectionFactory supplied in
 * the constructor, so code that takes the interface can be given this manager wrapping whatever
 * factory was injected. Each method returns the inner task as is, without awaiting, so results and
 * exceptions come straight from that factory. Membership changes take one collection id and a list
 * of container ids, so one call covers several containers.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Containers.Collections;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Containers.Collections;

namespace EvveDor.Mobile.Managers.Containers.Collections
{
    public class CollectionManager : ICollectionFactory
    {
        readonly ICollectionFactory CollectionFactory;

        public CollectionManager(ICollectionFactory collectionFactory)
        {
            CollectionFactory = collectionFactory;
        }


        public Task<(bool, int)> AddEdit(Collection collection) => CollectionFactory.AddEdit(collection);

        public Task<HttpWebResponse> AddEditCollectionContainer(int ebinderCollectionId, List<int> ebinderContainerIds) => CollectionFactory.AddEditCollectionContainer(ebinderCollectionId, ebinderContainerIds);
        public Task<HttpWebResponse> RemoveCollectionContainer(int ebinderCollectionId, List<int> ebinderContainerIds) => CollectionFactory.RemoveCollectionContainer(ebinderCollectionId, ebinderContainerIds);
        public Task<HttpWebResponse> Delete(int ebinderCollectionId) => CollectionFactory.Delete(ebinderCollectionId);
        public Task<SearchResults<Collection>> Get() => CollectionFactory.Get();
        public Task<SearchResults<Models.Containers.Container>> GetCollectionContainer(ContainerSearchParameters parameters) => CollectionFactory.GetCollectionContainer(parameters);
    }
}
