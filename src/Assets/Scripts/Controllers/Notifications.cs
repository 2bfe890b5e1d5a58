/*
 * Schedules a one-shot local notification that fires at a crate's unlock time. The reminder text
 * includes the chest's localized title. The notification carries a "scene" entry of "upgrades" in
 * its user info for when it is clicked.
 */
using Assets.Config;
using Assets.Scripts.Rewards;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace Assets.Scripts.Controllers
{
    public class Notifications
    {
        public static void SetNotificationForCrate(Crate crate, ChestConfig config)
        {
            // action if clicked
            IDictionary userInfo = new Dictionary<string, string>();
            userInfo["scene"] = "upgrades";

            // reminder_text is a format string whose {0} is filled with config.LocalizedTitle; the
            // same text serves as both the alert body and the Android ticker.
            string text = string.Format(ScriptLocalization.Label.reminder_text,config.LocalizedTitle);

            var androidProps = new CrossPlatformNotification.AndroidSpecificProperties
            {
                ContentTitle = ScriptLocalization.Label.reminder_title,
                TickerText = text
            };

            var builder = new CrossPlatformNotification
            {
                AlertBody = text,
                FireDate = crate.UnlockTime,
                RepeatInterval = eNotificationRepeatInterval.NONE,
                UserInfo = userInfo,
                SoundName = "Notification.mp3",
                AndroidProperties = androidProps
            };

            NPBinding.NotificationService.ScheduleLocalNotification(builder);
        }
    }
}
