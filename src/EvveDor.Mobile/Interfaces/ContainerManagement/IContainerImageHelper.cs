/*
 * Declares photo capture and photo choice for a container, both returning Plugin.Media MediaFile
 * objects, plus fetching that container's image and thumbnail as raw bytes.
 */
using EvveDor.Mobile.Models.Containers;
using Plugin.Media.Abstractions;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.ContainerManagement
{
    public interface IContainerImageHelper
    {
        Task<MediaFile> ChoosePhoto(Container container);

        Task<byte[]> GetImageThumbnail(Container container);

        Task<byte[]> GetImage(Container container);

        Task<MediaFile> TakePhoto(Container container);
    }
}
