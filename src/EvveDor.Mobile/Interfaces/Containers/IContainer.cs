/*
 * Declares the container service: create, clone, edit and delete containers, add, edit or delete
 * their images, look them up by ID, barcode, document or location, search and suggest, change
 * status or move in batches, and read or replace inventory records. Several mutating calls return
 * the raw HttpWebResponse, while reads return model objects or collections.
 */
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Containers
{
    public interface IContainer
    {
        Task AddContainerImage(ContainerImageParameters containerImageParameters);

        Task EditContainerImage(ContainerImageParameters containerImageParameters);

        Task<Container> AddContainer(Container container);

        Task<HttpWebResponse> DeleteContainer(int id);

        /// <summary>
        /// Batch form of DeleteContainer, taking a list of IDs.
        /// </summary>
        Task<HttpWebResponse> DeleteContainers(List<int> containerIds);

        Task<HttpWebResponse> DeleteContainerImage(int containerId);

        /// <summary>
        /// Batch form of DeleteContainerImage, taking a list of container IDs.
        /// </summary>
        Task<HttpWebResponse> DeleteContainersImage(List<int> containerIds);

        Task<ICollection<ContainerSearchSuggestion>> GetSuggestions(string searchTerm);

        /// <summary>
        /// Accepts a single barcode and a list of barcodes in the same call.
        /// </summary>
        Task<ICollection<Container>> GetContainersByBarcode(string barcode, List<string> barcodeList);

        Task<ICollection<Container>> GetContainersByDocument(int documentId);

        /// <summary>
        /// The parameter named documentId is combined with a location ID to narrow the lookup.
        /// </summary>
        Task<ICollection<Container>> GetContainersByLocation(int documentId, int locationId);

        Task<Container> GetContainer(int id);

        Task<Container> CloneContainer(Container container);

        /// <summary>
        /// The generic type parameter lets each caller choose the type the edit result is returned
        /// as.
        /// </summary>
        Task<T> EditContainer<T>(Container container);

        Task<ContainerSearchResult> SearchContainers(ContainerSearchParameters parameters);

        /// <summary>
        /// The file identifier is a nullable Guid, so a path can be requested without one.
        /// </summary>
        Task<string> ContainerImageFilePath(int containerId, System.Guid? fileIdentifier);

        Task<ICollection<Container>> GetContainers();

        Task<HttpWebResponse> UpdateContainerStatus(ContainerStatusHelper containerStatusHelper);

        Task<HttpWebResponse> MoveContainerBatch(MoveContainerHelper moveContainerHelper);

        Task<ICollection<InventoryDataRecord>> GetInventoryData(int containerId);

        /// <summary>
        /// Takes the whole collection of inventory records for one container in a single call.
        /// </summary>
        Task<HttpWebResponse> UpdateInventoryData(int containerId, ICollection<InventoryDataRecord> inventoryData);
    }
}
