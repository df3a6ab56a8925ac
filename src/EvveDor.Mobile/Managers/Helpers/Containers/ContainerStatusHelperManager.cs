/*
 * Fronts an IContainerStatusHelper for the container status filter, forwarding selection changes,
 * reads of the selection and reset to it. The manager keeps no state of its own, so every call
 * sees whatever the helper currently holds.
 */
using EvveDor.Mobile.Interfaces.Helpers.Containers;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Helpers.Containers;
using System.Collections.Generic;

namespace EvveDor.Mobile.Managers.Helpers.Containers
{
    public class ContainerStatusHelperManager
    {
        private readonly IContainerStatusHelper _ContainerStatusHelper;

        /// <summary>
        /// Read through to the helper on every access and not cached.
        /// </summary>
        public IList<FilterItem> StatusItems => _ContainerStatusHelper.StatusItems;

        public ContainerStatusHelperManager(IContainerStatusHelper containerStatusHelper)
        {
            _ContainerStatusHelper = containerStatusHelper;
        }

        /// <summary>
        /// Gets the selected items.
        /// </summary>
        /// <returns></returns>
        public IList<FilterItem> GetSelected()
        {
            return _ContainerStatusHelper.GetSelected();
        }

        public void Reset()
        {
            _ContainerStatusHelper.Reset();
        }

        /// <summary>
        /// Adds or removes the <see cref="FilterItem"/> item.
        /// </summary>
        /// <param name="item"></param>
        public void SetSelected(FilterItem item)
        {
            // Whether the item is added or removed is decided by the helper.
            _ContainerStatusHelper.SetSelected(item);
        }
    }
}
