/*
 * Fronts an IProductGroupsHelper for product group selection. It reads the helper's items live and
 * forwards selection, reading the selection and reset, and it holds no state beyond the helper
 * reference.
 */
using EvveDor.Mobile.Interfaces.Helpers.Groups;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;

namespace EvveDor.Mobile.Managers.Helpers.Groups
{
    public class ProductGroupsHelperManager
    {
        private readonly IProductGroupsHelper _ProductGroupsHelper;
        /// <summary>
        /// Models.Groups is qualified because inside this namespace the bare name Groups resolves
        /// to the namespace, not the model.
        /// </summary>
        public IList<Models.Groups> GroupsItems => _ProductGroupsHelper.GroupsItems;

        public ProductGroupsHelperManager(IProductGroupsHelper productGroupsHelper)
        {
            _ProductGroupsHelper = productGroupsHelper;
        }

        /// <summary>
        /// Gets the selected items.
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.IList<Models.Groups> GetSelected()
        {
            return _ProductGroupsHelper.GetSelected();
        }

        public void Reset()
        {
            _ProductGroupsHelper.Reset();
        }

        /// <summary>
        /// Adds or removes the <see cref="Models.Groups"/> item.
        /// </summary>
        /// <param name="item"></param>
        public void SetSelected(Models.Groups item)
        {
            _ProductGroupsHelper.SetSelected(item);
        }
    }
}
