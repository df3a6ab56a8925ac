/*
 * A role with its type and lists of permission and setting ids. RoleType uses -1, 0 and 1001-1005,
 * while RoleType90 uses 0-5, so a number from one does not mean the same role in the other.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models
{
	[JsonObject]
	public class Role
	{
		[JsonProperty]
		public int id { get; set; }

		[JsonProperty]
		public RoleType type { get; set; }

		/// <summary>
		/// Both lists start empty, so they are not null when the JSON leaves them out.
		/// </summary>
		[JsonProperty]
		public IEnumerable<int> permissions { get; set; } = new List<int>();

		[JsonProperty]
		public IEnumerable<int> settings { get; set; } = new List<int>();

		public enum RoleType
		{
			FreeTrial = -1,
			Anonymous = 0,
			AccountAdministrator = 1001, //account administrator
			Administrator = 1002,
			Viewer = 1003,
			Manager = 1004,
			RAndD = 1005
		}

		public enum RoleType90
		{
			None = 0,
			AccountAdministrator = 1,
			Administrator = 2,
			Manager = 3,

			Viewer = 4,
			RAndD = 5,
		}
	}
}
