using EvveDor.Mobile.Models;
using System.Collections.Generic;
using System.Linq;

namespace EvveDor.Mobile.Helpers
{
    /// <summary>
    /// This class helps to retrieve the names and ids of all
    /// ancestory locations.
    /// </summary>
    public class LocationHelper
    {
        /// <summary>
        /// Both lists grow across calls on the same instance. Each lookup needs a fresh helper, or
        /// earlier ancestors stay in the result.
        /// </summary>
        List<int> ids = new List<int>();
        public List<string> AncestorNamesList { get; set; } = new List<string>();

        /// <summary>
        /// This method takes a specific location and returns a list 
        /// of the location id's of all ancestors.
        /// </summary>
        /// <param name="location">Location to get the ancestor's location ids</param>
        /// <param name="locations">List of all locations</param>
        /// <returns></returns>
        public IList<int> GetAncestorIds(Locations location, IList<Locations> locations)
        {
            // Ids are added nearest parent first. For C under B under A (level 1), this gives [B,
            // A]. Recursion stops when a parent has parent_id 0 or level 1.
            var parent = locations.Where(x => x.id == location.parent_id).SingleOrDefault();

            if (parent != null)
            {
                ids.Add(parent.id);
                if (parent.parent_id > 0 && parent.level > 1)
                    GetAncestorIds(parent, locations);
            }

            return ids;
        }

        /// <summary>
        /// This method takes a specific location and returns a string
        /// of the location name of all ancestors.
        /// </summary>
        /// <param name="location">Location to get the ancestor's location names</param>
        /// <param name="locations">List of all locations</param>
        /// <returns></returns>
        public string GetAncestorNames(Locations location, IList<Locations> locations)
        {
            var parent = locations.Where(x => x.id == location.parent_id).SingleOrDefault();

            if (parent != null)
            {
                //Each ancestor's name is put in front of the names found so far.
                AncestorNamesList.Insert(0, parent.name);
                if (parent.parent_id > 0 && parent.level > 1)
                    GetAncestorNames(parent, locations);
            }

            // For location C under B under A, this gives "A > B".
            return string.Join(" > ", AncestorNamesList);
        }
    }
}
