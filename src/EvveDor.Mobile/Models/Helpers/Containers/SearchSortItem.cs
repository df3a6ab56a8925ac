/*
 * Declares a sort option type identical to FilterItem, adding no members.
 */
namespace EvveDor.Mobile.Models.Helpers.Containers
{
    public class SearchSortItem : FilterItem
    {

    }
}
