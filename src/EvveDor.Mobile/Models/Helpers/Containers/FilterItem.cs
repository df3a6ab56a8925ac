/*
 * Defines a selectable entry with an id and text, and a search variant that adds a title, value,
 * value id and sub-value.
 */
namespace EvveDor.Mobile.Models.Helpers.Containers
{
    public class FilterItem
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public bool Selected { get; set; }
    }

    public class SearchFilterItem : FilterItem
    {
        public string Title { get; set; }
        public string Value { get; set; }
        public int ValueId { get; set; }
        public string SubValue { get; set; }
        
    }
}
