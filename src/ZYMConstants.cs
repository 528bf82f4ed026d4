/// <summary>
/// Ids of the four hunger reminders that PushNotificationHandler cancels, named after the
/// server's reminder keys t2_30, t4_0, t5_24 and t6_48.
/// </summary>
public static class ZYMConstants
{
	public const int TIME_2_30 = 1;
	public const int TIME_4_0 = 2;
	public const int TIME_5_24 = 3;
	public const int TIME_6_48 = 4;
}
