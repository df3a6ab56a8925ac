/*
 * Declares a selectable product group list with get-selected, reset and set-selected calls.
 */
using System.Collections.Generic;

namespace EvveDor.Mobile.Interfaces.Helpers.Groups
{
    public interface IProductGroupsHelper
    {
        IList<Models.Groups> GroupsItems { get; }

        IList<Models.Groups> GetSelected();

        void Reset();

        void SetSelected(Models.Groups item);
    }
}
