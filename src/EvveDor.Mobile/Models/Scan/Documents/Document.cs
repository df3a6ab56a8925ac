/*
 * SQLite row for a scanned product document, one per user and item. The primary key is CUID and ID
 * joined by a dash, and its setter ignores assigned values, so changing either field changes the
 * key.
 */
using System;
using SQLite;

namespace EvveDor.Mobile.Models.Scan.Documents
{
	public class Document
	{
		// a row for each user who scanned the item
		[PrimaryKey]
		public string Key { get { return CUID + "-" + ID; } set { } }

		public int ID { get; set; }

		public int CellType { get; set; }

		public string UPCCode { get; set; }

		public string Name { get; set; }

		public string Manufacturer { get; set; }

		public string Location { get; set; }

		public string LibraryId { get; set; }

		public DateTime Date { get; set; }

		/// <summary>
		/// Nullable, unlike Date, so a row can have no revision date.
		/// </summary>
		public DateTime? RevisionDate { get; set; }

		public bool IsContainer { get; set; }

		public int CUID { get; set; }
	}
}
