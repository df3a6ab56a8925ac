/*
 * Resolves scanned or typed barcodes into containers and product documents, gated by the current
 * user's role permissions. A single scan is routed by its ZXing format to GetContainer(string) or
 * GetDocument(string), which publish results through the static ContainerManager and
 * DocumentManager slots. Multi-scans and manual searches collect ScanResult rows in the shared
 * multiScanResult list. Container lookups fill in display names from lookup collections that
 * GetContainerProperties must load first, plus document, physical-property and location data
 * fetched from services. Scan history and cached documents are written through ApplicationStart's
 * managers, keyed by the token's CUID.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Interfaces.Documents;
using EvveDor.Mobile.Managers.Databases.Scan;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.Document;
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.WebServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ZXing;
using EvveDor.Mobile.Helpers;
using DocumentManager = EvveDor.Mobile.Managers.Documents.Document;
using ContainerManager = EvveDor.Mobile.Managers.Containers.Container;



namespace EvveDor.Mobile.Factories
{
    /// <summary>
    /// Instances keep mutable state between calls: the result buffer, the lookup collections and
    /// the last fetched container document and physical data. Overlapping calls on one instance
    /// therefore read and overwrite the same fields.
    /// </summary>
    public class ProcessBarcodeFactory : IProcessBarcode
    {
        /// <summary>
        /// Buffer that AddContainerResult and AddDocumentResult append to. Every multi-result path
        /// assigns a fresh list before filling it, so lists already returned or handed to a manager
        /// are not cleared by a later search. It must be assigned before any Add call.
        /// </summary>
        private List<ScanResult> multiScanResult;

        /// <summary>
        /// Maps physical state name to id. It is rebuilt by the parameterless GetPhysicalStates;
        /// when names repeat, the first id seen is kept.
        /// </summary>
        public Dictionary<string, int> AllPhysicalStateValues { get; set; }
        /// <summary>
        /// Physical properties of the most recently processed document. It is overwritten for each
        /// container that is filled in.
        /// </summary>
        public PhysicalProperties AllPhysicalProperties { get; set; }


        /// <summary>
        /// Copied from the token in the constructor and passed to the services that need
        /// credentials.
        /// </summary>
        private string ApiId { get; set; }
        private string ApiKey { get; set; }


        private IBarcodeProperties BarcodeProp { get; set; }

        private IContainer Container { get; set; }

        /// <summary>
        /// Units of measure used by GetContainerUom. All four lookup collections are filled only by
        /// GetContainerProperties, and the lookup methods query them directly. They must therefore
        /// be loaded before any container is converted or filled in.
        /// </summary>
        public ICollection<EvveDor.Mobile.Models.Containers.UnitofMeasure> ContainerUoms { get; set; }

        public ICollection<EvveDor.Mobile.Models.Containers.Status> ContainerStatuses { get; set; }

        public ICollection<EvveDor.Mobile.Models.Containers.Pressure> ContainerPressures { get; set; }

        public ICollection<EvveDor.Mobile.Models.Containers.Temperature> ContainerTemperatures { get; set; }

        /// <summary>
        /// Document that owns the container most recently filled in. Its trade_secret value is
        /// copied onto the container.
        /// </summary>
        private Document ContainerDocument { get; set; }

        private IDocument Document { get; set; }


        /// <summary>
        /// Replaced with a new list on every call to GetPhysicalStates(int), so it holds only the
        /// last document's state names.
        /// </summary>
        public List<string> PhysicalStateNamesList { get; set; }


        private IToast Toast { get; set; }

        private IToken Token { get; set; }

        /// <summary>
        /// Stores the collaborators and copies the token's ApiId and ApiKey for the services this
        /// class creates itself.
        /// </summary>
        public ProcessBarcodeFactory(IToken token, IContainer container, IDocument document, IToast toast, IBarcodeProperties barcodeProp)
        {
            this.Token = token;

            this.ApiId = token.ApiId;
            this.ApiKey = token.ApiKey;

            this.Container = container;
            this.Document = document;
            this.Toast = toast;
            this.BarcodeProp = barcodeProp;
        }

        /// <summary>
        /// Appends a Container-typed row to multiScanResult. Awaiting the location name costs one
        /// inventory service call per container.
        /// </summary>
        private async Task AddContainerResult(Container container)
        {
            multiScanResult.Add(new ScanResult
            {
                ID = container.id,
                Name = container.name,
                Barcode = container.barcode,
                CellType = ScanResult.ScanCellType.Container,
                Count = container.count,
                Location = await GetLocationName(container.document_id, container.location_id),
                Status = GetContainerStatus(container.status),
                Date = DateTime.UtcNow,
                DocumentId = container.document_id,
                ContainerStartDate = container.start_date,
                ContainerMoveDate = container.move_date
            }); ;
        }

        /// <summary>
        /// Appends a Product-typed row built only from the document's own fields, with no service
        /// calls.
        /// </summary>
        private void AddDocumentResult(Document document)
        {
            multiScanResult.Add(new ScanResult
            {
                ID = document.document_id,
                CellType = ScanResult.ScanCellType.Product,
                RevisionDate = document.revision_date,
                Manufacturer = document.manufacturer_alias,
                Name = document.product_name,
                LibraryId = document.library_id,
                UPCCode = document.upc_code,
                Date = DateTime.UtcNow
            });
        }

        /// <summary>
        /// Same mapping as AddDocumentResult, but the row is returned instead of appended. It is
        /// used to build scan history entries.
        /// </summary>
        private ScanResult ConvertDocument(Document document)
        {
            return new ScanResult
            {
                ID = document.document_id,
                CellType = ScanResult.ScanCellType.Product,
                RevisionDate = document.revision_date,
                Manufacturer = document.manufacturer_alias,
                Name = document.product_name,
                LibraryId = document.library_id,
                UPCCode = document.upc_code,
                Date = DateTime.UtcNow
            };
        }

        /// <summary>
        /// Same mapping as AddContainerResult, but returned. Scan history rows are matched against
        /// rows built this way, so both mappings must stay in step.
        /// </summary>
        private async Task<ScanResult> ConvertContainer(Container container)
        {
            return new ScanResult
            {
                ID = container.id,
                Name = container.name,
                Barcode = container.barcode,
                CellType = ScanResult.ScanCellType.Container,
                Count = container.count,
                Location = await GetLocationName(container.document_id, container.location_id),
                Status = GetContainerStatus(container.status),
                Date = DateTime.UtcNow,
                ContainerStartDate = container.start_date,
                ContainerMoveDate = container.move_date,
                DocumentId = container.document_id
            };
        }

        private List<ScanResult> ConvertDocuments(List<Document> documents)
        {
            List<ScanResult> result = new List<ScanResult>();
            foreach (var document in documents)
            {
                ScanResult scanResult = new ScanResult
                {
                    ID = document.document_id,
                    CellType = ScanResult.ScanCellType.Product,
                    RevisionDate = document.revision_date,
                    Manufacturer = document.manufacturer_alias,
                    Name = document.product_name,
                    LibraryId = document.library_id,
                    UPCCode = document.upc_code,
                    Date = DateTime.UtcNow
                };

                result.Add(scanResult);
            }

            return result;
        }

        /// <summary>
        /// Converts containers one after another, making one location lookup per container in list
        /// order.
        /// </summary>
        private async Task<List<ScanResult>> ConvertContainers(List<Container> containers)
        {
            List<ScanResult> scanResult = new List<ScanResult>();
            foreach (var container in containers)
            {
                scanResult.Add(new ScanResult
                {
                    ID = container.id,
                    Name = container.name,
                    Barcode = container.barcode,
                    CellType = ScanResult.ScanCellType.Container,
                    Count = container.count,
                    Location = await GetLocationName(container.document_id, container.location_id),
                    Status = GetContainerStatus(container.status),
                    Date = DateTime.UtcNow,
                    DocumentId = container.document_id,
                    ContainerStartDate = container.start_date,
                    ContainerMoveDate = container.move_date
                });
            }

            return scanResult;
        }

        /// <summary>
        /// Clones through the container interface, then removes the source container's row from
        /// scan history. The row to delete is identified by converting the original container
        /// again, which repeats the location lookup.
        /// </summary>
        public async Task<Container> CloneContainer(Container container)
        {
            Container clonedContainer = await this.Container.CloneContainer(container);

            await ApplicationStart.ScanHistoryManager.DeleteItemAsync(this.Token.CUID, null, await ConvertContainer(container));

            return clonedContainer;
        }



        /// <summary>
        /// Container access requires both the container indexing permission and the
        /// physical-properties indexing permission. The latter is also evaluated against the role's
        /// settings.
        /// </summary>
        private bool CanViewContainer()
        {
            var containerPermission = new Permissions.Indexing.Container(UserPermissions.CurrentUser.UserRole.permissions);
            var containerIndexingPermission = new Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);
            return containerPermission.Access && containerIndexingPermission.Access;
        }

        /// <summary>
        /// Requires the UPC code indexing permission as well as document view access;
        /// HasDocumentAccess checks only the second.
        /// </summary>
        private bool CanViewDocument()
        {
            var indexingPermission = new Permissions.Indexing.DocumentSummary(UserPermissions.CurrentUser.UserRole.permissions);
            var documentPermission = new EvveDor.Mobile.Permissions.Document.Documents(UserPermissions.CurrentUser.UserRole.permissions);

            return indexingPermission.ViewUPCCode && documentPermission.CanViewDocument;
        }

        /// <summary>
        /// Sends the whole document object to EditDocument under its own document_id.
        /// </summary>
        public async Task EditDocumentTradeSecret(Document document)
        {
            await Document.EditDocument(document.document_id, document);
        }


        /// <summary>
        /// Loads the pressure, temperature, unit and status lookups only when container viewing is
        /// allowed; otherwise earlier values stay as they were. ConfigureAwait(true) resumes on the
        /// captured context.
        /// </summary>
        public async Task GetContainerProperties()
        {
            if (CanViewContainer())
            {
                ContainerPressures = await BarcodeProp.GetPressures().ConfigureAwait(true);
                ContainerTemperatures = await BarcodeProp.GetTemperatures().ConfigureAwait(true);
                ContainerUoms = await BarcodeProp.GetUoms().ConfigureAwait(true);
                ContainerStatuses = await BarcodeProp.GetStatuses().ConfigureAwait(true);
            }
        }

        /// <summary>
        /// A type id of 0 means no type, so it returns null without a service call. Callers turn
        /// null into an empty name and prefix.
        /// </summary>
        private async Task<EvveDor.Mobile.Models.Containers.Types> GetContainerTypeName(int typeId)
        {
            return typeId != 0 ? await BarcodeProp.GetType(typeId) : null;
        }

        public async Task<ICollection<EvveDor.Mobile.Models.Containers.Types>> GetTypes()
        {
            return await BarcodeProp.GetTypes();
        }

        /// <summary>
        /// Without permission this returns an empty PhysicalProperties rather than null, so callers
        /// read default field values.
        /// </summary>
        private async Task<PhysicalProperties> GetPhysicalProperties(int docId)
        {
            Permissions.Indexing.PhysicalProperties physicalPropertiesPermission = new Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);

            if (physicalPropertiesPermission.Access)
            {
                return await BarcodeProp.GetPhysicalProperties(docId);
            }

            return new PhysicalProperties();
        }

        /// <summary>
        /// Joins the document's state names with ", ". For example, states named Solid and Liquid
        /// give "Solid, Liquid". It also stores the names in PhysicalStateNamesList and returns an
        /// empty string when access is denied.
        /// </summary>
        private async Task<string> GetPhysicalStates(int docId)
        {
            Permissions.Indexing.PhysicalProperties physicalPropertiesPermission = new Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);
            if (physicalPropertiesPermission.Access)
            {
                ICollection<PhysicalState> physicalStates = await BarcodeProp.GetDocumentPhysicalStates(docId).ConfigureAwait(true);
                PhysicalStateNamesList = new List<string>();
                foreach (var item in physicalStates)
                {
                    PhysicalStateNamesList.Add(item.name);
                }
                return string.Join(", ", PhysicalStateNamesList);
            }
            return "";
        }

        /// <summary>
        /// Fetches every physical state and rebuilds AllPhysicalStateValues; callers rely on that
        /// side effect. The ContainsKey check keeps the first id when two states share a name.
        /// </summary>
        private async Task<ICollection<PhysicalState>> GetPhysicalStates()
        {
            Permissions.Indexing.PhysicalProperties physicalPropertiesPermission = new Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);
            if (physicalPropertiesPermission.Access)
            {
                var result = await BarcodeProp.GetPhysicalStates().ConfigureAwait(true);

                AllPhysicalStateValues = new Dictionary<string, int>();
                foreach (var item in result)
                {
                    if (!AllPhysicalStateValues.ContainsKey(item.name))
                    {
                        AllPhysicalStateValues.Add(item.name, item.id);
                    }
                }

                return result;
            }
            return new List<PhysicalState>();
        }

        /// <summary>
        /// Builds a translation service from the stored credentials and returns the text of one
        /// translated custom field title.
        /// </summary>
        public async Task<String> GetContainerCustomField()
        {
            TranslationsService translationsService = new TranslationsService(ApiId, ApiKey);
            Dictionary<string, Models.Translations<int, string>> result = new Dictionary<string, Models.Translations<int, string>>();
            result = await translationsService.GetContainerCustomField().ConfigureAwait(true);
            // Prefers the entry under key "1394" and otherwise falls back to the "English" entry.
            if (result.Keys.Contains("1394"))
                return result["1394"].v;
            else
                return result["English"].v;
        }

        /// <summary>
        /// When access is denied, the toast wording depends on whether the role is Viewer, and null
        /// is returned to the caller.
        /// </summary>
        public async Task<ICollection<EvveDor.Mobile.Models.Containers.InventoryDataRecord>> GetContainerInventory(int containerId)
        {
            if (!CanViewContainer())
            {
                Toast.DisplayToast(UserPermissions.CurrentUser.UserRole.type != Models.Role.RoleType.Viewer ? "You are not authorized to view container information. Please contact your account administrator for assistance" : "You are not authorized to view information for containers.");
                return null;
            }

            ICollection<InventoryDataRecord> result = await Container.GetInventoryData(containerId).ConfigureAwait(true);
            return result;
        }

        /// <summary>
        /// Returns ContainerManager.ContainerData, not the fetched object. SetContainerProperties
        /// sets that slot to the same container when the user may see its location, or to null when
        /// not, so a denied location yields null.
        /// </summary>
        public async Task<EvveDor.Mobile.Models.Containers.Container> GetContainer(int containerId, bool save)
        {
            if (!CanViewContainer())
            {
                Toast.DisplayToast(UserPermissions.CurrentUser.UserRole.type != Models.Role.RoleType.Viewer ? "You are not authorized to view container information. Please contact your account administrator for assistance" : "You are not authorized to view information for containers.");
                return null;
            }

            Container containerData = await Container.GetContainer(containerId).ConfigureAwait(true);

            if (containerData == null) return null;

            await SetContainerProperties(containerData);

            return ContainerManager.ContainerData;
        }

        /// <summary>
        /// Returns null silently when access is denied; this path shows no toast. Each container
        /// gets its status name and the location name for the given document and location.
        /// </summary>
        public async Task<ICollection<EvveDor.Mobile.Models.Containers.Container>> GetContainersByLocation(int documentId, int locationId)
        {
            if (!CanViewContainer())
            {
                return null;
            }

            var containerResponse = await this.Container.GetContainersByLocation(documentId, locationId);

            foreach (var item in containerResponse)
            {
                item.ContainerStatus = this.GetContainerStatus(item.status);
                item.ContainerLocationName = await this.GetLocationName(documentId, locationId);
            }

            return containerResponse;
        }

		/// <summary>
		/// Fills in every container of the document in place. The document, physical properties and
		/// physical states depend only on documentId, so every container receives the same values.
		/// These calls also overwrite the shared ContainerDocument, AllPhysicalProperties,
		/// PhysicalStateNamesList and AllPhysicalStateValues fields.
		/// </summary>
		public async Task<List<Container>> GetDocumentContainers(int documentId)
		{
			if (CanViewContainer())
			{
				var containerResult = await this.Container.GetContainersByDocument(documentId);

				// A null service result gives null, while an empty collection falls through to an
				// empty list.
				if (containerResult != null)
				{
					for (var i = 0; i < containerResult.Count; i++)
					{
						ContainerDocument = await Document.GetDocument(documentId);

                        AllPhysicalProperties = await GetPhysicalProperties(documentId);

                        var physicalStateResult = await GetPhysicalStates(documentId);
                        // Refreshes AllPhysicalStateValues as a side effect.
                        await GetPhysicalStates();

						var containerType = await GetContainerTypeName(containerResult.ElementAt(i).type_id);
						containerResult.ElementAt(i).ContainerTypeName = containerType != null ? containerType.name : "";
						containerResult.ElementAt(i).ContainerTypePrefix = containerType != null ? containerType.prefix : "";

						containerResult.ElementAt(i).ContainerCustomFieldTitle = await GetContainerCustomField();
						containerResult.ElementAt(i).ContainerUom = GetContainerUom(containerResult.ElementAt(i).uom);
						containerResult.ElementAt(i).ContainerStatus = GetContainerStatus(containerResult.ElementAt(i).status);
						// A null pressure becomes id 0, whose lookup gives an empty string unless
						// a pressure with id 0 exists. The temperature on the next line follows
						// the same rule.
						containerResult.ElementAt(i).ContainerPressure = GetContainerPressure(containerResult.ElementAt(i).pressure.HasValue ? Convert.ToInt32(containerResult.ElementAt(i).pressure) : 0);
						containerResult.ElementAt(i).ContainerTemp = GetContainerTemperature(containerResult.ElementAt(i).temperature.HasValue ? Convert.ToInt32(containerResult.ElementAt(i).temperature) : 0);
						// The null-conditional yields null text when the document could not be
						// fetched.
						containerResult.ElementAt(i).ContainerDocTradeSecret = ContainerDocument?.trade_secret.ToString();
						containerResult.ElementAt(i).ContainerVaporDensity = AllPhysicalProperties?.vapor_density;
						containerResult.ElementAt(i).ContainerSpecificGravity = AllPhysicalProperties?.specific_gravity;
						containerResult.ElementAt(i).ContainerPhysicalState = physicalStateResult;
						containerResult.ElementAt(i).ContainerLocationName = await GetLocationName(documentId, containerResult.ElementAt(i).location_id);
					}

					// The result is returned as a new List copy of the enriched collection.
					return containerResult.ToList();
				}
				return null;

			}

			return null;
		}

        /// <summary>
        /// Looks up a document's containers and returns scan rows, saving them to scan history. It
        /// returns null, with a toast, when access is denied, and returns null when nothing matches
        /// or a single container's location is not permitted to the user.
        /// </summary>
        public async Task<List<ScanResult>> GetContainersByDocument(int documentId)
        {
            if (!CanViewContainer())
            {
                Toast.DisplayToast("Your search returned no results. Please try your search again.");
                return null;
            }

            var containerResult = await this.Container.GetContainersByDocument(documentId);

            if (containerResult != null && containerResult.Count > 0)
            {
                // Resets the manager's multi-result list, so an earlier scan's rows do not survive
                // this lookup.
                ContainerManager.Containers = new List<ScanResult>();
                if (containerResult.Count > 0 && containerResult.Count == 1)
                {
                    InventoryService inventoryService = new InventoryService();
                    // A single container is shown only if the user may access its location.
                    if (await inventoryService.UserHasContainerLocation(documentId, containerResult.ElementAt(0).location_id, ApiId, ApiKey).ConfigureAwait(true))
                    {
                        List<ScanResult> cont = new List<ScanResult>();

                        // Stamps the document id onto the container before it is filled in and
                        // converted, because the location lookups and the history row both use it.
                        containerResult.ElementAt(0).document_id = documentId;
                        await SetContainerProperties(containerResult.ElementAt(0));
                        // SetContainerProperties made ContainerData the same object as this
                        // container, so the history row and the returned row come from identical
                        // data.
                        await ApplicationStart.ScanHistoryManager.SaveItemAsync(this.Token.CUID, null, await ConvertContainer(containerResult.ElementAt(0)));
                        cont.Add(await ConvertContainer(ContainerManager.ContainerData));
                        return cont;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (containerResult.Count > 1)
                {
                    // Multiple matches: every container is stamped with the document id first,
                    // then saved to history, then converted into rows for the caller.
                    multiScanResult = new List<ScanResult>();
                    foreach (var item in containerResult)
                    {
                        item.document_id = documentId;
                    }

                    await ApplicationStart.ScanHistoryManager.SaveItemsAsync(this.Token.CUID, null, await ConvertContainers(containerResult.ToList()));
                    await AddContainersToResult(containerResult);
                    return multiScanResult;
                }
            }
            return null;
        }

        /// <summary>
        /// StartNew with an async lambda produces a task that wraps another task. Unwrap makes the
        /// returned task finish only when the inner saves finish. The container and document
        /// branches are independent, so both run when both manager slots are set.
        /// </summary>
        public Task SaveScannedBarcodeResults()
        {
            return Task.Factory.StartNew(async () =>
            {
                if (ContainerManager.ContainerData != null)
                {
                    await ApplicationStart.ScanHistoryManager.SaveItemAsync(this.Token.CUID, null, await ConvertContainer(ContainerManager.ContainerData));
                    await SaveScannedContainerDocument(ContainerManager.ContainerData.document_id);
                }

                if (DocumentManager.DocumentData != null)
                {
                    // The document row goes in the second argument and the container row in the
                    // third, matching the container call above.
                    await ApplicationStart.ScanHistoryManager.SaveItemAsync(this.Token.CUID, ConvertDocument(DocumentManager.DocumentData), null);
                    await SaveScannedDocument(DocumentManager.DocumentData.document_id);
                }
            }).Unwrap();
        }

        /// <summary>
        /// A null row is ignored; otherwise it is written to scan history for the current CUID.
        /// </summary>
        public async Task SaveUpdateContainerBarcode(ScanResult container)
        {
            await Task.Factory.StartNew(async () =>
            {
                if (container != null)
                {
                    await ApplicationStart.ScanHistoryManager.SaveItemAsync(this.Token.CUID, null, container);
                }
            });
        }

        public async Task SaveUpdateContainerBarcode(List<ScanResult> containers)
        {
            await Task.Factory.StartNew(async () =>
            {
                if (containers != null)
                {
                    await ApplicationStart.ScanHistoryManager.SaveItemsAsync(this.Token.CUID, null, containers);
                }
            });
        }

		
		/// <summary>
		/// Resolves one container barcode into the ContainerManager slots. Both slots are cleared
		/// first, so a denied or empty scan cannot leave an earlier result visible.
		/// </summary>
		public async Task GetContainer(string result)
        {
			ContainerManager.Containers = new List<ScanResult>();
			ContainerManager.ContainerData = null;
			if (!CanViewContainer())
            {
                Toast.DisplayToast("Your search returned no results. Please try your search again.");
                return;
            }

            var containerResult = await this.Container.GetContainersByBarcode(result, null).ConfigureAwait(true);
            if (containerResult != null)
            {
                if (containerResult.Count > 0)
                {
                    ContainerManager.Containers = new List<ScanResult>();
                    // One match fills ContainerData through SetContainerProperties. That method
                    // may leave it null, with a toast, when the user lacks access to the
                    // container's location.
                    if (containerResult.Count > 0 && containerResult.Count == 1)
                    {
						List<ScanResult> cont = new List<ScanResult>();

						await SetContainerProperties(containerResult.ElementAt(0));
						if (ContainerManager.ContainerData != null)
							cont.Add(await ConvertContainer(ContainerManager.ContainerData));
                    }
                    else if (containerResult.Count > 1)
                    {
                        multiScanResult = new List<ScanResult>();
                        await AddContainersToResult(containerResult);
                        ContainerManager.Containers = multiScanResult;
                    }
                }
                else
                {
                    ContainerManager.ContainerData = null;
                    Toast.DisplayToast("Your search returned no results. Please try your search again.");
                    return;
                }
            }
            else
            {
                ContainerManager.ContainerData = null;
                Toast.DisplayToast("Your search returned no results. Please try your search again.");
            }
        }

        /// <summary>
        /// Caches the fully assembled document for the current user. The repository is created on
        /// first use, and any exception is caught and ignored, so a failed cache never reaches the
        /// caller.
        /// </summary>
        private async Task SaveScannedDocument(int docId)
        {
            try
            {
                var sdsDocument = await GetBarcodeDocumentData(docId).ConfigureAwait(true);
                if (ApplicationStart.DocumentsRepository == null)
                {
                    ApplicationStart.DocumentsRepository = new DocumentsRepository();
                }
                await ApplicationStart.DocumentsRepository.SaveUserDocumentAsync(Token.CUID, sdsDocument);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same steps as SaveScannedDocument, applied to the document that owns the scanned
        /// container.
        /// </summary>
        private async Task SaveScannedContainerDocument(int docId)
        {
            try
            {
                var sdsDocument = await GetBarcodeDocumentData(docId).ConfigureAwait(true);
                if (ApplicationStart.DocumentsRepository == null)
                {
                    ApplicationStart.DocumentsRepository = new DocumentsRepository();
                }
                await ApplicationStart.DocumentsRepository.SaveUserDocumentAsync(Token.CUID, sdsDocument);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fetches a document and attaches its groups, locations and enriched containers. It
        /// returns null when the document is not found.
        /// </summary>
        private async Task<Document> GetBarcodeDocumentData(int documentId)
        {
            var document = await Document.GetDocument(documentId);
            if (document != null)
            {
                ICollection<DocumentGroups> documentGroups = new List<DocumentGroups>();

                documentGroups = await GetDocumentGroups(documentId);

                document.document_groups = documentGroups.ToList();

                ICollection<DocumentLocation> documentLocations = new List<DocumentLocation>();

                documentLocations = await GetDocumentLocations(documentId);

                document.document_locations = documentLocations.ToList();

                // GetDocumentContainers also rewrites this instance's shared physical and document
                // fields.
                document.DocumentContainer = await GetDocumentContainers(documentId);

                return document;
            }

            return null;
        }

        /// <summary>
        /// Any service exception turns into a null result instead of propagating.
        /// </summary>
        private async Task<ICollection<DocumentGroups>> GetDocumentGroups(int documentId)
        {
            ICollection<DocumentGroups> groupResult;
            GroupsService groupsService = new GroupsService();
            try
            {
                groupResult = await groupsService.GetGroups(Token.ApiId, Token.ApiKey, documentId);
            }
            catch (System.Exception)
            {
                groupResult = null;
            }
            return groupResult;
        }

        /// <summary>
        /// Any service exception turns into a null result; the null location filter argument is
        /// passed through as it stands.
        /// </summary>
        private async Task<ICollection<DocumentLocation>> GetDocumentLocations(int documentId)
        {
            ICollection<DocumentLocation> locationResult;
            InventoryService inventoryService = new InventoryService();
            try
            {
                locationResult = await inventoryService.GetLocations(documentId, Token.ApiId, Token.ApiKey, null);
            }
            catch (System.Exception)
            {
                locationResult = null;
            }
            return locationResult;
        }

        /// <summary>
        /// Denied access shows the generic no-results toast rather than a permission message.
        /// </summary>
        public async Task GetContainers(List<String> containerBarcodes)
        {
            if (!CanViewContainer())
            {
                Toast.DisplayToast("Your search returned no results. Please try your search again.");
                return;
            }

            await Container.GetContainersByBarcode(string.Empty, containerBarcodes).ConfigureAwait(true);
        }

        /// <summary>
        /// Mirrors GetContainer(string) for product UPC barcodes. It clears both document slots,
        /// stores a single match directly in DocumentData without further lookups, and exposes
        /// several matches as rows in DocumentManager.Documents.
        /// </summary>
        public async Task GetDocument(string result)
        {
			DocumentManager.Documents = new List<ScanResult>();
			DocumentManager.DocumentData = null;

			// Uses CanViewDocument, so the UPC code permission is required here as well as
			// document view access.
			if (!CanViewDocument())
            {
                Toast.DisplayToast("You are not authorized to view product information. Please contact your account administrator for assistance");
                return;
            }

            var documentResult = await this.Document.GetDocumentsByUPCs(result, null).ConfigureAwait(true);
            if (documentResult != null)
            {
                if (documentResult.Count > 0)
                {
                    if (documentResult != null)
                    {
                        DocumentManager.Documents = new List<ScanResult>();
                        if (documentResult.Count > 0 && documentResult.Count == 1)
                        {
                            DocumentManager.DocumentData = documentResult.ElementAt(0);
                        }
                        else if (documentResult.Count > 1)
                        {
                            multiScanResult = new List<ScanResult>();
                            AddDocumentsToResult(documentResult);
                            DocumentManager.Documents = multiScanResult;
                        }
                    }
                }
                else
                {
                    DocumentManager.DocumentData = null;
                    Toast.DisplayToast("Your search returned no results. Please try your search again.");
                    return;
                }
            }
            else
            {
                DocumentManager.DocumentData = null;
                Toast.DisplayToast("Your search returned no results. Please try your search again.");
            }
        }

        /// <summary>
        /// Checks only document view access through HasDocumentAccess, and shows the toast only
        /// when displayPermission is true. A found document is also published to
        /// DocumentManager.DocumentData.
        /// </summary>
        public async Task<Document> GetDocument(int docId, bool save, bool displayPermission)
        {
            if (!this.HasDocumentAccess())
            {
                if (displayPermission) Toast.DisplayToast("You are not authorized to view product information. Please contact your account administrator for assistance");

                return null;
            }
            Document document = await this.Document.GetDocument(docId);

            if (document != null)
            {
                Document sDSDocument = document;
                DocumentManager.DocumentData = sDSDocument;
                return sDSDocument;
            }

            return null;
        }

        public async Task GetDocuments(List<string> documentBarcodes)
        {
            if (!CanViewDocument())
            {
                Toast.DisplayToast("You are not authorized to view product information. Please contact your account administrator for assistance");
                return;
            }

            await Document.GetDocumentsByUPCs(string.Empty, documentBarcodes).ConfigureAwait(true);
        }

        /// <summary>
        /// Maps a status id to its name, with no match giving "". SingleOrDefault throws if two
        /// statuses share the id, so ids in the lookup must be unique. The sibling lookups below
        /// follow the same rule.
        /// </summary>
        public string GetContainerStatus(int id)
        {
            string result = ContainerStatuses.Where(x => x.id == id).Select(x => x.name).SingleOrDefault();

            return result != null ? result : "";
        }

        private string GetContainerUom(int id)
        {
            string result = ContainerUoms.Where(x => x.id == id).Select(x => x.name).SingleOrDefault();

            return result != null ? result : "";
        }

        private string GetUomAbbre(int id)
        {
            string result = ContainerUoms.Where(x => x.id == id).Select(x => x.abbr).SingleOrDefault();

            return result != null ? result : "";
        }

        private string GetContainerPressure(int id)
        {
            string result = ContainerPressures.Where(x => x.id == id).Select(x => x.name).SingleOrDefault();

            return result != null ? result : "";
        }

        private string GetContainerTemperature(int id)
        {
            string result = ContainerTemperatures.Where(x => x.id == id).Select(x => x.name).SingleOrDefault();

            return result != null ? result : "";
        }

        /// <summary>
        /// Creates an inventory service with the stored credentials on every call, and maps a null
        /// name to "".
        /// </summary>
        public async Task<String> GetLocationName(int docId, int locId)
        {
            InventoryService inventory = new InventoryService(ApiId, ApiKey);
            string result = await inventory.GetLocationName(docId, locId);
            return result != null ? result : "";
        }

        public bool HasDocumentAccess()
        {
            EvveDor.Mobile.Permissions.Document.Documents documentPermission = new EvveDor.Mobile.Permissions.Document.Documents(UserPermissions.CurrentUser.UserRole.permissions);
            if (documentPermission.CanViewDocument)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The order is edit, then remove the history row built from the edited object, then
        /// refetch through GetContainer(int, bool). The refetch refreshes
        /// ContainerManager.ContainerData with the server's copy.
        /// </summary>
        public async Task ModifyContainer(EvveDor.Mobile.Models.Containers.Container container)
        {
			await Container.EditContainer<HttpWebResponse>(container);

            await ApplicationStart.ScanHistoryManager.DeleteItemAsync(this.Token.CUID, null, await ConvertContainer(container));

            await GetContainer(container.id, true);
        }

        /// <summary>
        /// QR and CODE_128 go to container lookup, and UPC and EAN formats go to document lookup.
        /// The two format sets do not overlap, so at most one branch runs, and any other format
        /// does nothing.
        /// </summary>
        public async Task ProcessSingleScan(string result, BarcodeFormat format)
        {
            if (format == BarcodeFormat.QR_CODE || format == BarcodeFormat.CODE_128)
            {
                // Container ZXing.BarcodeFormat.QR_CODE; ZXing.BarcodeFormat.CODE_128;
                await GetContainer(result);
            }

            if (format == BarcodeFormat.UPC_A || format == BarcodeFormat.UPC_E || format == BarcodeFormat.EAN_8 || format == BarcodeFormat.EAN_13)
            {
                // Document ZXing.BarcodeFormat.UPC_A; ZXing.BarcodeFormat.UPC_E; ZXing.BarcodeFormat.EAN_8; ZXing.BarcodeFormat.EAN_13
                await GetDocument(result);
            }
        }

        /// <summary>
        /// A typed term is searched both as a container barcode and as a UPC.
        /// </summary>
        public async Task<List<ScanResult>> ManualBarcodesSearch(string searchTerm)
        {
            return await BarcodesSearch(null, searchTerm);
        }

        private async Task AddContainersToResult(ICollection<Container> container)
        {
            if (container.Count > 0)
            {
                // Containers are converted one at a time, in collection order.
                for (int i = 0; i <= container.Count - 1; i++)
                {
                    await AddContainerResult(container.ElementAt(i));
                }
            }
        }

        private void AddDocumentsToResult(ICollection<Document> document)
        {
            if (document.Count > 0)
            {
                for (int i = 0; i <= document.Count - 1; i++)
                {
                    AddDocumentResult(document.ElementAt(i));
                }
            }
        }

        /// <summary>
        /// Starts a fresh multiScanResult. With a search term, container rows are added before
        /// product rows. Otherwise each barcode is routed by its format through the ScanningOption
        /// lists, and rows are appended in dictionary enumeration order.
        /// </summary>
        private async Task<List<ScanResult>> BarcodesSearch(Dictionary<string, BarcodeFormat> barcodes, string searchTerm = null)
        {
            multiScanResult = new List<ScanResult>();
            if (!string.IsNullOrEmpty(searchTerm))
            {
                if (CanViewContainer())
                {
                    var containerResult = await this.Container.GetContainersByBarcode(searchTerm, null);
                    if (containerResult.Count > 0)
                    {
                        await AddContainersToResult(containerResult);
                    }
                }
                if (CanViewDocument())
                {
                    var documentResult = await this.Document.GetDocumentsByUPCs(searchTerm, null);
                    if (documentResult.Count > 0)
                    {
                        AddDocumentsToResult(documentResult);
                    }
                }
            }
            else
            {
                foreach (var tempBarcode in barcodes)
                {
                    // A container-format barcode is tried for containers only when container
                    // access is allowed. Without that access it falls through to the document
                    // check, which applies only if the format is also listed in DocumentFormat.
                    if (ScanningOption.ContainerFormat.Contains(tempBarcode.Value) && CanViewContainer())
                    {
                        ICollection<Container> containerResult = new List<Container>();
                        containerResult = await this.Container.GetContainersByBarcode(tempBarcode.Key, null);
                        if (containerResult.Count > 0)
                        {
                            await AddContainersToResult(containerResult);
                        }
                    }
                    else if (ScanningOption.DocumentFormat.Contains(tempBarcode.Value) && CanViewDocument())
                    {
                        ICollection<Document> documentResult = new List<Document>();
                        documentResult = await this.Document.GetDocumentsByUPCs(tempBarcode.Key, null);
                        if (documentResult.Count > 0)
                        {
                            AddDocumentsToResult(documentResult);
                        }
                    }
                }
            }

            return multiScanResult;
        }

        public async Task<List<ScanResult>> ProcessMultiScan(Dictionary<string, BarcodeFormat> barcodes)
        {
            return await BarcodesSearch(barcodes, null);
        }

		/// <summary>
		/// Does nothing for a null container, leaving ContainerManager.ContainerData unchanged.
		/// Otherwise it requires access to the container's location before loading the document,
		/// physical data and lookups.
		/// </summary>
		private async Task SetContainerProperties(Container container)
		{
			if(container != null)
			{
                InventoryService inventoryService = new InventoryService();
                if (await inventoryService.UserHasContainerLocation(
                    container.document_id,
                    container.location_id,
                    this.ApiId,
                    this.ApiKey).ConfigureAwait(true))
                {
					ContainerDocument = await Document.GetDocument(container.document_id);
					AllPhysicalProperties = await GetPhysicalProperties(container.document_id);
					string physStates = await GetPhysicalStates(container.document_id);
					await GetPhysicalStates();

					// Publishes the container before filling it in, so every assignment below also
					// changes the object the caller passed in.
					ContainerManager.ContainerData = container;
					var containerType = await GetContainerTypeName(ContainerManager.ContainerData.type_id);
					ContainerManager.ContainerData.ContainerTypeName = containerType != null ? containerType.name : "";
					ContainerManager.ContainerData.ContainerTypePrefix = containerType != null ? containerType.prefix : "";
					ContainerManager.ContainerData.ContainerCustomFieldTitle = await GetContainerCustomField();
					ContainerManager.ContainerData.ContainerUom = GetContainerUom(container.uom);
					ContainerManager.ContainerData.ContainerStatus = GetContainerStatus(container.status);
					// A pressure of null becomes id 0, so the lookup gives "" unless a pressure
					// with id 0 exists. Temperature is handled the same way two lines below.
					var pressureId = container.pressure.HasValue ? Convert.ToInt32(container.pressure) : 0;
					ContainerManager.ContainerData.ContainerPressure = GetContainerPressure(pressureId);
					var tempId = container.temperature.HasValue ? Convert.ToInt32(container.temperature) : 0;
					ContainerManager.ContainerData.ContainerTemp = GetContainerTemperature(tempId);
					ContainerManager.ContainerData.ContainerDocTradeSecret = ContainerDocument?.trade_secret.ToString();
					ContainerManager.ContainerData.ContainerVaporDensity = AllPhysicalProperties?.vapor_density;
					ContainerManager.ContainerData.ContainerSpecificGravity = AllPhysicalProperties?.specific_gravity;
					ContainerManager.ContainerData.ContainerPhysicalState = physStates;
					ContainerManager.ContainerData.ContainerLocationName = await GetLocationName(container.document_id, container.location_id);
				}
				else
                {
                    // Without location access the slot is cleared, and the toast wording depends
                    // on whether the role is Viewer.
                    ContainerManager.ContainerData = null;
                    Toast.DisplayToast(UserPermissions.CurrentUser.UserRole.type != Models.Role.RoleType.Viewer ? "You are not authorized to view container information. Please contact your account administrator for assistance" : "You are not authorized to view information for containers.");
                }
            }
		}
	}
}
