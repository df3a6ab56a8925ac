/*
 * Gathers one user's API credentials, role flags, home tab, banned-flag permissions and setting
 * lists, with the profile in Me and the role in UserRole. It has no JSON or SQLite attributes.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using EvveDor.Mobile.Settings.Settings;

namespace EvveDor.Mobile.Models.Users
{
	public class User
	{
		public string ApiId { get; set; }

		public string ApiKey { get; set; }

		public bool IsViewer { get; set; }

		public bool IsManager { get; set; }

		public bool IsAccountAdmin { get; set; }

		public bool IsAdmin { get; set; }

		public Tab DefaultHomePage { get; set; }

		public bool CanRemoveBannedFlag { get; set; }

		public bool DocumentWasAutoBanned { get; set; }

		/// <summary>
		/// Every list and object here starts non-null, so reading it before it is filled gives
		/// empty values instead of a null reference.
		/// </summary>
		public List<Settings> DocumentHeader { get; set; } = new List<Settings>();

		public Models.User Me { get; set; } = new Models.User();

		public List<Settings> EbinderColumns { get; set; } = new List<Settings>();

		public List<Settings> ProductSummaryModules { get; set; } = new List<Settings>();

		public Role UserRole { get; set; } = new Role();

        public Settings URLLinkSetting { get; set; } = new Settings();
    }
}
