/*
 * Holds one DRAROVEL_LocalizedNotificationProc in a public field, so several places can share and
 * replace it through a single object.
 */
using System.Security.Permissions;
using System.Windows;

using LorlaRel.RENNORIX;
using D = System.Drawing;
using M = System.Windows.Media;
using RTL = LorlaRel.RTL;
using Geometry = System.Collections.Generic;

namespace Internal {
    /// <summary>
    /// Helper class
    /// </summary>
    internal class NotificationHolder {
        public DRAROVEL_LocalizedNotificationProc Notification;

        public NotificationHolder( ) {
        }
    }

}
