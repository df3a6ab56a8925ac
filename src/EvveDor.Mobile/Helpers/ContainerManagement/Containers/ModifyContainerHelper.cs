/*
 * Supplies the lookup data and helpers behind a container edit screen. Initialize loads the two
 * custom field labels from the translation service, the container types and units from the
 * ProcessBarcode instance, and the physical states when the current user's role grants physical
 * property access. The lookup methods then search those cached collections and fall back to empty
 * values when nothing was loaded. Physical state and property calls go through
 * ApplicationStart.BarcodePropertiesManager and repeat the same permission check on every call.
 * CloneContainerName does not use the cached data; it derives a name for a copied container.
 */
using EvveDor.Mobile.Managers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.WebServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Helpers.ContainerManagement.Containers
{
    public class ModifyContainerHelper
    {
        /// <summary>
        /// These default labels stay in place until Initialize replaces them, and they are kept
        /// when no translation for the key is found.
        /// </summary>
        public string Custom1 { get; private set; } = "Custom Field 1";
        public string Custom2 { get; private set; } = "Custom Field 2";
        public List<String> DocumentPhysicalStates { get; private set; } = new List<String>();
        string ApiId { get; set; }
        string ApiKey { get; set; }
        public ICollection<PhysicalState> PhysicalStates { get; set; }

        /// <summary>
        /// Holds the ids of all physical states, keyed by name
        /// </summary>
        public Dictionary<string, int> AllPhysicalStateValues { get; private set; } = new Dictionary<string, int>();
        /// <summary>
        /// This is null until Initialize copies it from BarcodeManager, so GetContainerUom and
        /// GetContainerUnitOm return empty values before then.
        /// </summary>
        ICollection<UnitofMeasure> ContainerUoms { get; set; }
        public ICollection<Types> ContainerTypes { get; private set; }

        ProcessBarcode BarcodeManager { get; set; }


        /// <summary>
        /// Stores the credentials used to build translation services and the ProcessBarcode
        /// instance that supplies types and units. Nothing is loaded until Initialize is awaited.
        /// </summary>
        public ModifyContainerHelper(Models.Containers.Container container, string apiId, string apiKey, ProcessBarcode processBarcode)
        {
            ApiId = apiId;
            ApiKey = apiKey;
            BarcodeManager = processBarcode;


        }

        /// <summary>
        /// Must be awaited before the lookup methods return real data. The steps run one after
        /// another, so an exception from any service call propagates and leaves the later fields
        /// unset.
        /// </summary>
        public async Task Initialize()
        {
            Custom1 = await GetContainerCustomFieldOne();
            Custom2 = await GetContainerCustomFieldTwo();

            ContainerTypes = await BarcodeManager.GetTypes();
            // Takes the units BarcodeManager already holds instead of requesting them; the
            // collection reference is shared with the manager.
            ContainerUoms = BarcodeManager.ContainerUoms;
            // The returned collection is discarded here, because the call is made to fill
            // PhysicalStates and AllPhysicalStateValues.
            await GetPhysicalStates();
        }

        /// <summary>
        /// Increments a trailing number, or appends " 1" when the name has none. For example, "Box"
        /// becomes "Box 1", "Box 9" becomes "Box 10", and "Tank007" becomes "Tank8" because the
        /// digits are parsed as a number and their leading zeros are lost. Null or empty input
        /// gives an empty string.
        /// </summary>
        public string CloneContainerName(string name)
        {
            if(String.IsNullOrEmpty(name))
            {
                return "";
            }
            var clonedName = name;

            // Char.IsNumber accepts more Unicode numeric characters than the regex and parsers
            // below, so each later branch can still fall back to appending " 1".
            if(!Char.IsNumber(name,name.Length-1))
            {
                clonedName = name + " " + 1;
                return clonedName;
            }
            else
            {
                var match = Regex.Match(name, @"\d+$");
                if (match.Success)
                {
                    Int32 cloneValue = 0;
                    Int64 cloneLongValue = 0;
                         
                    // A digit run too large for int moves on to the long branch, and Regex.Replace
                    // swaps only the trailing run matched by \d+$.
                    if(int.TryParse(match.Value,out cloneValue))
                    {
                        cloneValue = int.Parse(match.Value) + 1;

                        clonedName = Regex.Replace(name, @"\d+$", cloneValue.ToString());
                        return clonedName;
                    }
                    else if (long.TryParse(match.Value, out cloneLongValue))
                    {
                        cloneLongValue = long.Parse(match.Value) + 1;

                        clonedName = Regex.Replace(name, @"\d+$", cloneLongValue.ToString());
                        return clonedName;
                    }
                    else
                    {
                        // Reached when the digits fit neither int nor long; twenty nines, for
                        // example, fail both parses.
                        clonedName = name + " " + 1;
                        return clonedName;
                    }
                }
                else
                {
                    clonedName = name + " " + 1;
                    return clonedName;
                }
            }

        }
        /// <summary>
        /// Returns the label for translation key 1394, or the default text when the service returns
        /// null or has no entry with that key. The key is searched in the dictionary's values, not
        /// its string keys, and more than one entry with key 1394 makes SingleOrDefault throw.
        /// </summary>
        private async Task<string> GetContainerCustomFieldOne()
        {
            //Static default value
            var custom1 = "Custom Field 1";

            TranslationsService translationService = new TranslationsService(ApiId, ApiKey);
            var customFields = new Dictionary<string, Translations<int, string>>();
            customFields = await translationService.GetContainerCustomFieldOne();

            if (customFields != null)
            {
                var keyIdExists = customFields.Values.Select(x => x.k).ToList().Contains(1394);//Container_CustomTemplate_CustomField1
                if (keyIdExists)
                    custom1 = customFields.Values.Where(x => x.k == 1394).SingleOrDefault().v;
            }


            return custom1;

        }
        /// <summary>
        /// Works the same way as GetContainerCustomFieldOne, but uses the service's second-field
        /// call and key 1415.
        /// </summary>
        private async Task<string> GetContainerCustomFieldTwo()
        {
            //Static default value
            var custom2 = "Custom Field 2";

            TranslationsService translationService = new TranslationsService(ApiId, ApiKey);
            var customFields = new Dictionary<string, Translations<int, string>>();
            customFields = await translationService.GetContainerCustomFieldTwo();

            if (customFields != null)
            {
                var keyIdExists = customFields.Values.Select(x => x.k).ToList().Contains(1415);//Container_CustomTemplate_CustomField2
                if (keyIdExists)
                    custom2 = customFields.Values.Where(x => x.k == 1415).SingleOrDefault().v;
            }


            return custom2;

        }

        /// <summary>
        /// This will return the container type for the given id.
        /// </summary>
        /// <param name="typeId">Type Id to results by</param>
        /// <returns></returns>
        public Types GetContainerTypeName(int typeId)
        {
            var containerType = new Types();
            if (ContainerTypes != null)
            {
                // Matches on user_id. Before Initialize, or when no type matches, an empty Types
                // is returned instead of null, and duplicate user_id values make SingleOrDefault
                // throw.
                containerType = ContainerTypes.Where(x => x.user_id == typeId).SingleOrDefault();
            }

            return (containerType == null) ? new Types() { } : containerType;
        }

        /// <summary>
        /// Gives the unit's abbreviation, or an empty string when units are not loaded, the id is
        /// unknown, or the abbreviation itself is null.
        /// </summary>
        public string GetContainerUom(int id)
        {
            if (ContainerUoms != null)
            {
                var uom = ContainerUoms.Where(x => x.id == id).Select(x => x.abbr).SingleOrDefault();
                return (uom == null) ? "" : uom;
            }

            return "";
        }

        /// <summary>
        /// Returns the whole unit object, so unlike GetContainerUom it yields null when nothing
        /// matches or units are not loaded.
        /// </summary>
        public UnitofMeasure GetContainerUnitOm(int id)
        {
            if(ContainerUoms != null)
            {
                return ContainerUoms.Where(x => x.id == id).SingleOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Returns null when the current user's role lacks physical property access, so callers
        /// must handle null as well as whatever the manager returns.
        /// </summary>
        public async Task<Models.Documents.PhysicalProperties> GetDocumentPhysicalProperties(int docId)
        {
            // UserPermissions.CurrentUser must be set. The permission object is rebuilt from the
            // role on every call, so a role change takes effect on the next call.
            var PhysicalPropertyPermissions = new Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);

            if(PhysicalPropertyPermissions.Access)
            {
                return await ApplicationStart.BarcodePropertiesManager.GetPhysicalProperties(docId);
            }

            return null;           
        }

        public async Task<ICollection<PhysicalState>> GetPhysicalStates()
        {
            var PhysicalPropertyPermissions = new Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);

            if (PhysicalPropertyPermissions.Access)
            {
                // Replaces the public PhysicalStates and rebuilds the name-to-id map from scratch,
                // so states that were removed since the last call do not linger.
                PhysicalStates = await ApplicationStart.BarcodePropertiesManager.GetPhysicalStates();
                AllPhysicalStateValues = new Dictionary<string, int>();
                //This will cache all PhysicalStates into a loadable dictionary
                foreach (var data in PhysicalStates)
                {
                    // When names repeat, the first state seen keeps its id. For example, two
                    // states named Solid with ids 3 and 8 map Solid to 3.
                    if (!AllPhysicalStateValues.ContainsKey(data.name))
                    {
                        AllPhysicalStateValues.Add(data.name, data.id);
                    }
                }

                return PhysicalStates;
            }

            // Without access, the cached PhysicalStates and AllPhysicalStateValues stay as they
            // were, and a new empty list is returned.
            return new List<PhysicalState>();
        }

        /// <summary>
        /// Uses the same permission gate as GetPhysicalStates, but returns the states for one
        /// document and caches nothing.
        /// </summary>
        public async Task<ICollection<PhysicalState>> GetDocumentPhysicalStates(int docId)
        {
            var PhysicalPropertyPermissions = new Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);

            if (PhysicalPropertyPermissions.Access)
            {
                return await ApplicationStart.BarcodePropertiesManager.GetDocumentPhysicalStates(docId);
            }
            return new List<PhysicalState>();
        }
    }
}
