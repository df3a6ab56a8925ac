/*
 * SQLite row storing whether local notifications are on, with CUID as the primary key so there is
 * one row per CUID.
 */
using SQLite;

namespace EvveDor.Mobile.Models
{
	public class LocalNotificationSetting
	{
		public bool Enabled { get; set; }

		[PrimaryKey]
		public int CUID
		{
			get;
			set;
		}
	}
}
