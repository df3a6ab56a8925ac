/*
 * Loads product groups with the token's API credentials and tracks which are selected. The
 * constructor starts GetGroups without awaiting it, so GroupsItems is an empty list until the
 * service call returns. It stays empty if the call throws WebException. SelectedGroups holds
 * references to objects in GroupsItems; SetSelected matches by id and Reset clears every selected
 * flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Helpers.Groups;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.WebServices;

namespace EvveDor.Mobile.Factories.Helpers.Groups
{
	public class ProductGroupsHelperFactory : IProductGroupsHelper
    {
        IList<Models.Groups> SelectedGroups { get; set; }

		public IList<Models.Groups> GroupsItems { get; private set; }

		IToken Token { get; set; }

		public ProductGroupsHelperFactory(IToken token)
		{
			Token = token;
			SelectedGroups = new List<Models.Groups>();
			GetGroups();
		}

        async Task<IList<Models.Groups>> GetGroups()
		{
			GroupsItems = new List<Models.Groups>();
			try
			{
				GroupsService service = new GroupsService();
				// Credentials are read from Token when the call is made.
				var result = await service.GetGroups(Token.ApiId, Token.ApiKey);
				GroupsItems = result.ToList();
			}
			catch (WebException)
			{
			}
			return GroupsItems;
		}

		public IList<Models.Groups> GetSelected()
		{
			if (SelectedGroups != null)
			{
				return SelectedGroups;
			}
			return new List<Models.Groups>();
		}

		public void Reset()
		{
			if (GroupsItems != null)
			{
				SelectedGroups = new List<Models.Groups>();
				foreach (var groupItem in GroupsItems)
				{
					groupItem.selected = false;
				}
			}
		}

		public void SetSelected(Models.Groups item)
		{
			if (GroupsItems != null)
			{
				var result = GroupsItems.Where(x => x.id == item.id).FirstOrDefault();
				result.selected = item.selected;
				if (SelectedGroups != null)
				{
					SelectedGroups.Remove(result);
					if (item.selected) SelectedGroups.Add(result);
				}
			}
		}
	}
}
