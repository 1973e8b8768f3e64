using System.Collections.Generic;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Notifies the subscribed controls that the localized strings changed
    /// (__Global.LocalizedNotification; GisLocalizedStrings calls Notify).
    /// </summary>
    public class DRAROVEL_LocalizedNotification
    {
        private readonly List<global::Internal.NotificationHolder> lst = new List<global::Internal.NotificationHolder>();

        /// <summary>
        /// Adds a procedure to be called on each change of localization.
        /// </summary>
        /// <param name="_proc">procedure to be called</param>
        public void Subscribe(DRAROVEL_LocalizedNotificationProc _proc)
        {
            global::Internal.NotificationHolder h = new global::Internal.NotificationHolder();
            h.Notification = _proc;
            lst.Add(h);
        }

        /// <summary>
        /// Calls every subscribed procedure.
        /// </summary>
        public void Notify()
        {
            foreach (global::Internal.NotificationHolder h in lst.ToArray())
                if (h.Notification != null)
                    h.Notification();
        }
    }
}
