// Stand-in for NotificationsExtensions.TileContent: the two tile templates TileUtil fills.
using static System.Security.SecurityElement;
using System.Xml;
using Windows.UI.Notifications;

namespace NotificationsExtensions.TileContent
{
    public class NotificationContentImage
    {
        public string Src { get; set; }
        public string Alt { get; set; }
    }

    public class NotificationContentText
    {
        public string Text { get; set; }
    }

    public interface IWide310x150TileNotificationContent
    {
        bool RequireSquare150x150Content { get; set; }
        TileNotification CreateNotification();
    }

    public interface ISquare310x310TileNotificationContent
    {
        IWide310x150TileNotificationContent Wide310x150Content { get; set; }
        bool RequireWide310x150Content { get; set; }
        TileNotification CreateNotification();
    }

    public interface ITileSquare310x310SmallImagesAndTextList03 : ISquare310x310TileNotificationContent
    {
        NotificationContentImage Image1 { get; }
        NotificationContentImage Image2 { get; }
        NotificationContentImage Image3 { get; }
        NotificationContentText TextHeading1 { get; }
        NotificationContentText TextWrap1 { get; }
        NotificationContentText TextHeading2 { get; }
        NotificationContentText TextWrap2 { get; }
        NotificationContentText TextHeading3 { get; }
        NotificationContentText TextWrap3 { get; }
    }

    public abstract class TileTemplate
    {
        public TileNotification CreateNotification()
        {
            var xml = new XmlDocument();
            xml.LoadXml("<tile><visual version='2'>" + Binding() + "</visual></tile>");
            return new TileNotification(xml);
        }

        internal abstract string Binding();

        internal static string Write(string template, NotificationContentImage[] images, params NotificationContentText[] texts)
        {
            var xml = string.Format("<binding template='{0}'>", template);
            for (var i = 0; i < images.Length; i++)
            {
                xml += string.Format("<image id='{0}' src='{1}' alt='{2}'/>", i + 1, Escape(images[i].Src), Escape(images[i].Alt));
            }
            for (var i = 0; i < texts.Length; i++)
            {
                xml += string.Format("<text id='{0}'>{1}</text>", i + 1, Escape(texts[i].Text));
            }
            return xml + "</binding>";
        }
    }

    public class TileWide310x150SmallImageAndText02 : TileTemplate, IWide310x150TileNotificationContent
    {
        public NotificationContentImage Image { get; } = new();
        public NotificationContentText TextHeading { get; } = new();
        public NotificationContentText TextBody1 { get; } = new();
        public NotificationContentText TextBody2 { get; } = new();
        public NotificationContentText TextBody3 { get; } = new();
        /// <summary>
        /// This stub ignores the flag; NotificationsExtensions throws when it is true and no square
        /// 150x150 content has been set.
        /// </summary>
        public bool RequireSquare150x150Content { get; set; }

        internal override string Binding()
        {
            return Write("TileWide310x150SmallImageAndText02", new[] { Image }, TextHeading, TextBody1, TextBody2, TextBody3);
        }
    }

    public class TileSquare310x310SmallImagesAndTextList03 : TileTemplate, ITileSquare310x310SmallImagesAndTextList03
    {
        public NotificationContentImage Image1 { get; } = new();
        public NotificationContentImage Image2 { get; } = new();
        public NotificationContentImage Image3 { get; } = new();
        public NotificationContentText TextHeading1 { get; } = new();
        public NotificationContentText TextWrap1 { get; } = new();
        public NotificationContentText TextHeading2 { get; } = new();
        public NotificationContentText TextWrap2 { get; } = new();
        public NotificationContentText TextHeading3 { get; } = new();
        public NotificationContentText TextWrap3 { get; } = new();
        public IWide310x150TileNotificationContent Wide310x150Content { get; set; }
        /// <summary>
        /// This stub ignores the flag and leaves out a missing wide binding;
        /// NotificationsExtensions throws when it is true and Wide310x150Content is not set.
        /// </summary>
        public bool RequireWide310x150Content { get; set; }

        internal override string Binding()
        {
            return (Wide310x150Content as TileTemplate)?.Binding() + Write("TileSquare310x310SmallImagesAndTextList03", new[] { Image1, Image2, Image3 }, TextHeading1, TextWrap1, TextHeading2, TextWrap2, TextHeading3, TextWrap3);
        }
    }

    public static class TileContentFactory
    {
        public static TileWide310x150SmallImageAndText02 CreateTileWide310x150SmallImageAndText02()
        {
            return new TileWide310x150SmallImageAndText02();
        }

        public static ITileSquare310x310SmallImagesAndTextList03 CreateTileSquare310x310SmallImagesAndTextList03()
        {
            return new TileSquare310x310SmallImagesAndTextList03();
        }
    }
}
