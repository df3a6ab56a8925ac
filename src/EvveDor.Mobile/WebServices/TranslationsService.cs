/*
 * Fetches translation tables for custom and text fields from the "settings/translations/" family
 * of server paths. Each table comes back as a dictionary keyed by string. Every method sends a GET
 * through the one ServiceClient the instance owns and wraps the blocking MakeRequest in Task.Run.
 * The three container methods send whatever APIID and APIKey the client already holds. The other
 * methods first write the credentials they are given onto that shared client, and those values
 * stay there for later calls.
 */
using Microsoft.AppCenter.Crashes;
using EvveDor.Mobile.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices
{
    public class TranslationsService : BaseService
    {
        #region Constructor

        /// <summary>
        /// This constructor sets no credentials. Call the two-argument constructor, or one of the
        /// methods that take apiId and apiKey, before any container request that needs them.
        /// </summary>
        public TranslationsService() => ServiceClient = new ServiceClient();

        /// <summary>
        /// Stores the credentials on the client once, so later parameterless calls such as
        /// GetContainerCustomField reuse them.
        /// </summary>
        public TranslationsService(string apiId, string apiKey)
        {
            ServiceClient = new ServiceClient();

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Takes no credentials and relies on the client's current APIID and APIKey. These come
        /// from the constructor or from the last credential-taking method called on this instance.
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetContainerCustomField()
        {
            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/container_custom_field", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Same request pattern as GetContainerCustomField, against the
        /// "container_custom_field_one" path.
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetContainerCustomFieldOne()
        {
            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/container_custom_field_one", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Same request pattern as GetContainerCustomField, against the
        /// "container_custom_field_two" path.
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetContainerCustomFieldTwo()
        {
            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/container_custom_field_two", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// The apiId and apiKey arguments overwrite the shared client's credentials before the
        /// request. They stay in place afterward, so a later container call sends these values and
        /// not the constructor's.
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetCustomOne(string apiId, string apiKey)
        {
            // The credentials are set before Task.Run starts, so the background request reads
            // these values.
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/custom_one", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Overwrites the shared credentials like GetCustomOne, then requests "custom_two".
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetCustomTwo(string apiId, string apiKey)
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/custom_two", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Overwrites the shared credentials, then requests "text_field_one". The six text field
        /// methods differ only in the final path segment.
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetTextFieldOne(string apiId, string apiKey)
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/text_field_one", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Same as GetTextFieldOne, with path "text_field_two".
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetTextFieldTwo(string apiId, string apiKey)
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/text_field_two", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Same as GetTextFieldOne, with path "text_field_three".
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetTextFieldThree(string apiId, string apiKey)
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/text_field_three", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Same as GetTextFieldOne, with path "text_field_four".
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetTextFieldFour(string apiId, string apiKey)
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/text_field_four", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Same as GetTextFieldOne, with path "text_field_five".
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetTextFieldFive(string apiId, string apiKey)
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/text_field_five", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Same as GetTextFieldOne, with path "text_field_six".
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetTextFieldSix(string apiId, string apiKey)
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/text_field_six", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Overwrites the shared credentials, then requests "text_area_one". The three text area
        /// methods differ only in the path segment.
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetTextAreaOne(string apiId, string apiKey)
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/text_area_one", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Same as GetTextAreaOne, with path "text_area_two".
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetTextAreaTwo(string apiId, string apiKey)
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/text_area_two", null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// Same as GetTextAreaOne, with path "text_area_three".
        /// </summary>
        public async Task<Dictionary<string, Translations<int, string>>> GetTextAreaThree(string apiId, string apiKey)
        {
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<Dictionary<string, Translations<int, string>>>("settings/translations/text_area_three", null, true, "GET", "eBinder App"));

            return response;
        }

        #endregion
    }
}
