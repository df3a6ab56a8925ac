/*
 * Flat entry for a location in a hierarchy, giving its depth, position, child count and selection,
 * with no JSON or SQLite attributes.
 */
using System.Collections.Generic;

namespace EvveDor.Mobile.Models
{
	public class LocationTree
	{
		public int LocationId { get; set; }

		public int Index { get; set; }

		public int ChildrenCount { get; set; }

		public string LocationName { get; set; }

		public int LocationLevel { get; set; }

		public List<bool> PreviousSiblings { get; set; }

		public bool Selected { get; set; }
	}
}
