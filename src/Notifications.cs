using System;
using System.Collections.Generic;

// Stand-in for the device's local notifications: it only keeps the list of what is scheduled.
public static class Notifications {
	public class Notification {
		public DateTime when;
		public string body;
		public string title;
	}
	
	public static List<Notification> scheduled = new List<Notification>();
	
	public static void ScheduleLocalNotification(DateTime when, string body, string title) {
		scheduled.Add(new Notification { when = when, body = body, title = title });
	}
	
	public static void RemoveAllLocalNotifications() {
		scheduled.Clear();
	}
}
