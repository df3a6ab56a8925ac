/*
 * SQLite row for a scanned container, one per user and item. The primary key joins CUID and ID
 * with a dash, so CUID 12 and ID 5 give "12-5". Its setter discards any value, so the key always
 * follows those two fields.
 */
using System;
using SQLite;

namespace EvveDor.Mobile.Models.Scan.Containers
{
	public class Container
	{
		// a row for each user who scanned the item
		[PrimaryKey]
		public string Key { get { return CUID + "-" + ID; } set { } }

		public int ID { get; set; }

		public string Name { get; set; }

		public string barcode { get; set; }

		public string Status { get; set; }

		public decimal Count { get; set; }

		public string Location { get; set; }

		public DateTime Date { get; set; }

		public bool IsContainer { get; set; }

		public int CUID { get; set; }

		public int DocumentId { get; set; }

		/// <summary>
		/// A plain int here; ScanResult types the same idea as ScanCellType (0 container, 1
		/// product).
		/// </summary>
		public int CellType { get; set; }
	}
}
