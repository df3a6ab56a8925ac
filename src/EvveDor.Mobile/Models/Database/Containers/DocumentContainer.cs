/*
 * Flat SQLite row holding one container together with its chemical, image, custom-field and
 * measurement details, so a single read returns everything about it. SQLite assigns RowID on
 * insert. Lookups go through one non-unique composite index ordered CustomerUserID, DocumentId,
 * ContainerId.
 */
namespace EvveDor.Mobile.Models.Database.Containers
{
	using SQLite;

	public class DocumentContainer
	{
		//SDS Container Data
		public string Barcode { get; set; }

		public decimal Count { get; set; }

		public string ContainerTypePrefix { get; set; }

		public string ContainerTypeName { get; set; }

		public string ContainerLocationName { get; set; }

		public string ContainerCustomFieldTitle { get; set; }

		public string CreatedByFirstName { get; set; }

		public string createdByLastName { get; set; }

		public string CustomField { get; set; }

		/// <summary>
		/// Third column of the composite index. Because the index is non-unique, the same container
		/// may appear on more than one row.
		/// </summary>
		[NotNull]
		[Indexed(Name = "IDXContainersCustUserIDUserDocID", Unique = false, Order = 2)]
		public int ContainerId { get; set; }

		/// <summary>
		/// Leading column of the composite index, so a query filtering on the customer user alone
		/// can still use it.
		/// </summary>
		[NotNull]
		[Indexed(Name = "IDXContainersCustUserIDUserDocID", Unique = false, Order = 0)]
		public int CustomerUserID { get; set; }

		public string ContainerName { get; set; }

		public string ContainerDocTradeSecret { get; set; }

		public string DisplayId { get; set; }

		/// <summary>
		/// Middle index column: filtering on customer user and document together uses the first two
		/// index columns.
		/// </summary>
		[NotNull]
		[Indexed(Name = "IDXContainersCustUserIDUserDocID", Unique = false, Order = 1)]
		public int DocumentId { get; set; }

		/// <summary>
		/// Dates here are plain strings, so ordering or comparing them depends entirely on the text
		/// format that was written.
		/// </summary>
		public string EndDate { get; set; }

		public bool ExcludeRegulatory { get; set; }

		public string ExpirationDate { get; set; }

		public bool LocationConfidential { get; set; }

		public int LocationId { get; set; }

		public string MoveDate { get; set; }

		public string Pressure { get; set; }

		public int PreviousLocationId { get; set; }

		public string Quantity { get; set; }

		/// <summary>
		/// Surrogate key that SQLite assigns on insert. It is independent of ContainerId and
		/// DocumentId, which are the values used for lookups.
		/// </summary>
		[PrimaryKey]
		[AutoIncrement]
		public int RowID { get; set; }

		public decimal Size { get; set; }

		public string StartDate { get; set; }

		public string Status { get; set; }

		public string Temperature { get; set; }

		public string TypeDescription { get; set; }

		public int TypeId { get; set; }

		public string Uom { get; set; }

		public decimal WeightInPounds { get; set; }

		//Chemical Data
		public string PhysicalStates { get; set; }

		public string VaporDensity { get; set; }

		public string SpecificGravity { get; set; }

		//Image Information
		public string FileIdentifier { get; set; }

		public string MimeType { get; set; }

		//Custom Fields Information
		public bool ImageStatus { get; set; }

		public string ImageName { get; set; }

		public string ImageDescription { get; set; }

		public string ImageFilename { get; set; }

		//Related to Status, but is a defined StatusDescription
		public string ContainerStatusDescription { get; set; }

		public string CustomContainerId { get; set; }

		public string ContainerOwnerFirstName { get; set; }

		public string ContainerOwnerLastName { get; set; }

		public string CustomField1 { get; set; }

		public string CustomField2 { get; set; }

		public bool CustomWeightInPounds { get; set; }

		//container measurement data
		public string UnitOfMeasure { get; set; }

		public string LibraryPressure { get; set; }

		public string LibraryTemperature { get; set; }

		//Unit Of Measurement Data
		public string UnitOfMeasurementType { get; set; }

		public bool ManualConversion { get; set; }

		public decimal ConversionValue { get; set; }

		//Physical State
		public string PhysicalState { get; set; }

		public int EbinderDocumentUpdateSourceId { get; set; }

		public int ClonedFromEbinderContainerId { get; set; }

		public string LocationName { get; set; }
	}
}
