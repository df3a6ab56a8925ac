/*
 * Wraps the container REST endpoints for the mobile app. Each method builds a path and a parameter
 * object and passes them to the shared ServiceClient, whose API id and key the constructor copies
 * from the token. Most calls are the synchronous ServiceClient.MakeRequest wrapped in Task.Run,
 * and every one of them passes true and the "eBinder App" tag. The two image upload methods build
 * their own HttpClient instead. They sign each request with an HMAC-SHA256 over the verb, a
 * timestamp and the full URL, keyed with the same API key, and send the image bytes as multipart
 * form data. Container writes stamp update_source with the class constant, except the status
 * update, which takes its source from the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;
using System.Net;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Models;
using Newtonsoft.Json;
using System.Net.Http;
using Plugin.Media.Abstractions;
using System.Globalization;

namespace EvveDor.Mobile.WebServices.Containers
{
    /// <summary>
    /// One instance is bound to one API id and key pair, so calls made with other credentials need
    /// a new instance.
    /// </summary>
    public class ContainerService : BaseService, IContainer
    {
        // update source sent to the server for updates made using eBinder app
        private const int document_update_status = 3;

        /// <summary>
        /// Creates a fresh ServiceClient for each service instance and copies the token's API id
        /// and key onto it. Both the MakeRequest calls and the hand-built signatures in the image
        /// methods read these two values.
        /// </summary>
        public ContainerService(IToken token)
        {
            ServiceClient = new ServiceClient();
            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }

        /// <summary>
        /// Creates a container in the database and returns the created container
        /// </summary>
        /// <param name="container"></param>
        public async Task<Container> AddContainer(Container container)
        {
            // The lambda assigns the server's reply back into the captured container parameter.
            // After the await, the method therefore returns the created record rather than the
            // object that was passed in.
            var response = await Task.Run(() =>
            {
                // Unlike the EditContainer body, this one has no id, quantity, custom_container_id
                // or created_by names. The update_source value comes from the class constant, not
                // from the container.
                var parameters = new
                {
                    barcode = container.barcode,
                    count = container.count,
                    custom_field = container.custom_field,
                    display_id = container.display_id,
                    name = container.name,
                    document_id = container.document_id,
                    end_date = container.end_date,
                    exclude_regulatory = container.exclude_regulatory,
                    expiration_date = container.expiration_date,
                    location_confidential = container.location_confidential,
                    location_id = container.location_id,
                    pressure = container.pressure,
                    previous_location_id = container.previous_location_id,
                    size = container.size,
                    start_date = container.start_date,
                    status = container.status,
                    temperature = container.temperature,
                    type_id = container.type_id,
                    uom = container.uom,
                    weight_in_pounds = container.weight_in_pounds,
                    container_owner_first_name = container.container_owner_first_name,
                    container_owner_last_name = container.container_owner_last_name,
                    custom_field_1 = container.custom_field_1,
                    custom_field_2 = container.custom_field_2,
                    cloned_from_ebinder_container_id = container.cloned_from_ebinder_container_id,
                    custom_weight_in_pounds = container.custom_weight_in_pounds,
                    update_source = document_update_status,
                    move_date = container.move_date
                };

                // MakeRequest is synchronous and returns the deserialized Container, which is why
                // the call sits inside Task.Run.
                container = ServiceClient.MakeRequest<Container>("containers", parameters, true, "POST", "eBinder App");
                return container;
            });
            return container;
        }

        /// <summary>
        /// Uploads image bytes by a signed PUT to the container_image endpoint. It builds its own
        /// HttpClient because the body is multipart form data rather than a parameter object. It
        /// completes without a value, and a non-success reply surfaces as an exception.
        /// </summary>
        public async Task AddContainerImage(ContainerImageParameters containerImageParameters)
        {
            try
            {
                // The full URL is the current environment base plus the endpoint name, so the base
                // needs to end with a slash for the two to join into a valid path.
                var apiServerUrl = MyEnvironment.CurrentEnvironment + "container_image";
                var uri = new Uri(apiServerUrl);
                var fileFormatHelper = new FileFormatHelper();
                // Establish a signature for this request
                var date = DateTime.UtcNow;
                // This timestamp text goes into the signed string. The Date header below is
                // formatted separately from the same instant.
                string dateString = date.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
                // The full URL, not just the endpoint name, is what gets signed.
                var requestString = apiServerUrl;

                // The verb is part of the signed text, so it has to match the PutAsync call below.
                // Changing one without the other signs a different request than the one sent.
                string HTTPVerb = "PUT";
                var contentMd5 = "";
                // create a string by concating verb, api path, then datetime with new lines.
                var StringToHash = HTTPVerb + "\n" + contentMd5 + "\n" + dateString + "\n" + requestString;
                // compute hash for this request using API Key and hashing library
                string Hash = Hashing.GetHashHMACSHA256OfString(StringToHash, ServiceClient.APIKey);

                // The header value names the scheme, then carries the API id and the computed
                // signature, each in quotes.
                string Authorization = string.Format("MSDS-HMAC-SHA256 key=\"{0}\", signature=\"{1}\"", ServiceClient.APIID, Hash);

                var headers = new Dictionary<string, string>();


                // The "r" pattern yields the RFC 1123 form that HTTP Date headers use.
                string dateUtcString = date.ToUniversalTime().ToString("r"); 

          

                var handler = new HttpClientHandler();

                // This is a hack to support the development server environment. That's the only place that needs to return something different
                if (MyEnvironment.CurrentEnvironment.Contains("dev") || MyEnvironment.CurrentEnvironment.Contains("staging"))
                {
                    handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                    {
                        return true;
                    };
                }

                // A new client is created per call. Because the headers go on
                // DefaultRequestHeaders, they apply to the single PutAsync below.
                var client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Authorization", Authorization);
                client.DefaultRequestHeaders.Add("Date", dateUtcString);
                client.DefaultRequestHeaders.Add("User-Agent", MyEnvironment.UserAgent);
                //add the container Image parms object that contains the attachment GUID so we can rename or generate list later
                var fileParam = JsonConvert.SerializeObject(containerImageParameters);
                // The whole parameter object travels as JSON in this header, alongside the raw
                // bytes in the body.
                client.DefaultRequestHeaders.Add("FileParam",fileParam);
                // to ipad/iphone specify only if we wire in file content, used server side to trigger cloud write
                client.DefaultRequestHeaders.Add("HasFormData","true");
                // image_databyte must be set, because ByteArrayContent throws on a null array
                // before any request is sent.
                HttpContent content = new ByteArrayContent(containerImageParameters.image_databyte);
                MultipartFormDataContent form = new MultipartFormDataContent();
                // The multipart part is named file and takes its file name from the attachment, so
                // container_image_attachment must not be null.
                form.Add(content, "file", containerImageParameters.container_image_attachment.file_name);

                var result = await client.PutAsync(uri, form);
                // Throws HttpRequestException for any non-2xx reply, which the catch below passes
                // on unchanged.
                result.EnsureSuccessStatusCode();
            }
            catch(Exception)
            {
                // The bare throw keeps the original stack trace. The catch adds no handling of its
                // own.
                throw;
            }
          

        }

        /// <summary>
        /// Edits an image for a container image edit
        /// </summary>
        /// <param name="containerImageParameters"></param>
        public async Task EditContainerImage(ContainerImageParameters containerImageParameters)
        {
            // Performs the same signed multipart upload as AddContainerImage, except the request
            // is a POST. Keep the two methods in step when changing the signing or the headers.
            try
            {
                var apiServerUrl = MyEnvironment.CurrentEnvironment + "container_image";
                var uri = new Uri(apiServerUrl);
                var fileFormatHelper = new FileFormatHelper();
                // Establish a signature for this request
                var date = DateTime.UtcNow;
                string dateString = date.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
                var requestString = apiServerUrl;

                // POST here matches PostAsync below, because the verb is part of what the
                // signature covers.
                string HTTPVerb = "POST";
                var contentMd5 = "";
                // create a string by concating verb, api path, then datetime with new lines.
                var StringToHash = HTTPVerb + "\n" + contentMd5 + "\n" + dateString + "\n" + requestString;
                // compute hash for this request using API Key and hashing library
                string Hash = Hashing.GetHashHMACSHA256OfString(StringToHash, ServiceClient.APIKey);

                // Built the same way as in AddContainerImage, from the API id and the signature
                // over the POST string.
                string Authorization = string.Format("MSDS-HMAC-SHA256 key=\"{0}\", signature=\"{1}\"", ServiceClient.APIID, Hash);

                var headers = new Dictionary<string, string>();


                // The RFC 1123 text for the Date header, taken from the same instant that was
                // signed.
                string dateUtcString = date.ToUniversalTime().ToString("r");



                var handler = new HttpClientHandler();

                // This is a hack to support the development server environment. That's the only place that needs to return something different
                if (MyEnvironment.CurrentEnvironment.Contains("dev") || MyEnvironment.CurrentEnvironment.Contains("staging"))
                {
                    handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                    {
                        return true;
                    };
                }

                // A new client per call, carrying the same four custom headers as the add path.
                var client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Authorization", Authorization);
                client.DefaultRequestHeaders.Add("Date", dateUtcString);
                client.DefaultRequestHeaders.Add("User-Agent", MyEnvironment.UserAgent);
                //add the container Image parms object that contains the attachment GUID so we can rename or generate list later
                var fileParam = JsonConvert.SerializeObject(containerImageParameters);
                // The full parameter object travels as JSON here, as in the add path.
                client.DefaultRequestHeaders.Add("FileParam", fileParam);
                // to ipad/iphone specify only if we wire in file content, used server side to trigger cloud write
                client.DefaultRequestHeaders.Add("HasFormData", "true");
                HttpContent content = new ByteArrayContent(containerImageParameters.image_databyte);
                MultipartFormDataContent form = new MultipartFormDataContent();
                // The part is named file and uses the attachment's file name, so both the bytes
                // and the attachment must be present.
                form.Add(content, "file", containerImageParameters.container_image_attachment.file_name);

                var result = await client.PostAsync(uri, form);
                // A non-2xx reply throws, and the catch below rethrows it as is.
                result.EnsureSuccessStatusCode();
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Uses an api call to remove a container image
        /// </summary>
        /// <param name="containerId">container id for the container image record </param>
        public async Task<HttpWebResponse> DeleteContainerImage(int containerId)
        {
            // Removes the image record for one container through MakeRequest, returning the reply
            // as an HttpWebResponse.
            HttpWebResponse response = null;
            // The char '/' concatenates as text, so containerId 42 gives container_image/42.
            var methodPath = "container_image" + '/' + containerId.ToString();
            response = await Task.Run(() =>
            {
                // No body is sent; the id travels only in the path.
                response = ServiceClient.MakeRequest<HttpWebResponse>(methodPath, null, true, "DELETE", "eBinder App");
                return response;
            });

            return response;

        }


        /// <summary>
        /// Uses an api call to remove a list of container images no need to await
        /// </summary>
        /// <param name="containerIds">container ids for the container image records to delete</param>
        public async Task<HttpWebResponse> DeleteContainersImage(List<int> containerIds)
        {
            // Deletes several image records in one call by sending the ids as the request body
            // instead of in the path.
            HttpWebResponse response = null;
            var methodPath = "container_image";
            response = await Task.Run(() =>
            {
                // The list becomes an array body on the bare container_image path, so ids [3, 8]
                // go out in a single DELETE.
                response = ServiceClient.MakeRequest<HttpWebResponse>(methodPath, containerIds.ToArray(), true, "DELETE", "eBinder App");
                return response;
            });
            return response;
        }

        /// <summary>
        /// Deletes a list of containers
        /// </summary>
        /// <param name="containerIds"></param>
        public async Task<HttpWebResponse> DeleteContainers(List<int> containerIds)
        {
            // Same array-body DELETE as DeleteContainersImage, but aimed at the containers path.
            HttpWebResponse response = null;
            var methodPath = "containers";
            response = await Task.Run(() =>
            {
                // A list of ids such as [5, 9] becomes the request body, and the path carries no
                // id.
                response = ServiceClient.MakeRequest<HttpWebResponse>(methodPath, containerIds.ToArray(), true, "DELETE", "eBinder App");
                return response;
            });
            return response;
        }

        /// <summary>
        /// Deletes a container
        /// </summary>
        /// <param name="id"></param>
        public async Task<HttpWebResponse> DeleteContainer(int id)
        {
            HttpWebResponse response = null;
            // Id 7 gives containers/7, and no body is sent.
            var methodPath = "containers" + '/' + id.ToString();
            response = await  Task.Run(() =>
            {
                response = ServiceClient.MakeRequest<HttpWebResponse>(methodPath, null, true, "DELETE", "eBinder App");
                return response;
            });
            return response;
        }

        /// <summary>
        /// Gets a list of container suggestions
        /// </summary>
        /// <param name="searchTerm"></param>
        /// <returns></returns>
        public async Task<ICollection<ContainerSearchSuggestion>> GetSuggestions(string searchTerm)
        {
            // The trailing slash is part of the path, and the term goes in a POST body under the
            // name searchTerm.
            var methodPath = "containers/suggestions/";
            ICollection<ContainerSearchSuggestion> response = null;
            response = await Task.Run(() =>
            {
                var parameters = new { searchTerm = searchTerm };
                response = ServiceClient.MakeRequest<ICollection<ContainerSearchSuggestion>>(methodPath, parameters, true, "POST", "eBinder App");
                return response;
            });
            return response;
        }

        /// <summary>
        ///  Takes in a barcode, makes a request to the server and returns a list of Containers that match the given 
        ///  barcode or barcode list
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="barcodeList"></param>
        /// <returns></returns>
        public async Task<ICollection<Container>> GetContainersByBarcode(string barcode, List<string> barcodeList = null)
        {
            var methodPath = "containers_by_barcode";
            ICollection<Container> response = null;
            // Returns whatever collection MakeRequest deserializes, without any filtering here.
            response = await Task.Run(() =>
            {
                // A null barcodeList becomes an empty list, so barcode_list is always sent as an
                // array. A single barcode and a list can be sent together.
                var parameters = new
                {
                    barcode = barcode,
                    barcode_list = barcodeList == null ? new List<string>() : barcodeList,
                };
                response = ServiceClient.MakeRequest<ICollection<Container>>(methodPath, parameters, true, "POST", "eBinder App");
                return response;
            });
            return response;
        }

        /// <summary>
        /// Updates a container status
        /// </summary>
        /// <param name="containerStatusHelper"></param>
        /// <returns></returns>
        public async Task<HttpWebResponse> UpdateContainerStatus(ContainerStatusHelper containerStatusHelper)
        {
            var methodPath = "containers/update_status";
            HttpWebResponse response = null;
            response = await Task.Run(() =>
            {
                // Maps helper fields to server names: status_id goes out as status and
                // update_source_id as update_source. This is the one write that uses the caller's
                // source instead of the class constant.
                var parameters = new
                {
                    container_document_ids = containerStatusHelper.container_document_ids,
                    status = containerStatusHelper.status_id,
                    update_source = containerStatusHelper.update_source_id
                };
                response = ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, true, "POST", "eBinder App");
                return response;
            });
            return response;
        }

        /// <summary>
        /// Gets inventory data records based on the container
        /// </summary>
        /// <param name="containerId"></param>
        /// <returns></returns>
        public async Task<ICollection<InventoryDataRecord>> GetInventoryData(int containerId)
        {
            // containerId 12 gives containers/inventory_data/12, the same path UpdateInventoryData
            // writes to with PUT.
            var methodPath = "containers/inventory_data" + '/' + containerId.ToString();
            InventoryData response = null;
            response = await Task.Run(() =>
            {
                response = ServiceClient.MakeRequest<InventoryData>(methodPath, null, true, "GET", "eBinder App");
                return response;
            });
            // The server replies with an InventoryData wrapper, and only its inventory_data
            // collection is returned.
            return response.inventory_data;
        }


        /// <summary>
        /// Writes inventory records back with a PUT to the same path GetInventoryData reads from.
        /// </summary>
        public async Task<HttpWebResponse> UpdateInventoryData(int containerId, ICollection<InventoryDataRecord> inventoryData)
        {
            HttpWebResponse response = null;
            var methodPath = "containers/inventory_data" + '/' + containerId.ToString();
            response = await Task.Run(() =>
            {
                // Wrapping the collection in InventoryData gives the body the same shape the GET
                // returns.
                var parameters = new InventoryData { inventory_data = inventoryData };
                response = ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, true, "PUT", "eBinder App");
                return response;
            });
            return response;
        }

        /// <summary>
        /// Moves container Batch (multiple at one time)
        /// </summary>
        /// <param name="moveContainerHelper"></param>
        /// <returns></returns>
        public async Task<HttpWebResponse> MoveContainerBatch(MoveContainerHelper moveContainerHelper)
        {
            var methodPath = "containers/batch_move";
            HttpWebResponse response = null;
            response = await Task.Run(() =>
            {
                // Every listed container moves to the one ebinder_location_id with the same
                // move_date.
                var parameters = new
                {
                    container_document_ids = moveContainerHelper.container_document_ids,
                    ebinder_location_id = moveContainerHelper.ebinder_location_id,
                    move_date = moveContainerHelper.move_date
                };
                response = ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, true, "POST", "eBinder App");
                return response;
            });
            return response;
        }

        /// <summary>
        ///  Searches containers via the API
        /// </summary>
        /// <param name="searchParam"></param>
        /// <returns></returns>
        public async Task<ContainerSearchResult> SearchContainers(ContainerSearchParameters searchParam)
        {
            var methodPath = "containers/search";
            ContainerSearchResult response = null;

            response = await Task.Run(() =>
            {
                // Projection initializers take each member's own name, so this body uses
                // PascalCase keys such as SearchTerm and PageNumber, unlike the snake_case names
                // built elsewhere in this class.
                var parameters = new
                {
                    searchParam.SearchTerm,
                    searchParam.ContainerSearchFilters,
                    searchParam.PageNumber,
                    searchParam.PageSize,
                    searchParam.FromEndDate,
                    searchParam.FromExpirationDate,
                    searchParam.FromStartDate,
                    searchParam.LibraryContainerStatusID,
                    searchParam.PageID,
                    searchParam.SortFieldID,
                    searchParam.SortField2ID,
                    searchParam.ToEndDate,
                    searchParam.ToExpirationDate,
                    searchParam.ToStartDate,
                    searchParam.VELSAFENSortID,
                    searchParam.LibraryContainerStatusIDs,
                    searchParam.EbinderCustomGroupIDs,
                    searchParam.EbinderLocationID,
                    searchParam.EbinderDocumentID
                };
                // The reply deserializes into ContainerSearchResult, which holds one page as set
                // by PageNumber and PageSize.
                response = ServiceClient.MakeRequest<ContainerSearchResult>(methodPath, parameters, true, "POST", "eBinder App");
                return response;
            });
            return response;
        }

        /// <summary>
        /// Gets the containers from the API that contains a full catalog
        /// We pull the entire catalog into container room

        /// </summary>
        /// <returns></returns>
        public async Task<ICollection<Container>> GetContainers()
        {
            // Sends an empty anonymous object to containers/all and returns the whole collection,
            // with no paging parameters.
            var methodPath = "containers/all";
            ICollection<Container> response = null;
            response = await Task.Run(() =>
            {
                var parameters = new { };
                response = ServiceClient.MakeRequest<ICollection<Container>>(methodPath, parameters, true, "POST", "eBinder App");
                return response;
            });
            return response;
        }

        /// <summary>
        /// Asks the server for a container image's path and returns it as a plain string. The
        /// fileIdentifier may be null and is then sent as null.
        /// </summary>
        public async Task<string> ContainerImageFilePath(int containerId, Guid? fileIdentifier)
        {
            var methodPath = "container_image/path";
            string response = null;
            response = await Task.Run(() =>
            {
                var parameters = new { containerId = containerId, fileIdentifier = fileIdentifier };
                response = ServiceClient.MakeRequest<string>(methodPath, parameters, true, "POST", "eBinder App");
                return response;
            });
            return response;
        }
        /// <summary>
        /// Gets containers by location and documents - assigns to basket
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="locId"></param>
        /// <returns></returns>
        public async Task<ICollection<Container>> GetContainersByLocation(int documentId, int locId)
        {
            // Fetches every container of the document, then keeps only those at the given location
            // on the client side.
            var methodPath = $"documents/{documentId}/containers";
            ICollection<Container> response = null;
            ICollection<Container> locationContainers = new List<Container>();
            response = await Task.Run(() =>
            {
                response = ServiceClient.MakeRequest<ICollection<Container>>(methodPath, null, true, "GET", "eBinder App");
                return response;
            });

            // A null reply yields an empty list, so this method never returns null.
            if (response != null)
            {
                // Index walk over the whole reply; with location_id values 5, 7, 5 and locId 5,
                // the first and third containers are kept.
                for (int i = 0; i <= response.Count - 1; i++)
                {
                    if (response.ElementAt(i).location_id == locId)
                    {
                        locationContainers.Add(response.ElementAt(i));
                    }
                }
            }

            return locationContainers;
        }

        /// <summary>
        /// Gets containers by document
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public async Task<ICollection<Container>> GetContainersByDocument(int documentId)
        {
            // Sends the same request as GetContainersByLocation without the location filter. Here
            // the server reply, null included, is returned as is.
            var methodPath = $"documents/{documentId}/containers";
            ICollection<Container> response = null;
            response = await Task.Run(() =>
            {
                response = ServiceClient.MakeRequest<ICollection<Container>>(methodPath, null, true, "GET", "eBinder App");
                return response;
            });
            return response;
        }


        /// <summary>
        /// Reads a single container with a GET to containers/{id}, with no body.
        /// </summary>
        public async Task<Container> GetContainer(int id)
        {
            var methodPath = "containers" + '/' + id.ToString();
            Container response = null;
            response = await Task.Run(() =>
            {
                response = ServiceClient.MakeRequest<Container>(methodPath, null, true, "GET", "eBinder App");
                return response;
            });
            return response;
        }


        /// <summary>
        /// Posts the same field set as AddContainer to containers/clone. As there, the captured
        /// container is overwritten with the server reply, and that reply is what gets returned.
        /// </summary>
        public async Task<Container> CloneContainer(Container container)
        {
            var methodPath = "containers/clone";
            var response = await Task.Run(() =>
            {
                var parameters = new
                {
                    barcode = container.barcode,
                    count = container.count,
                    custom_field = container.custom_field,
                    display_id = container.display_id,
                    name = container.name,
                    document_id = container.document_id,
                    end_date = container.end_date,
                    exclude_regulatory = container.exclude_regulatory,
                    expiration_date = container.expiration_date,
                    location_confidential = container.location_confidential,
                    location_id = container.location_id,
                    pressure = container.pressure,
                    previous_location_id = container.previous_location_id,
                    size = container.size,
                    start_date = container.start_date,
                    status = container.status,
                    temperature = container.temperature,
                    type_id = container.type_id,
                    uom = container.uom,
                    weight_in_pounds = container.weight_in_pounds,
                    container_owner_first_name = container.container_owner_first_name,
                    container_owner_last_name = container.container_owner_last_name,
                    custom_field_1 = container.custom_field_1,
                    custom_field_2 = container.custom_field_2,
                    cloned_from_ebinder_container_id = container.cloned_from_ebinder_container_id,
                    custom_weight_in_pounds = container.custom_weight_in_pounds,
                    update_source = document_update_status,
                    move_date = container.move_date
                };
                container = ServiceClient.MakeRequest<Container>(methodPath, parameters, true, "POST", "eBinder App");
                return container;
            });
            return container;

        }

        /// <summary>
        /// The caller picks T, the type MakeRequest deserializes the PUT reply into, such as
        /// Container for the record or HttpWebResponse for the raw reply.
        /// </summary>
        public async Task<T> EditContainer<T>(Container container)
        {
            // The id comes from the container itself, so container.id must already identify an
            // existing record.
            var methodPath = "containers" + '/' + container.id.ToString();
            T response = await Task.Run(() =>
            {
                // Beyond the fields AddContainer sends, this body adds id, custom_container_id,
                // quantity and the created_by names. The id is also part of the path.
                var parameters = new
                {
                    custom_container_id = container.custom_container_id,
                    barcode = container.barcode,
                    count = container.count,
                    created_by_first_name = container.created_by_first_name,
                    created_by_last_name = container.created_by_last_name,
                    custom_field = container.custom_field,
                    display_id = container.display_id,
                    name = container.name,
                    document_id = container.document_id,
                    end_date = container.end_date,
                    exclude_regulatory = container.exclude_regulatory,
                    expiration_date = container.expiration_date,
                    id = container.id,
                    location_confidential = container.location_confidential,
                    location_id = container.location_id,
                    move_date = container.move_date,
                    pressure = container.pressure,
                    previous_location_id = container.previous_location_id,
                    quantity = container.quantity,
                    size = container.size,
                    start_date = container.start_date,
                    status = container.status,
                    temperature = container.temperature,
                    type_id = container.type_id,
                    uom = container.uom,
                    weight_in_pounds = container.weight_in_pounds,
                    container_owner_first_name = container.container_owner_first_name,
                    container_owner_last_name = container.container_owner_last_name,
                    custom_field_1 = container.custom_field_1,
                    custom_field_2 = container.custom_field_2,
                    cloned_from_ebinder_container_id = container.cloned_from_ebinder_container_id,
                    custom_weight_in_pounds = container.custom_weight_in_pounds,
                    update_source = document_update_status
                };
                // Unlike AddContainer and CloneContainer, the passed container is not reassigned,
                // and the reply comes back only as T.
                return ServiceClient.MakeRequest<T>(methodPath, parameters, true, "PUT", "eBinder App");
            });
            return response;
        }
    }
}
