/*
 * Numbers container states 1 to 3, so the default value 0 names none of them.
 */
namespace EvveDor.Mobile.Models.Containers
{
    public enum ContainerStatus
    {
        Active = 1,
        Inactive = 2,
        Waste = 3
    }
}
