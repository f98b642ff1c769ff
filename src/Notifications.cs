/// <summary>
/// The one local notification: it tells the player when the rubbish trucks are full.
/// </summary>
public static class Notifications {
	public const int RecollectionEndingId = 1;

	public static void createNotificationRecollectionEnding(int seconds){
		DeviceNotifications.Cancel(RecollectionEndingId);
		DeviceNotifications.Schedule(RecollectionEndingId, seconds, LocaleManager.getLiteral("notification_recollection_ending"));
	}
}
