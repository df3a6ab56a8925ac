/*
 * Maps a user's stored document containers between local database rows and the app's container
 * model, and resolves scanned barcodes to containers. Reads go through DocumentContainerDatabase
 * and are converted by ConvertContainer. SaveDocumentContainersAsync first clears the document's
 * existing rows, then writes one row per model container, storing null strings as empty strings
 * and dates as short date strings. ScanSavedContainer looks up a scan's text as a barcode and
 * publishes the outcome through static members of Managers.Containers.Container. A single match
 * becomes ContainerData; otherwise AddContainersToResult builds the Containers list in the shared
 * multiScanResult field.
 */
using EvveDor.Mobile.Databases.Container;
using EvveDor.Mobile.Models.Database.Containers;
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using System.Linq;
using EvveDor.Mobile.Models.Scan;
using ZXing;
using EvveDor.Mobile.Managers.Containers;

namespace EvveDor.Mobile.Repositories.Container
{
    /// <summary>
    /// Each instance opens its own DocumentContainerDatabase at the base repository's dbLocation
    /// and keeps one scan result list across calls.
    /// </summary>
    public class DocumentContainerRepository : BaseRepository
    {
        DocumentContainerDatabase DocumentContainerDatabase { get; set; }
        /// <summary>
        /// Reset at the start of each ScanSavedContainer call and then filled by
        /// AddContainersToResult; the list instance itself is handed to the static Containers
        /// member, not a copy of it.
        /// </summary>
        List<ScanResult> multiScanResult = new List<ScanResult>();
        public DocumentContainerRepository()
        {
            DocumentContainerDatabase = new DocumentContainerDatabase(dbLocation);
        }
        /// <summary>
        /// Turns each container into a ScanResult of cell type Container and appends it to
        /// multiScanResult, then publishes the whole list, including any entries already there, to
        /// the static Containers member. With an empty input the published list is whatever
        /// multiScanResult already held, which after ScanSavedContainer's reset is empty.
        /// </summary>
        private void AddContainersToResult(List<Models.Containers.Container> containers)
        {
            foreach (var c in containers)
            {
                var result = new ScanResult();
                result.ID = c.id;
                result.Name = c.name;
                result.Barcode = c.barcode;
                result.CellType = ScanResult.ScanCellType.Container;
                result.Count = c.count;
                result.Location = c.ContainerLocationName;
                result.Status = c.ContainerStatus;
                // The timestamp is the time of this conversion in UTC, not any date stored on the
                // container.
                result.Date = DateTime.UtcNow;
                result.DocumentId = c.document_id;
                multiScanResult.Add(result);
            }
            EvveDor.Mobile.Managers.Containers.Container.Containers = multiScanResult;
        }
        /// <summary>
        /// Copies each database row field by field into a new model container and keeps the input
        /// order; the result has one element per row and is empty for an empty input. Only
        /// StartDate and ExpirationDate need converting, because the row stores them as strings.
        /// </summary>
        private List<Models.Containers.Container> ConvertContainer(List<DocumentContainer> containers)
        {
            List<Models.Containers.Container> modelContainers = new List<Models.Containers.Container>();
            foreach(var sdsContainer in containers)
            {
                Models.Containers.Container container = new Models.Containers.Container();
                container.barcode = sdsContainer.Barcode;
                container.document_id = sdsContainer.DocumentId;
                container.location_id = sdsContainer.LocationId;
                container.count = sdsContainer.Count;
                container.ContainerLocationName = sdsContainer.ContainerLocationName;
                container.ContainerTypePrefix = sdsContainer.ContainerTypePrefix;
                container.ContainerCustomFieldTitle = sdsContainer.ContainerCustomFieldTitle;
                container.created_by_first_name = sdsContainer.CreatedByFirstName;
                container.created_by_last_name = sdsContainer.createdByLastName;
                container.custom_field = sdsContainer.CustomField;
                container.id = sdsContainer.ContainerId;
                container.name = sdsContainer.ContainerName;
                container.display_id = sdsContainer.DisplayId;
                container.exclude_regulatory = sdsContainer.ExcludeRegulatory;
                container.location_confidential = sdsContainer.LocationConfidential;
                container.previous_location_id = sdsContainer.PreviousLocationId;
                container.quantity = sdsContainer.Quantity;
                container.size = sdsContainer.Size;
                container.ContainerStatus = sdsContainer.Status;
                container.ContainerUom = sdsContainer.Uom;
                container.ContainerPressure = sdsContainer.Pressure;
                container.ContainerTemp = sdsContainer.Temperature;
                container.weight_in_pounds = sdsContainer.WeightInPounds;
                container.ContainerPhysicalState = sdsContainer.PhysicalStates;
                container.ContainerVaporDensity = sdsContainer.VaporDensity;
                container.ContainerSpecificGravity = sdsContainer.SpecificGravity;
                container.ContainerTypeName = sdsContainer.ContainerTypeName;
                container.ContainerDocTradeSecret = sdsContainer.ContainerDocTradeSecret;

                // A null or empty stored start date is replaced by the current local time. For
                // example, a row saved by SaveDocumentContainersAsync with no start_date holds "",
                // so every read reports the container as starting at the moment of the read.
                if (string.IsNullOrEmpty(sdsContainer.StartDate))
                {
                    container.start_date = DateTime.Now;
                }
                else
                {
                    // Convert.ToDateTime parses with the current culture, the same culture
                    // ToShortDateString used when saving; a saved short date has no time part, so
                    // the result is midnight of that day.
                    container.start_date = Convert.ToDateTime(sdsContainer.StartDate);
                }
                // Unlike the start date, a missing expiration date stays null.
                if (string.IsNullOrEmpty(sdsContainer.ExpirationDate))
                {
                    container.expiration_date = null;
                }
                else
                {
                    container.expiration_date = Convert.ToDateTime(sdsContainer.ExpirationDate);
                }
                container.container_status_description = sdsContainer.ContainerStatusDescription;
                container.custom_container_id = sdsContainer.CustomContainerId;
                container.container_owner_first_name = sdsContainer.ContainerOwnerFirstName;
                container.container_owner_last_name = sdsContainer.ContainerOwnerLastName;
                container.custom_field_1 = sdsContainer.CustomField1;
                container.custom_field_2 = sdsContainer.CustomField2;
                container.custom_weight_in_pounds = sdsContainer.CustomWeightInPounds;
                container.type_description = sdsContainer.TypeDescription;
                container.manual_conversion = sdsContainer.ManualConversion;
                container.conversion_value = sdsContainer.ConversionValue;
                container.ebinder_document_update_source_id = sdsContainer.EbinderDocumentUpdateSourceId;
                container.cloned_from_ebinder_container_id = sdsContainer.ClonedFromEbinderContainerId;
                modelContainers.Add(container);
            }
            return modelContainers;
        }
        /// <summary>
        /// Removes the stored containers of each listed document for this user, one document at a
        /// time; documents with no rows are skipped, and an empty list does nothing.
        /// </summary>
        public async Task DeleteDocumentsContainerAsync(int cuid, List<int> documentIds)
        {
            foreach (var docId in documentIds)
            {
                var docContainers = (await DocumentContainerDatabase.GetDocumentContainersAsync(cuid, docId)).ToList();
                if (docContainers.Count > 0)
                {
                    await DocumentContainerDatabase.DeleteDocumentContainersAsync(docContainers);
                }
            }
        }
        /// <summary>
        /// Same as the multi-document delete, but for a single document: rows are fetched first and
        /// the delete call is skipped when there are none.
        /// </summary>
        public async Task DeleteDocumentContainerAsync(int cuid, int documentId)
        {
            var docContainers = (await DocumentContainerDatabase.GetDocumentContainersAsync(cuid, documentId)).ToList();
            if (docContainers.Count > 0)
            {
                await DocumentContainerDatabase.DeleteDocumentContainersAsync(docContainers);
            }
        }
        /// <summary>
        /// Looks the row up by user, document and container id and deletes it only if found, so
        /// deleting a container that is not stored does nothing.
        /// </summary>
        public async Task DeleteContainer(int cuid, int documentid, int containerId)
        {
            var container = await GetContainerAsync(cuid, documentid, containerId);
            if(container != null)
            {
                await DocumentContainerDatabase.DeleteDocumentContainer(container);
            }
        }
        public async Task<IEnumerable<DocumentContainer>> GetDocumentContainersAsync(int cuid, int docId)
        {
            return await DocumentContainerDatabase.GetDocumentContainersAsync(cuid, docId);
        }
        /// <summary>
        /// Returns the database lookup as is; DeleteContainer treats a null result as not found.
        /// </summary>
        public async Task<DocumentContainer> GetContainerAsync(int cuid, int docId, int containerId)
        {
            return await DocumentContainerDatabase.GetContainerAsync(cuid, docId, containerId);
        }
        /// <summary>
        /// Returns null only when the database call itself returns null; a barcode with no matches
        /// comes back as an empty list, which ScanSavedContainer treats differently from null.
        /// </summary>
        public async Task<IEnumerable<Models.Containers.Container>> GetContainerByBarcodeAsync(int cuid,string barcode)
        {
            var Containers = await DocumentContainerDatabase.GetContainerByBarcodeAsync(cuid, barcode);
            if (Containers != null)
            {
                return ConvertContainer(Containers.ToList());
            }
            return null;            
        }
        /// <summary>
        /// Same conversion as GetContainerByBarcodeAsync, but using the database's manual barcode
        /// lookup.
        /// </summary>
        public async Task<IEnumerable<Models.Containers.Container>> GetContainerBymanualBarcodeAsync(int cuid, string barcode)
        {
            var Containers = await DocumentContainerDatabase.GetContainerBymanualBarcodeAsync(cuid, barcode);
            if (Containers != null)
            {
                return ConvertContainer(Containers.ToList());
            }
            return null;
        }
        /// <summary>
        /// Looks up several barcodes in one database call and converts all matches together; a null
        /// database result is passed through as null.
        /// </summary>
        public async Task<IEnumerable<Models.Containers.Container>> GetContainerByBarcodesAsync(int cuid, List<string> barcode)
        {
            var Containers = await DocumentContainerDatabase.GetContainerByBarcodesAsync(cuid, barcode);
            if (Containers != null)
            {
                return ConvertContainer(Containers.ToList());
            }
            return null;
        }
        /// <summary>
        /// Resolves the text of a ZXing scan result as a barcode. Exactly one match is stored as
        /// ContainerData and leaves Containers untouched. Zero or several matches go to
        /// AddContainersToResult, so a barcode with no match publishes an empty Containers list,
        /// while a null lookup publishes nothing.
        /// </summary>
        public async Task ScanSavedContainer(int cuid, Result result)
        {
            // Starts a fresh list so that results from an earlier scan are not carried into this
            // one.
            multiScanResult = new List<ScanResult>();
            var container = await GetContainerByBarcodeAsync(cuid, result.Text);
            if (container != null)
            {
                if (container.Count() == 1)
                {
                    EvveDor.Mobile.Managers.Containers.Container.ContainerData = container.ElementAt(0);
                }
                else
                {
                    AddContainersToResult(container.ToList());
                }
            }
        }
        /// <summary>
        /// Replaces the stored containers of one document: existing rows are deleted, then one row
        /// per model container is written, each save awaited before the next. A null list changes
        /// nothing. An empty list also leaves the old rows in place, because the delete runs inside
        /// a loop over the containers.
        /// </summary>
        public async Task SaveDocumentContainersAsync(int cuid, int documentId, List<Models.Containers.Container> containers)
        {
            if (containers != null)
            {
                foreach (var c in containers)
                {
                    // The document's rows are read again on each pass; after the first pass has
                    // deleted them, later passes find none and skip the delete.
                    var docContainers = (await DocumentContainerDatabase.GetDocumentContainersAsync(cuid, documentId)).ToList();
                    if (docContainers.Count > 0)
                    {
                        await DocumentContainerDatabase.DeleteDocumentContainersAsync(docContainers);
                    }
                }
                // Every row gets this call's cuid and documentId, so the containers are filed
                // under the requested user and document whatever the model holds.
                for (int i = 0; i <= containers.Count - 1; i++)
                {
                    DocumentContainer ctr = new DocumentContainer();
                    ctr.CustomerUserID = cuid;
                    ctr.DocumentId = documentId;
                    ctr.LocationId = containers[i].location_id;
                    // Null strings are stored as empty strings throughout this mapping, and the
                    // empty value is what ConvertContainer later reads back.
                    ctr.Barcode = containers[i].barcode != null ? containers[i].barcode : "";
                    ctr.Count = containers[i].count;
                    ctr.ContainerDocTradeSecret = containers[i].ContainerDocTradeSecret;
                    ctr.ContainerLocationName = containers[i].ContainerLocationName != null ? containers[i].ContainerLocationName : "";
                    ctr.ContainerTypePrefix = containers[i].ContainerTypePrefix != null ? containers[i].ContainerTypePrefix : "";
                    ctr.ContainerTypeName = containers[i].ContainerTypeName != null ? containers[i].ContainerTypeName : "";
                    ctr.ContainerCustomFieldTitle = containers[i].ContainerCustomFieldTitle != null ? containers[i].ContainerCustomFieldTitle : "";
                    ctr.CreatedByFirstName = containers[i].created_by_first_name != null ? containers[i].created_by_first_name : "";
                    ctr.createdByLastName = containers[i].created_by_last_name != null ? containers[i].created_by_last_name : "";
                    ctr.CustomField = containers[i].custom_field != null ? containers[i].custom_field : "";
                    ctr.ContainerId = containers[i].id;
                    ctr.ContainerName = containers[i].name != null ? containers[i].name : "";
                    ctr.DisplayId = containers[i].display_id != null ? containers[i].display_id : "";
                    // Dates are stored as culture-formatted short date strings, which drops the
                    // time of day; a missing date becomes "", which ConvertContainer reads as the
                    // current time for StartDate and as null for ExpirationDate.
                    ctr.EndDate = containers[i].end_date.HasValue ? containers[i].end_date.Value.ToShortDateString() : "";
                    ctr.ExcludeRegulatory = containers[i].exclude_regulatory;
                    ctr.ExpirationDate = containers[i].expiration_date.HasValue ? containers[i].expiration_date.Value.ToShortDateString() : "";
                    ctr.LocationConfidential = containers[i].location_confidential;
                    ctr.MoveDate = containers[i].move_date.HasValue ? containers[i].move_date.Value.ToShortDateString() : "";
                    ctr.Pressure = containers[i].ContainerPressure != null ? containers[i].ContainerPressure : "";
                    ctr.PreviousLocationId = Convert.ToInt32(containers[i].previous_location_id);
                    ctr.Quantity = containers[i].quantity != null ? containers[i].quantity : "";
                    ctr.Size = containers[i].size;
                    ctr.StartDate = containers[i].start_date.HasValue ? containers[i].start_date.Value.ToShortDateString() : "";
                    ctr.Status = containers[i].ContainerStatus != null ? containers[i].ContainerStatus : "";
                    ctr.Temperature = containers[i].ContainerTemp != null ? containers[i].ContainerTemp : "";
                    ctr.TypeDescription = containers[i].type_description != null ? containers[i].type_description : "";
                    ctr.TypeId = containers[i].type_id;
                    ctr.Uom = containers[i].ContainerUom != null ? containers[i].ContainerUom : "";
                    ctr.WeightInPounds = Convert.ToDecimal(containers[i].weight_in_pounds);
                    ctr.PhysicalStates = containers[i].ContainerPhysicalState != null ? containers[i].ContainerPhysicalState : "";
                    ctr.VaporDensity = containers[i].ContainerVaporDensity != null ? containers[i].ContainerVaporDensity : "";
                    ctr.SpecificGravity = containers[i].ContainerSpecificGravity != null ? containers[i].ContainerSpecificGravity : "";
                    ctr.ContainerStatusDescription = containers[i].container_status_description != null ? containers[i].container_status_description : "";
                    ctr.CustomContainerId = containers[i].custom_container_id != null ? containers[i].custom_container_id : "";
                    ctr.ContainerOwnerFirstName = containers[i].container_owner_first_name != null ? containers[i].container_owner_first_name : "";
                    ctr.ContainerOwnerLastName = containers[i].container_owner_last_name != null ? containers[i].container_owner_last_name : "";
                    ctr.CustomField1 = containers[i].custom_field_1 != null ? containers[i].custom_field_1 : "";
                    ctr.CustomField2 = containers[i].custom_field_2 != null ? containers[i].custom_field_2 : "";
                    ctr.CustomWeightInPounds = containers[i].custom_weight_in_pounds;
                    ctr.TypeDescription = containers[i].type_description != null ? containers[i].type_description : "";
                    ctr.ManualConversion = containers[i].manual_conversion;
                    ctr.ConversionValue = containers[i].conversion_value;
                    ctr.EbinderDocumentUpdateSourceId = containers[i].ebinder_document_update_source_id;
                    // A missing clone source id is stored as 0.
                    ctr.ClonedFromEbinderContainerId = containers[i].cloned_from_ebinder_container_id.HasValue ? Convert.ToInt32(containers[i].cloned_from_ebinder_container_id) : 0;
                    await SaveDocumentContainerAsync(ctr);
                }
            }            
        }
        private async Task SaveDocumentContainerAsync(DocumentContainer container)
        {          
            await DocumentContainerDatabase.SaveDocumentContainerAsync(container);
        }
    }
}
