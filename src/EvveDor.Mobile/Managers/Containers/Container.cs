/*
 * Gives app code one object for container work by forwarding each call to the injected IContainer.
 * That covers adding, cloning, editing, searching and fetching containers, plus their images,
 * status, moves and inventory records. Every method returns the inner task without awaiting it, so
 * results and exceptions come straight from the IContainer implementation. Single and batch forms
 * sit side by side, one taking an id and the other a list of ids. The two static properties are
 * used by no method here; being static, each holds one value shared by every instance and caller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.Models.Scan.Containers;

namespace EvveDor.Mobile.Managers.Containers
{
    public class Container
    {
        readonly IContainer _Container;

        /// <summary>
        /// No method here sets or reads it, so it holds whatever other code last assigned, and null
        /// until then.
        /// </summary>
        public static Models.Containers.Container ContainerData { get; set; }
        /// <summary>
        /// Holds scan results rather than container models, and like ContainerData keeps its value
        /// for the life of the process.
        /// </summary>
        public static List<ScanResult> Containers { get; set; }


        public Container(IContainer container)
        {
            _Container = container;
        }

        //ADD 
        public Task<Models.Containers.Container> AddContainer(Models.Containers.Container container) => _Container.AddContainer(container);
        //UPLOAD IMAGE
        public Task AddContainerImage(ContainerImageParameters containerImageParameters) => _Container.AddContainerImage(containerImageParameters);
        //EDIT IMAGE
        public Task EditContainerImage(ContainerImageParameters containerImageParameters) => _Container.EditContainerImage(containerImageParameters);
        //DELETE IMAGE
        public Task<System.Net.HttpWebResponse> DeleteContainerImage(int containerId) => _Container.DeleteContainerImage(containerId);
        /// <summary>
        /// Batch form of DeleteContainerImage: the whole id list goes to IContainer in one call.
        /// </summary>
        public Task<System.Net.HttpWebResponse> DeleteContainersImage(List<int> containerIds) => _Container.DeleteContainersImage(containerIds);
        //DELETE CONTAINERS
        public Task<System.Net.HttpWebResponse> DeleteContainer(int id) => _Container.DeleteContainer(id);
        /// <summary>
        /// Takes a list of ids in one call, unlike DeleteContainer above, which takes a single id.
        /// </summary>
        public Task<System.Net.HttpWebResponse> DeleteContainers(List<int> containerIds) => _Container.DeleteContainers(containerIds);
        //GET SUGGESTIONS
        public Task<ICollection<ContainerSearchSuggestion>> GetSuggestions(string searchTerm) => _Container.GetSuggestions(searchTerm);
        //GET CONTAINERS BY BARCODES
        public Task<ICollection<Models.Containers.Container>> GetContainersByBarcode(string barcode, List<string> barcodeList) => _Container.GetContainersByBarcode(barcode, barcodeList);
        //GET CONTAINERS
        public Task<ICollection<Models.Containers.Container>> GetContainersByDocument(int documentId) => _Container.GetContainersByDocument(documentId);
        /// <summary>
        /// Narrows GetContainersByDocument to one location; both ids go to IContainer unchanged.
        /// </summary>
        public Task<ICollection<Models.Containers.Container>> GetContainersByLocation(int documentId, int locationId) => _Container.GetContainersByLocation(documentId, locationId);
        public Task<Models.Containers.Container> GetContainer(int id) => _Container.GetContainer(id);
        //CLONE CONTAINER
        public Task<Models.Containers.Container> CloneContainer(Models.Containers.Container container) => _Container.CloneContainer(container);
        //EDIT CONTAINER
        public Task<T> EditContainer<T>(Models.Containers.Container container) => _Container.EditContainer<T>(container);
        //CONTAINER IMAGE FILE PATH
        public Task<string> ContainerImageFilePath(int containerId, System.Guid? fileIdentifier) => _Container.ContainerImageFilePath(containerId, fileIdentifier);
        //SEARCH CONTAINER
        public Task<ContainerSearchResult> SearchContainers(ContainerSearchParameters parameters) => _Container.SearchContainers(parameters);
        //GET CONTAINERS   
        public Task<ICollection<Models.Containers.Container>> GetContainers() => _Container.GetContainers();
        //UPDATE CONTAINER STATUS
        public Task<System.Net.HttpWebResponse> UpdateContainerStatus(ContainerStatusHelper containerStatusHelper) => _Container.UpdateContainerStatus(containerStatusHelper);
        //MOVE CONTAINERS
        public Task<System.Net.HttpWebResponse> MoveContainerBatch(MoveContainerHelper moveContainerHelper) => _Container.MoveContainerBatch(moveContainerHelper);
        //INVENTORY
        public Task<System.Net.HttpWebResponse> UpdateInventoryData(int containerId, ICollection<InventoryDataRecord> inventoryData) => _Container.UpdateInventoryData(containerId, inventoryData);
        /// <summary>
        /// Returns the same record type that UpdateInventoryData sends, for one container id.
        /// </summary>
        public Task<ICollection<InventoryDataRecord>> GetInventoryData(int containerId) => _Container.GetInventoryData(containerId);
    }
}
