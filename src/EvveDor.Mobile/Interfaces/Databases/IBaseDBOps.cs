/*
 * Generic storage contract for items of type T: reads are scoped by a cuid value, while saves and
 * deletes take items directly, singly or as lists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Databases
{
    public interface IBaseDBOps<T>
    {
        Task DeleteItemAsync(T item);

        Task DeleteItemsAsync(List<T> item);

        Task<T> GetItemAsync(int id, int cuid);

        Task<IEnumerable<T>> GetItemsAsync(int cuid);

        Task SaveItemAsync(T item);

        Task SaveItemsAsync(List<T> items);
    }
}
