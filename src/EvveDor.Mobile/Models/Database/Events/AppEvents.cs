/*
 * Base SQLite row for app events, recording the customer user, employee, role, session and user
 * document involved. Count is the auto-incremented primary key.
 */
namespace EvveDor.Mobile.Models.Database.Events
{
	using SQLite;

	public class AppEvents
	{
		public enum ApplicationID
		{
			iOS = 3,
			Android = 4,
			eBinderMobileAppiOS = 7,
			eBinderMobileAppAndroid = 8
		}

		[PrimaryKey]
		[AutoIncrement]
		public int Count { get; set; }

		[NotNull]
		public int CustomerUserID { get; set; }

		[NotNull]
		public int EmployeeID { get; set; }

		[NotNull]
		public int RoleID { get; set; }

		public string SessionID { get; set; }

		[NotNull]
		public int UserDocumentID { get; set; }
	}
}
