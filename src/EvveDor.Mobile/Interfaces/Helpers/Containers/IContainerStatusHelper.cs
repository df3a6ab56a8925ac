/*
 * Declares a status filter list: the items to show, the selected subset, a reset, and setting one
 * item's selection.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Helpers.Containers;

namespace EvveDor.Mobile.Interfaces.Helpers.Containers
{
    public interface IContainerStatusHelper
    {
        IList<FilterItem> StatusItems { get; }

        IList<FilterItem> GetSelected();

        void Reset();

        void SetSelected(FilterItem item);
    }
}
