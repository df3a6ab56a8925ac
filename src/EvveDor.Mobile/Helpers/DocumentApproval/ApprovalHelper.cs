/*
 * Decides whether site-specific approval applies by combining two settings fetched with the given
 * credentials.
 */
using EvveDor.Mobile.Settings;
using EvveDor.Mobile.WebServices;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Helpers.DocumentApproval
{
    public class ApprovalHelper
    {
        public async Task<bool> SubjectToSiteSpecificApproval(string apiId, string apiKey)
        {
            SettingsService settingsService = new SettingsService();

            var queueCustomSettings = await settingsService.GetQueueRoleCustomSettings(apiId, apiKey);

            var approvalTypeSetting = await settingsService.GetApprovalType(apiId, apiKey);
            // The result is true only when the approval type is SiteSpecific and queue role custom
            // settings exist with subject_to_approval set. A null settings object counts as not
            // subject to approval.
            bool customUserSettingsExist = (queueCustomSettings == null) ? false : queueCustomSettings.subject_to_approval;

            if ((approvalTypeSetting == Settings.Settings.ApprovalTypeID.SiteSpecific) && customUserSettingsExist)
                return true;
            else
                return false;


        }
    }
}
