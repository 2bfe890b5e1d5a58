// Stand-in for VoxelBusters native plugins (VoxelBusters.NativePlugins): local notifications, printed and listed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eNotificationRepeatInterval
    {
        NONE
    }

    public class CrossPlatformNotification
    {
        public class AndroidSpecificProperties
        {
            public string ContentTitle { get; set; }
            public string TickerText { get; set; }
        }

        public string AlertBody { get; set; }
        public DateTime FireDate { get; set; }
        public eNotificationRepeatInterval RepeatInterval { get; set; }
        public IDictionary UserInfo { get; set; }
        public string SoundName { get; set; }
        public AndroidSpecificProperties AndroidProperties { get; set; }
    }

    /// <summary>Schedules nothing on a device: prints each notification and keeps it in a list.</summary>
    public class NotificationService
    {
        private readonly List<CrossPlatformNotification> _scheduled = new List<CrossPlatformNotification>();

        /// <summary>Host/test view: the notifications scheduled so far.</summary>
        public IList<CrossPlatformNotification> ScheduledNotifications { get { return _scheduled; } }

        /// <summary>Returns the notification's id.</summary>
        public string ScheduleLocalNotification(CrossPlatformNotification notification)
        {
            _scheduled.Add(notification);
            string id = "notification-" + _scheduled.Count;
            string title = notification.AndroidProperties != null ? notification.AndroidProperties.ContentTitle : null;
            Debug.Log("[Notification] " + id + " at " + notification.FireDate.ToString("yyyy-MM-dd HH:mm:ss") + ": " + title + " - " + notification.AlertBody);
            return id;
        }
    }
}
