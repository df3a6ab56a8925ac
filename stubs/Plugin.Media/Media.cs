// Stand-in for Plugin.Media: camera and gallery; the picture is a file the host names.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static partial class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }

    /// <summary>Camera and gallery give the file at PicturePath; with none, the user cancelled.</summary>
    sealed class MediaImplementation : IMedia
    {
        internal string PicturePath { get; set; }

        /// <summary>
        /// These flags are fixed at true here, whereas Plugin.Media reports whether the device
        /// actually has a camera and supports taking and picking photos.
        /// </summary>
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
            => Task.FromResult(PicturePath != null && File.Exists(PicturePath) ? new MediaFile(PicturePath) : null);

        /// <summary>The picture is copied to Pictures/Directory/Name in the app's files, where the camera would store it.</summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            if (PicturePath == null || !File.Exists(PicturePath)) return Task.FromResult<MediaFile>(null);
            var folder = Path.Combine(Android.App.Application.DataDirectory, "files", "Pictures", options?.Directory ?? "");
            Directory.CreateDirectory(folder);
            var target = Path.Combine(folder, string.IsNullOrEmpty(options?.Name) ? Path.GetFileName(PicturePath) : options.Name);
            // PhotoSize, CompressionQuality and AllowCropping are ignored and the file is copied
            // byte for byte, whereas Plugin.Media resizes and compresses the photo to match them.
            File.Copy(PicturePath, target, true);
            return Task.FromResult(new MediaFile(target));
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public partial interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<bool> Initialize();
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }

    public enum PhotoSize
    {
        Medium = 1,
        Full = 3,
    }

    public partial class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
    }

    public partial class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int CompressionQuality { get; set; } = 100;
        public bool AllowCropping { get; set; }
        public bool SaveMetaData { get; set; } = true;
    }

    /// <summary>A picture file.</summary>
    public sealed partial class MediaFile
    {
        public MediaFile(string path) { Path = path; }

        public string Path { get; }
    }
}
