/*
 * Read-only credential shape exposing an API ID, an API key and a CUID.
 */
namespace EvveDor.Mobile.Interfaces
{
    public interface IToken
    {
        string ApiId { get; }

        string ApiKey { get; }

        int CUID { get; }
    }
}
