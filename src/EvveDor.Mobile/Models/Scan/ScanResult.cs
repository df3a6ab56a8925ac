/*
 * In-memory result of a barcode scan that can describe either a container or a product, plus a
 * SQLite table of recent search terms. ScanResult has fields from both kinds of scanned row, along
 * with selection and container dates, and CellType tells which kind it is. RecentSearch is keyed
 * by the term alone, so a term can have only one row whatever its CUID.
 */
using System;
using SQLite;

namespace EvveDor.Mobile.Models.Scan
{
	/// <summary>
	/// Holds the scan result of a barcode scan
	/// </summary>
	public class ScanResult
	{
		public string Barcode { get; set; }

		public decimal Count { get; set; }

		public ScanCellType CellType { get; set; }

		public DateTime Date { get; set; }

		public int DocumentId { get; set; }

		public int ID { get; set; }

		public string Location { get; set; }

		public string LibraryId { get; set; }

		public string Manufacturer { get; set; }

		public string Name { get; set; }

		public DateTime? RevisionDate { get; set; }

		public string Status { get; set; }

		public bool Selected { get; set; }

		public string UPCCode { get; set; }


		public DateTime? ContainerStartDate { get; set; }


		public DateTime? ContainerMoveDate { get; set; }

		/// <summary>
		/// Container is 0, so a ScanResult whose CellType is never set reads as a container.
		/// </summary>
		public enum ScanCellType
		{
			Container = 0,
			Product = 1
		}
	}

	public class RecentSearch
	{
		[PrimaryKey]
		public string SearchTerm { get; set; }

		public int CUID { get; set; }
	}
}
