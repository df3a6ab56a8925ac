/*
 * Carries one container record in two forms. The snake_case properties are read and written by
 * Newtonsoft.Json. The JsonIgnore properties hold display strings, an Android Bitmap, an image Uri
 * and a selection flag, and they stay on the device. Id and name are inherited from
 * BaseServiceObject. The parameterless constructor, which Newtonsoft.Json also calls before
 * filling members, sets non-null defaults. The second constructor copies a DocumentContainer
 * database row into the same shape and parses its string dates.
 */
using System;
using Android.Graphics;
using EvveDor.Mobile.Models.Database.Containers;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class Container : BaseServiceObject
	{
		[JsonProperty]
		public string barcode { get; set; }
		/// <summary>
		/// This is a decimal, so fractional counts fit. The parameterless constructor starts it at
		/// 1, not 0.
		/// </summary>
		[JsonProperty]
		public decimal count { get; set; }
		[JsonProperty]
		public string created_by_first_name { get; set; }
		[JsonProperty]
		public string created_by_last_name { get; set; }
		[JsonProperty]
		public string custom_field { get; set; }
		[JsonProperty]
		public string display_id { get; set; }
		[JsonProperty]
		public int document_id { get; set; }
		[JsonProperty]
		public DateTime? end_date { get; set; }
		[JsonProperty]
		public bool exclude_regulatory { get; set; }
		[JsonProperty]
		public DateTime? expiration_date { get; set; }
		[JsonProperty]
		public bool location_confidential { get; set; }
		[JsonProperty]
		public int location_id { get; set; }
		[JsonProperty]
		public DateTime? move_date { get; set; }
		/// <summary>
		/// The numeric pressure and temperature are nullable ints, while the display versions,
		/// ContainerPressure and ContainerTemp, are strings.
		/// </summary>
		[JsonProperty]
		public int? pressure { get; set; }
		[JsonProperty]
		public int? previous_location_id { get; set; }
		[JsonProperty]
		public string quantity { get; set; }
		[JsonProperty]
		public decimal size { get; set; }
		[JsonProperty]
		public DateTime? start_date { get; set; }
		[JsonProperty]
		public int status { get; set; }
		[JsonProperty]
		public int? temperature { get; set; }
		[JsonProperty]
		public string type_description { get; set; }
		[JsonProperty]
		public int type_id { get; set; }
		[JsonProperty]
		public int uom { get; set; }
		/// <summary>
		/// Nullable, but the parameterless constructor sets it to 0 rather than null.
		/// </summary>
		[JsonProperty]
		public decimal? weight_in_pounds { get; set; }
		[JsonProperty]
		public string physical_states { get; set; }
		[JsonProperty]
		public string vapor_density { get; set; }
		[JsonProperty]
		public string specific_gravity { get; set; }
		[JsonProperty]
		public Guid? file_identifier { get; set; }
		[JsonProperty]
		public string mime_type { get; set; }
		[JsonProperty]
		public bool image_status { get; set; }
		[JsonProperty]
		public string image_name { get; set; }
		[JsonProperty]
		public string image_description { get; set; }
		[JsonProperty]
		public string image_filename { get; set; }
		[JsonProperty]
		public string container_status_description { get; set; }
		[JsonProperty]
		public string custom_container_id { get; set; }
		[JsonProperty]
		public string container_owner_first_name { get; set; }
		[JsonProperty]
		public string container_owner_last_name { get; set; }
		[JsonProperty]
		public string custom_field_1 { get; set; }
		[JsonProperty]
		public string custom_field_2 { get; set; }
		[JsonProperty]
		public bool custom_weight_in_pounds { get; set; }
		[JsonProperty]
		public string unit_of_measure { get; set; }
		[JsonProperty]
		public string library_pressure { get; set; }
		[JsonProperty]
		public string library_temperature { get; set; }
		[JsonProperty]
		public string unit_of_measurement_type { get; set; }
		[JsonProperty]
		public bool manual_conversion { get; set; }
		[JsonProperty]
		public decimal conversion_value { get; set; }
		[JsonProperty]
		public string physical_state { get; set; }
		[JsonProperty]
		public int ebinder_document_update_source_id { get; set; }
		[JsonProperty]
		public int? cloned_from_ebinder_container_id { get; set; }
		[JsonProperty]
		public string location_sort { get; set; }
		[JsonProperty]
		public string location_name { get; set; }

		/// <summary>
		/// Display-side values that are either copied from a DocumentContainer or left at the
		/// constructor defaults. JsonIgnore keeps them out of requests and responses.
		/// </summary>
		[JsonIgnore]
		public string ContainerTypeName { get; set; }
		/// <summary>
		/// This is a string that defaults to the text false; it is not a bool.
		/// </summary>
		[JsonIgnore]
		public string ContainerDocTradeSecret { get; set; }
		[JsonIgnore]
		public string ContainerUom { get; set; }
		[JsonIgnore]
		public string ContainerStatus { get; set; }
		[JsonIgnore]
		public string ContainerPressure { get; set; }
		[JsonIgnore]
		public string ContainerTemp { get; set; }
		[JsonIgnore]
		public string ContainerPhysicalState { get; set; }
		[JsonIgnore]
		public string ContainerTypePrefix { get; set; }
		[JsonIgnore]
		public string ContainerLocationName { get; set; }
		[JsonIgnore]
		public string ContainerCustomFieldTitle { get; set; }
		[JsonIgnore]
		public string ContainerVaporDensity { get; set; }
		[JsonIgnore]
		public string ContainerSpecificGravity { get; set; }
		/// <summary>
		/// A decoded image kept in memory only and never serialized.
		/// </summary>
		[JsonIgnore]
		public Bitmap android_image { get; set; }
		[JsonIgnore]
		public System.Uri image_url { get; set; }
		[JsonIgnore]
		public bool selected { get; set; }

		/// <summary>
		/// Gives every string a non-null value. It also sets count to 1, start_date to the current
		/// UTC time, and ContainerUom and ContainerTypeName to None. Newtonsoft.Json runs this
		/// constructor first, so any key absent from the JSON keeps these values. Members such as
		/// exclude_regulatory, status and type_id are not set here and stay at their CLR defaults.
		/// </summary>
		public Container()
		{
			barcode = "";
			document_id = 0;
			location_id = 0;
			count = 1;

			ContainerLocationName = "";
			ContainerTypePrefix = "";
			ContainerCustomFieldTitle = "";
			created_by_first_name = "";
			created_by_last_name = "";
			custom_field = "";
			id = 0;
			name = "";
			display_id = "";
			// Set to 0 here, not null, so a freshly built container serializes 0 for this id.
			previous_location_id = 0;
			quantity = "";
			size = 0;
			ContainerStatus = "";
			ContainerUom = "None";
			ContainerPressure = "";
			ContainerTemp = "";
			// default(decimal) is 0, and it is lifted into the nullable property.
			weight_in_pounds = default(decimal);
			ContainerPhysicalState = "";
			ContainerVaporDensity = "";
			ContainerSpecificGravity = "";
			ContainerTypeName = "None";
			ContainerDocTradeSecret = "false";			
			start_date = DateTime.UtcNow;
            expiration_date = null;
			container_owner_first_name = "";
			container_owner_last_name = "";
			custom_field_1 = "";
			custom_field_2 = "";

			// Also set to 0 rather than left null.
			cloned_from_ebinder_container_id = 0;
			ebinder_document_update_source_id = 0;

			image_name = "";
			image_description = "";
			file_identifier = null;
			image_filename = "";

			location_sort = "";
		}

		/// <summary>
		/// Maps a stored DocumentContainer row. Members it does not copy keep their CLR defaults.
		/// These include location_sort, the image fields, ebinder_document_update_source_id, and
		/// the JSON-only pressure, temperature and status ids. So strings such as location_sort are
		/// null here, where the other constructor gives empty strings.
		/// </summary>
		public Container(DocumentContainer container)
		{
			barcode = container.Barcode;
			document_id = container.DocumentId;
			location_id = container.LocationId;
			count = container.Count;

			ContainerLocationName = container.ContainerLocationName;
			ContainerTypePrefix = container.ContainerTypePrefix;
			ContainerCustomFieldTitle = container.ContainerCustomFieldTitle;
			created_by_first_name = container.CreatedByFirstName;
			created_by_last_name = container.createdByLastName;
			custom_field = container.CustomField;
			id = container.ContainerId;
			name = container.ContainerName;
			display_id = container.DisplayId;
			exclude_regulatory = container.ExcludeRegulatory;
			location_confidential = container.LocationConfidential;
			previous_location_id = container.PreviousLocationId;
			quantity = container.Quantity;
			size = container.Size;
			ContainerStatus = container.Status;
			ContainerUom = container.Uom;
			ContainerPressure = container.Pressure;
			ContainerTemp = container.Temperature;
			weight_in_pounds = container.WeightInPounds;
			ContainerPhysicalState = container.PhysicalStates;
			ContainerVaporDensity = container.VaporDensity;
			ContainerSpecificGravity = container.SpecificGravity;
			ContainerTypeName = container.ContainerTypeName;
			ContainerDocTradeSecret = container.ContainerDocTradeSecret;
			// A null or empty StartDate becomes the current local time (DateTime.Now, not UtcNow
			// as in the other constructor). Otherwise Convert.ToDateTime parses the text with the
			// current culture and throws FormatException if it cannot.
			start_date = string.IsNullOrEmpty(container.StartDate)? DateTime.Now : Convert.ToDateTime(container.StartDate);
			// A null or empty value maps to null. The (DateTime?) cast lets the two branches of
			// the conditional share a nullable type.
			expiration_date = string.IsNullOrEmpty(container.ExpirationDate)? (DateTime?)null : Convert.ToDateTime(container.ExpirationDate);
			container_owner_first_name = container.ContainerOwnerFirstName;
			container_owner_last_name = container.ContainerOwnerLastName;
			custom_field_1 = container.CustomField1;
			custom_field_2 = container.CustomField2;

			cloned_from_ebinder_container_id = container.ClonedFromEbinderContainerId;
		}
	}
}
