// Stand-in for the device's local-notification service (the Android/iOS notification plugin):
// scheduled notifications are kept in a list; cancelling removes them by id.
using System.Collections.Generic;

namespace Notifications
{
	public class ScheduledNotification
	{
		public int id;
	}

	public static class NotificationCenter
	{
		public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

		public static void Cancel(int id)
		{
			Scheduled.RemoveAll(n => n.id == id);
		}
	}
}
