/*
 * Hazard symbol systems with explicit IDs 1 to 3; 0 matches no named member.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
    public enum HazardSymbolID
    {
        NFPA = 1,
        HMIS = 2,
        GHS = 3
    }
}
