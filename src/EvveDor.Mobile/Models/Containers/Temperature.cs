/*
 * Adds no members, so its JSON shape is exactly that of BaseServiceObject.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class Temperature : BaseServiceObject
	{

	}
}
