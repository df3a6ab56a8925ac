/*
 * Lists the third-party software names to credit on each platform. Each property builds a new list
 * on every get, so a caller changing its copy affects no other caller; the Android list leaves out
 * BTProgressHUD.
 */
using System.Collections.Generic;

namespace EvveDor.Mobile.Helpers
{
	public static class CopyrightHelper
	{
		public const string AutoFac = "AutoFac";
		public const string Zxing = "Zxing .Net Mobile";
		public const string BtprogressHud = "BTProgressHUD";
		public const string Sqlite = "Sqlite";

		public static List<string> AndroidSoftwareNames
		{
			get { return new List<string> { AutoFac, Sqlite, Zxing }; }
		}

		public static List<string> IosSoftwareNames
		{
			get { return new List<string> { AutoFac, BtprogressHud, Sqlite, Zxing }; }
		}
	}
}
