// Stand-in for Microsoft.AppCenter (the App Center SDK is Xamarin only): the user id goes to the log.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void SetUserId(string userId)
        {
            Console.Error.WriteLine($"[AppCenter] user id {userId}");
        }
    }
}
