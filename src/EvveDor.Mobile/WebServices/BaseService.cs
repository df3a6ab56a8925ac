/*
 * Base class for web service clients. It holds per-instance user and request state plus the
 * ServiceClient that subclasses create. Three parsers read a company id, a domain or a username
 * that may start with a marker such as "@@dev|". Each strips the marker, stores the rest, and
 * picks an Environment value. It then calls SetEnvironment, which writes the matching V2 API URL
 * into the static MyEnvironment.Environment, so the choice affects every service. The methods are
 * async but contain no await, so they run to completion before returning.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Models.Users;
using EvveDor.Mobile.Repositories;
using System;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices
{
    public class BaseService
    {
        public enum ProductVersion80
        {
            Hq = 100042,

            HqRegXR = 100056
        }

        public enum ProductVersion90
        {
            Hq = 53,

            HqRegXR = 56
        }

        /// <summary>
        /// The environment.
        /// </summary>
        public enum Environment
        {
            /// <summary>
            /// Each member is given a fixed integer. SetEnvironment maps Live, and any value
            /// outside these five, to the live V2 URL.
            /// </summary>
            Development = 1,

            Staging1 = 2,

            Staging2 = 3,

            Live = 4,

            Staging1A = 5
        }

        /// <summary>
        /// The environment.
        /// </summary>
        Environment environment = Environment.Live;

        public User CurrentUser { get; set; }

        public string CompanyGuid { get; set; }

        public string EmployeeUsername { get; set; }

        /// <summary>
        /// Subclasses assign this themselves; AlertMessageService creates one in its constructor.
        /// </summary>
        public ServiceClient ServiceClient { get; set; }

        public string Username { get; set; }

        public string Domain { get; set; }

        public async Task SetCompanyGuidAndEnviroment(string companyGuid, string url)
        {
            // If not one of the above URLS set the Environment to Live,
            environment = Environment.Live;

            // Setup for the dev environment 
            if (companyGuid.Contains("@@dev|") || url.Contains("@@dev|"))
            {
				// Contains looks anywhere in the string, but Remove always cuts from the start, so
				// the marker is expected as a prefix. For example, "@@dev|abc" becomes "abc".
				CompanyGuid = companyGuid.Contains("@@dev|") ? companyGuid.Remove(0, 6) : companyGuid;

				environment = Environment.Development;
            }
			else if (companyGuid.Contains("@@staging1|") || url.Contains("@@staging1|"))
            {
				CompanyGuid = companyGuid.Contains("@@staging1|") ? companyGuid.Remove(0, 11) : companyGuid;

	            environment = Environment.Staging1;
            }
			else if (companyGuid.Contains("@@staging1a|") || url.Contains("@@staging1a|"))
            {
				CompanyGuid = companyGuid.Contains("@@staging1a|") ? companyGuid.Remove(0, 12) : companyGuid;

				environment = Environment.Staging1A;
            }
			else if (companyGuid.Contains("@@staging2|") || url.Contains("@@staging2|"))
            {
				CompanyGuid = companyGuid.Contains("@@staging2|") ? companyGuid.Remove(0, 11) : companyGuid;

	            environment = Environment.Staging2;
            }
			else 
            {
				CompanyGuid = companyGuid;
            }

            SetEnvironment(environment);
        }

        /// <summary>
        /// Works like the company id parser, but looks only at the domain string and always strips
        /// the marker when one is found.
        /// </summary>
        public async Task SetEnvironmentAndDomain(string domain)
        {
            // If not one of the above URLS set the Environment to Live,
            environment = Environment.Live;

            // Setup for the dev environment 
            if (domain.Contains("@@dev|"))
            {
                Domain = domain.Remove(0, 6);

                environment = Environment.Development;
            }
			else if (domain.Contains("@@staging1|"))
            {
                Domain = domain.Remove(0, 11);

	            environment = Environment.Staging1;
            }
			else if (domain.Contains("@@staging1a|"))
            {
                Domain = domain.Remove(0, 12);

				environment = Environment.Staging1A;
            }
			else if (domain.Contains("@@staging2|"))
            {
                Domain = domain.Remove(0, 11);

	            environment = Environment.Staging2;
            }
			else 
            {
                Domain = domain;
            }

            SetEnvironment(environment);
        }

        /// <summary>
        /// Unlike the two methods above, this one does not reset environment to Live first. A
        /// username without a marker therefore keeps the value left by this instance's previous
        /// call, or Live for a new instance.
        /// </summary>
        public async Task SetEnvironmentandUsername(string username)
        {
            // Setup for the dev environment 
            if (username.Contains("@@dev|"))
            {
                Username = username.Remove(0, 6);

                environment = Environment.Development;

                // After the marker is removed, everything before the first '|' becomes
                // EmployeeUsername and the rest becomes Username. For example, "@@dev|emp|user"
                // gives "emp" and "user", and "a|b|c" gives "a" and "b|c". With no '|',
                // EmployeeUsername keeps its earlier value.
                if (Username.Contains("|"))
                {
                    var index = Username.IndexOf('|');

                    EmployeeUsername = Username.Substring(0, index);

                    Username = Username.Remove(0, index + 1);
                }
            }
			else if (username.Contains("@@staging1|"))
            {
				Username = username.Remove(0, 11);

	            environment = Environment.Staging1;

				if (Username.Contains("|"))
				{
					var index = Username.IndexOf('|');

					EmployeeUsername = Username.Substring(0, index);

					Username = Username.Remove(0, index + 1);
				}
            }
			else if (username.Contains("@@staging1a|"))
            {
				Username = username.Remove(0, 12);

				environment = Environment.Staging1A;

				if (Username.Contains("|"))
				{
					var index = Username.IndexOf('|');

					EmployeeUsername = Username.Substring(0, index);

					Username = Username.Remove(0, index + 1);
				}
            }
			else if (username.Contains("@@staging2|"))
            {
				Username = username.Remove(0, 11);

	            environment = Environment.Staging2;

				if (Username.Contains("|"))
				{
					var index = Username.IndexOf('|');

					EmployeeUsername = Username.Substring(0, index);

					Username = Username.Remove(0, index + 1);
				}
            }
			else
            {
				Username = username;

				if (Username.Contains("|"))
				{
					var index = Username.IndexOf('|');

					EmployeeUsername = Username.Substring(0, index);

					Username = Username.Remove(0, index + 1);
				}
            }

            SetEnvironment(environment);
        }

        /// <summary>
        /// Sets the environment.
        /// </summary>
        /// <returns>The environment.</returns>
        /// <param name="environment">Environment.</param>
        public string SetEnvironment(Environment environment)
        {
            switch (environment)
            {
                case Environment.Development:
                    var devURL = MyEnvironment.DevelopmentURLV2;
                    MyEnvironment.Environment = devURL;
                    return devURL;
                case Environment.Staging1:
                    var stagingURL = MyEnvironment.Staging1URLV2;
                    MyEnvironment.Environment = stagingURL;
                    return stagingURL;
                case Environment.Staging1A:
                    var staging1AURL = MyEnvironment.Staging1AURLV2;
                    MyEnvironment.Environment = staging1AURL;
                    return staging1AURL;
                case Environment.Staging2:
                    var staging2URL = MyEnvironment.Staging2URLV2;
                    MyEnvironment.Environment = staging2URL;
                    return staging2URL;
                default:
                    var liveURL = MyEnvironment.LiveURLV2;
                    MyEnvironment.Environment = liveURL;
                    return liveURL;
            }
        }
    }
}
