/*
 * Request that pairs a list of id pairs with a status and an update source. Each System.Tuple
 * serializes as an object with the keys Item1 and Item2.
 */
using EvveDor.Mobile.Models.Documents;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class ContainerStatusHelper
	{
		[JsonProperty]
		public IList<System.Tuple<int, int>> container_document_ids { get; set; }
		[JsonProperty]
		public ContainerStatus status_id { get; set; }
		[JsonProperty]
		public EbinderDocumentUpdateSourceID update_source_id { get; set; }
	}
}
