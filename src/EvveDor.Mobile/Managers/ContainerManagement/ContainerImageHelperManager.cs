/*
 * Forwards container photo work to the injected IContainerImageHelper. Choosing or taking a photo
 * returns a MediaFile, and the two image getters return raw bytes for the full image or its
 * thumbnail. Each method passes the container through unchanged and returns the helper's task
 * without awaiting it.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.ContainerManagement;
using EvveDor.Mobile.Models.Containers;
using Plugin.Media.Abstractions;

namespace EvveDor.Mobile.Managers.ContainerManagement
{
    public class ContainerImageHelperManager
    {
        readonly IContainerImageHelper _ContainerImageHelper;

        public ContainerImageHelperManager(IContainerImageHelper containerImageHelper)
        {
            _ContainerImageHelper = containerImageHelper;
        }


        public Task<MediaFile> ChoosePhoto(Container container) => _ContainerImageHelper.ChoosePhoto(container);
        public Task<byte[]> GetImageThumbnail(Container container) => _ContainerImageHelper.GetImageThumbnail(container);
        public Task<byte[]> GetImage(Container container) => _ContainerImageHelper.GetImage(container);
        public Task<MediaFile> TakePhoto(Container container) => _ContainerImageHelper.TakePhoto(container);
    }
}
