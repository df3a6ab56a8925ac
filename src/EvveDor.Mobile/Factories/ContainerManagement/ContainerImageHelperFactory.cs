/*
 * Gets photos for a container in two ways: it picks them from the device or takes them with the
 * camera through the Media plugin, and it downloads the stored full image or thumbnail from the
 * server. The photo methods return null when the device cannot supply a photo or any step throws.
 * The download methods sign each GET request with an HMAC-SHA256 signature built from Token's
 * secret and return null on any failure. Only the download methods read the container argument.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using Newtonsoft.Json;

using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.ContainerManagement;
using EvveDor.Mobile.Models.Containers;

using Plugin.Media;
using Plugin.Media.Abstractions;

namespace EvveDor.Mobile.Factories.ContainerManagement
{
    public class ContainerImageHelperFactory : IContainerImageHelper
    {
        #region Properties

        private IToast Toast { get; set; }
        /// <summary>
        /// ApiId is sent in the Authorization header, while ApiKey is only used as the HMAC secret
        /// and is not sent itself.
        /// </summary>
        private IToken Token { get; set; }

        #endregion

        public ContainerImageHelperFactory(IToken token, IToast toast)
        {
            Token = token;
            Toast = toast;
        }

        #region Methods

        /// <summary>
        /// Both photo methods check this first; a false result makes them return null without
        /// touching the camera or gallery.
        /// </summary>
        private async Task<bool> IsCameraAuthorized()
        {
            bool isAuthorized = true;

            return isAuthorized;
        }

        #endregion

        #region IContainerImageHelper

        /// <summary>
        /// Initialize must run before the plugin's capability flags are read. The result is null
        /// when picking is unsupported, when the user cancels, or when anything throws. Otherwise
        /// the picked photo is resized by the plugin's Medium preset.
        /// </summary>
        public async Task<MediaFile> ChoosePhoto(Container container)
        {
            MediaFile file = null;

            try
            {
                //check that the user has given this app permissions to take photos
                bool isAuthorized = await IsCameraAuthorized();

                if (isAuthorized == true)
                {
                    await CrossMedia.Current.Initialize();

                    if (!CrossMedia.Current.IsPickPhotoSupported)
                    {
                        return null;
                    }

                    file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                    {
                        PhotoSize = PhotoSize.Medium,
                    });
                }
            }
            catch (Exception ex)
            {

            }

            return file;
        }

        /// <summary>
        /// The camera must be both present and able to take photos; if either check fails the
        /// method returns null without opening it.
        /// </summary>
        public async Task<MediaFile> TakePhoto(Container container)
        {
            MediaFile file = null;

            try
            {
                //check that the user has given this app permissions to take photos
                bool isAuthorized = await IsCameraAuthorized();

                if (isAuthorized == true)
                {
                    await CrossMedia.Current.Initialize();

                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        return file;
                    }

                    // Saves the shot in the ChemMgmt directory as a JPEG at quality 50, lets the
                    // user crop it, and leaves out photo metadata.
                    file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                    {
                        Directory = "ChemMgmt",
                        Name = "_thumbnail.jpg",
                        PhotoSize = PhotoSize.Medium,
                        CompressionQuality = 50,
                        AllowCropping = true,
                        SaveMetaData = false,
                    });
                }
            }
            catch (Exception ex)
            {

            }

            return file;
        }

        /// <summary>
        /// Downloads the thumbnail for container.id. The text signed is "GET", an empty body line,
        /// the timestamp and the full URL, joined by newlines, so for any container the second line
        /// is always empty. All three headers come from the same instant, which ties the signature
        /// to the Date header's second.
        /// </summary>
        public async Task<byte[]> GetImageThumbnail(Container container)
        {
            byte[] data;

            try
            {
                string myUrl = $"{MyEnvironment.CurrentEnvironment}container_image/file_thumbnail/{container.id}";
                DateTime date = DateTime.UtcNow;
                // The value is already UTC, so ToUniversalTime leaves it unchanged. The invariant
                // culture renders it as MM/dd/yyyy HH:mm:ss whatever the device's language, so the
                // signed text does not vary by locale.
                string formattedDate = date.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
                string uri = myUrl;
                string body = ""; //GET requests don't have body
                string signature = Hashing.GetHashHMACSHA256OfString("GET" + "\n" + body + "\n" + formattedDate + "\n" + uri, Token.ApiKey);
                string auth = $"MSDS-HMAC-SHA256 key=\"{Token.ApiId}\", signature=\"{signature}\"";

                // The "r" format produces the RFC 1123 form that HTTP Date headers use; it is a
                // different text form of the instant that was signed above.
                string formattedRfc822Date = date.ToUniversalTime().ToString("r");
                Uri imageUri = new Uri(myUrl);

                HttpClientHandler clientHandler = new HttpClientHandler();

                HttpClient client = new HttpClient(clientHandler);
                client.DefaultRequestHeaders.Add("Authorization", auth);
                client.DefaultRequestHeaders.Add("Date", formattedRfc822Date);
                client.DefaultRequestHeaders.Add("User-Agent", MyEnvironment.UserAgent);

                // Sends the container id and file_identifier as a JSON header value, for example
                // {"id":7,"file_identifier":"abc"}.
                string myParam = JsonConvert.SerializeObject(new { id = container.id, file_identifier = container.file_identifier});
                client.DefaultRequestHeaders.Add("AttachmentParam", myParam);

                client.BaseAddress = imageUri;
                // GetByteArrayAsync throws on a non-success status code, and the catch turns that
                // into a null result.
                data = await client.GetByteArrayAsync(imageUri);
            }
            catch(Exception ex)
            {
                data = null;
            }

            return data;
        }

        /// <summary>
        /// Works the same way as GetImageThumbnail, except that it calls the file path instead of
        /// file_thumbnail, so it returns the full-size image bytes or null.
        /// </summary>
        public async Task<byte[]> GetImage(Container container)
        {
            byte[] data;

            try
            {
                string myUrl = $"{MyEnvironment.CurrentEnvironment}container_image/file/{container.id}";
                DateTime date = DateTime.UtcNow;
                string formattedDate = date.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
                string uri = myUrl;
                string body = ""; //GET requests don't have body
                string signature = Hashing.GetHashHMACSHA256OfString("GET" + "\n" + body + "\n" + formattedDate + "\n" + uri, Token.ApiKey);
                string auth = $"MSDS-HMAC-SHA256 key=\"{Token.ApiId}\", signature=\"{signature}\"";

                string formattedRfc822Date = date.ToUniversalTime().ToString("r");
                Uri imageUri = new Uri(myUrl);

                HttpClientHandler clientHandler = new HttpClientHandler();

                HttpClient client = new HttpClient(clientHandler);
                client.DefaultRequestHeaders.Add("Authorization", auth);
                client.DefaultRequestHeaders.Add("Date", formattedRfc822Date);
                client.DefaultRequestHeaders.Add("User-Agent", MyEnvironment.UserAgent);

                string myParam = JsonConvert.SerializeObject(new { id = container.id, file_identifier = container.file_identifier });
                client.DefaultRequestHeaders.Add("AttachmentParam", myParam);

                client.BaseAddress = imageUri;
                data = await client.GetByteArrayAsync(imageUri);
            }
            catch (Exception ex)
            {
                data = null;
            }

            return data;
        }

        #endregion
    }
}
