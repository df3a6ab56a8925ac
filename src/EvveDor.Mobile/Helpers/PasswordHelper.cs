/*
 * Declares PasswordErrorCode, which numbers five password rule failures from 1 to 5.
 */
using AndroidX.AppCompat.App;
using EvveDor.Mobile.WebServices;

namespace EvveDor.Mobile.Helpers
{
    public class PasswordHelper
    {


        public enum PasswordErrorCode
        {
            Between832 = 1,
            OneLowerCase = 2,
            OneUpperCase = 3, 
            OneNumber = 4,
            OneSpecialCharacter = 5
        }
    }
}
