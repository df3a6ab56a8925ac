/*
 * Hashes a UTF-8 string with MD5 or with a keyed HMAC-SHA256 and returns the digest as Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace EvveDor.Mobile
{
    /// <summary>
    /// Create hash.
    /// </summary>
    public static class Hashing
    {
        public static string GetHashMD5OfString(string value)
        {
            // Empty strings are rejected the same way as null, with an ArgumentNullException that
            // carries no parameter name.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException();
            }

            using (var md5 = new MD5CryptoServiceProvider())
            {
                // MD5 yields 16 bytes, so the Base64 result is always 24 characters long, padding
                // included.
                return Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(value)));
            }
        }

        public static string GetHashHMACSHA256OfString(string value, string key)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException();
            }

            // The key's UTF-8 bytes become the HMAC key. The 32-byte digest always encodes to 44
            // Base64 characters.
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(value)));
            }
        }
    }
}
