using Notifications;

/// <summary>
/// Local notifications of the device (Intro clears id 1 on launch).
/// </summary>
public class LocalNotification
{
	public static void CancelNotification(int id)
	{
		NotificationCenter.Cancel(id);
	}
}
