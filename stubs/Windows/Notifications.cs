// Stand-in for Windows' tile host: keeps the notifications that the app's one tile shows.
using System.Collections.Generic;
using System.Xml;

namespace Windows.UI.Notifications
{
    public class TileNotification
    {
        public TileNotification(XmlDocument content)
        {
            Content = content;
        }

        public XmlDocument Content { get; }
    }

    public class TileUpdater
    {
        private bool queue;

        public List<TileNotification> Notifications { get; } = new List<TileNotification>();

        public void Clear()
        {
            Notifications.Clear();
        }

        public void EnableNotificationQueue(bool enable)
        {
            queue = enable;
        }

        public void Update(TileNotification notification)
        {
            if (!queue)
            {
                Notifications.Clear();
            }
            // With the queue enabled, this list grows without limit, while Windows keeps at most
            // five queued tile notifications.
            Notifications.Add(notification);
        }
    }

    public static class TileUpdateManager
    {
        private static readonly TileUpdater Updater = new TileUpdater();

        public static TileUpdater CreateTileUpdaterForApplication()
        {
            return Updater;
        }
    }
}
