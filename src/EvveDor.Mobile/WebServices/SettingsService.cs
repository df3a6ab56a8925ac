/*
 * Fetches per-user settings from the web API and works out which grid columns the current user may
 * see. Each async getter writes the passed APIID and APIKey onto the shared ServiceClient, then
 * runs the blocking MakeRequest on a thread-pool thread through Task.Run. It returns the
 * deserialized result, which replaces the getter's starting value. Since every getter overwrites
 * those credentials, each call must pass them again. GetUserGridColumns stores the given column
 * settings on the current user and filters them against a fixed table that depends on whether the
 * user is a viewer. GetDefaultHomePage also stores its result on the current user.
 */
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents.Labels.CustomSettings;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Models.Queue.Settings;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Settings.Settings;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices
{
    public class SettingsService : BaseService
    {
        /// <summary>
        /// Built from the current user's role permissions; GetDefaultHomePage reaches the current
        /// user through it.
        /// </summary>
        private UserPermissions UserPermissions { get; set; }

        /// <summary>
        /// CurrentUser has to be assigned before the permissions are built, because they are read
        /// from that user's role.
        /// </summary>
        public SettingsService()
        {
            ServiceClient = new ServiceClient();
            CurrentUser = UserPermissions.CurrentUser;
            UserPermissions = new UserPermissions(CurrentUser.UserRole.permissions);
        }

        /// <summary>
        /// Side effect: replaces CurrentUser.EbinderColumns with the argument before filtering, and
        /// a null list makes the foreach throw. Ids come back in input order. For a viewer, an
        /// assigned column 139 is kept and 100500 is dropped because its entry is false. An id
        /// absent from the table, or a column with assigned false, is always dropped.
        /// </summary>
        public List<int> GetUserGridColumns(List<Models.Settings> ebinderColumns)
        {
            Dictionary<int, bool> allGridColumns = GetAllGridColumns();
            var columnConfigurations = new List<int>();
            CurrentUser.EbinderColumns = ebinderColumns;
            foreach (var column in CurrentUser.EbinderColumns)
            {
                // ContainsKey is checked first so an unknown id is skipped instead of making the
                // indexer throw KeyNotFoundException.
                if (allGridColumns.ContainsKey(column.id) && allGridColumns[column.id] && column.assigned)
                {
                    columnConfigurations.Add(column.id);
                }
            }
            return columnConfigurations;
        }

        /// <summary>
        /// Builds a new table on each call. The first three ids are allowed only for non-viewers,
        /// the next three for everyone, and the last three only for viewers. Dictionary.Add throws
        /// on a repeated key, so each id may appear once.
        /// </summary>
        private Dictionary<int, bool> GetAllGridColumns()
        {
            Dictionary<int, bool> allGridColumns = new Dictionary<int, bool>();
            allGridColumns.Add(100500, !CurrentUser.IsViewer);
            allGridColumns.Add(100501, !CurrentUser.IsViewer);
            allGridColumns.Add(100502, !CurrentUser.IsViewer);
            allGridColumns.Add(139, true);
            allGridColumns.Add(140, true);
            allGridColumns.Add(141, true);
            allGridColumns.Add(106000, CurrentUser.IsViewer);
            allGridColumns.Add(106002, CurrentUser.IsViewer);
            allGridColumns.Add(106003, CurrentUser.IsViewer);
            return allGridColumns;
        }

        /// <summary>
        /// The same pattern is used by every getter below. The lambda's return value is ignored;
        /// the result leaves the lambda through its assignment to the captured local, which is read
        /// after the await.
        /// </summary>
        public async Task<List<Models.Settings>> GetDocumentHeaders(string apiId, string apiKey)
        {
            string methodPath = "settings/document_headers";
            List<Models.Settings> response = null;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                // The result is assigned inside the lambda so it outlives the background task.
                return response = ServiceClient.MakeRequest<List<Models.Settings>>(methodPath);
            });
            return response;
        }

        public async Task<Models.Settings> GetUrlLinkSetting(string apiId, string apiKey)
        {
            string methodPath = "settings/product_summary_url_link/";
            Models.Settings response = null;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<Models.Settings>(methodPath);
            });
            return response;
        }

        /// <summary>
        /// The id becomes the last path segment, so id 7 gives "settings/ebinder_columns/7".
        /// </summary>
        public async Task<List<Models.Settings>> GetEbinderColumns(int id, string apiId, string apiKey)
        {
            string methodPath = "settings/ebinder_columns/" + id;
            List<Models.Settings> response = null;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<List<Models.Settings>>(methodPath);
            });
            return response;
        }

        public async Task<List<Models.Settings>> GetProductSummaryModules(int id, string apiId, string apiKey)
        {
            // As with ebinder columns, the id is appended as the final path segment.
            string methodPath = "settings/product_summary_modules/" + id;
            List<Models.Settings> response = null;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<List<Models.Settings>>(methodPath);
            });
            return response;
        }

        /// <summary>
        /// Starts at Tab.Ebinder and then takes whatever MakeRequest returns.
        /// </summary>
        public async Task<Tab> GetDefaultHomePage(int id, string apiId, string apiKey)
        {
            string methodPath = "settings/default_home_page/" + id;
            Tab response = Tab.Ebinder;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<Tab>(methodPath);
            });
            // Storing the result on the current user lets later readers of DefaultHomePage see the
            // server value without another request.
            UserPermissions.CurrentUser.DefaultHomePage = response;
            return response;
        }

        public async Task<LabelCustomSettings> GetLabelCustomSettings(string apiId, string apiKey)
        {
            string methodPath = "settings/label_custom_setting";
            // The new instance is only the starting value and is replaced by MakeRequest's result.
            LabelCustomSettings response = new LabelCustomSettings();
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<LabelCustomSettings>(methodPath);
            });
            return response;
        }

        public async Task<IList<Custom>> GetCustomRepository(int eBinderDocumentId, string apiId, string apiKey)
        {
            // The eBinder document id selects the repository, as the last path segment.
            string methodPath = "settings/custom_repository/" + eBinderDocumentId;
            IList<Custom> response = null;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<IList<Custom>>(methodPath);
            });
            return response;
        }

        public async Task<AddDocumentsOptions> GetAddDocumentOption(string apiId, string apiKey)
        {
            string methodPath = "settings/add_document_option";
            // None is only the starting value and is overwritten by the request result.
            AddDocumentsOptions response = AddDocumentsOptions.None;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<AddDocumentsOptions>(methodPath);
            });
            return response;
        }

        public async Task<AddDocumentDestination> GetDocumentDestination(string apiId, string apiKey)
        {
            string methodPath = "settings/document_destination";
            // Ebinder is the starting value, replaced by the response.
            AddDocumentDestination response = AddDocumentDestination.Ebinder;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<AddDocumentDestination>(methodPath);
            });
            return response;
        }

        public async Task<ApprovalTypeID> GetApprovalType(string apiId, string apiKey)
        {
            string methodPath = "settings/approval_type";
            // OrganizationWide is the starting value, replaced by the response.
            ApprovalTypeID response = ApprovalTypeID.OrganizationWide;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<ApprovalTypeID>(methodPath);
            });
            return response;
        }

        public async Task<QueueRoleCustomSettings> GetQueueRoleCustomSettings(string apiId, string apiKey)
        {
            string methodPath = "settings/role/queue_custom_settings";
            QueueRoleCustomSettings response = new QueueRoleCustomSettings();
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<QueueRoleCustomSettings>(methodPath);
            });
            return response;
        }

        public async Task<bool> CanRemoveBannedFlag(string apiId, string apiKey)
        {
            string methodPath = "settings/role/remove_banned_flag";
            // false is the starting value before the request result replaces it.
            bool response = false;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<bool>(methodPath);
            });
            return response;
        }

        public async Task<bool> DocumentWasAutoBanned(string apiId, string apiKey)
        {
            string methodPath = "settings/role/auto_ban_document";
            // false is the starting value before the request result replaces it.
            bool response = false;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<bool>(methodPath);
            });
            return response;
        }
    }
}
