// Stand-in for the Android platform: members used by the eBinder, EvveDor Search and approval screens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.Content;

namespace Java.Lang
{
    public partial class Object
    {
        public static implicit operator Object(bool value) => new Boolean(value);
    }

    /// <summary>A boxed Java boolean (view tags); convertible like the Xamarin binding.</summary>
    public sealed partial class Boolean : Object, IConvertible
    {
        readonly bool value;

        public Boolean(bool value) { this.value = value; }

        public override string ToString() => value ? "true" : "false";
        public override bool Equals(object obj) => obj is Boolean other && other.value == value;
        public override int GetHashCode() => value.GetHashCode();

        TypeCode IConvertible.GetTypeCode() => TypeCode.Boolean;
        bool IConvertible.ToBoolean(IFormatProvider provider) => value;
        byte IConvertible.ToByte(IFormatProvider provider) => Convert.ToByte(value);
        char IConvertible.ToChar(IFormatProvider provider) => Convert.ToChar(value);
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => Convert.ToDateTime(value);
        decimal IConvertible.ToDecimal(IFormatProvider provider) => Convert.ToDecimal(value);
        double IConvertible.ToDouble(IFormatProvider provider) => Convert.ToDouble(value);
        short IConvertible.ToInt16(IFormatProvider provider) => Convert.ToInt16(value);
        int IConvertible.ToInt32(IFormatProvider provider) => Convert.ToInt32(value);
        long IConvertible.ToInt64(IFormatProvider provider) => Convert.ToInt64(value);
        sbyte IConvertible.ToSByte(IFormatProvider provider) => Convert.ToSByte(value);
        float IConvertible.ToSingle(IFormatProvider provider) => Convert.ToSingle(value);
        string IConvertible.ToString(IFormatProvider provider) => ToString();
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) => Convert.ChangeType(value, conversionType, provider);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => Convert.ToUInt16(value);
        uint IConvertible.ToUInt32(IFormatProvider provider) => Convert.ToUInt32(value);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => Convert.ToUInt64(value);
    }
}

namespace Android.Content
{
    public partial class Intent
    {
        public Intent PutStringArrayListExtra(string name, IList<string> value) { extras[name] = value; return this; }

        /// <summary>The data URI as text (a picked document, a viewed file).</summary>
        public string DataString => Data?.ToString();
    }

    public abstract partial class Context
    {
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
    }

    /// <summary>Content of URIs. The stand-in's documents are files: file:// URIs or plain paths.</summary>
    public partial class ContentResolver : Java.Lang.Object
    {
        internal static ContentResolver Instance { get; } = new ContentResolver();

        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(LocalPath(uri));

        /// <summary>The MIME type, from the file's extension.</summary>
        public string GetType(Android.Net.Uri uri)
        {
            var extension = Path.GetExtension(LocalPath(uri)).TrimStart('.');
            return Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension.ToLower(CultureInfo.InvariantCulture));
        }

        static string LocalPath(Android.Net.Uri uri) => uri.Scheme == null || uri.Scheme == "file" ? uri.Path : throw new FileNotFoundException(uri.ToString());
    }
}

namespace Android.App
{
    public sealed partial class PendingIntent
    {
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent);
    }

    /// <summary>A built notification: its texts and what a tap starts.</summary>
    public partial class Notification : Java.Lang.Object
    {
        internal Notification(string title, string text, PendingIntent contentIntent, bool autoCancel)
        {
            Title = title;
            Text = text;
            ContentIntent = contentIntent;
            AutoCancel = autoCancel;
        }

        internal string Title { get; }
        internal string Text { get; }
        internal PendingIntent ContentIntent { get; }
        internal bool AutoCancel { get; }
    }
}

namespace AndroidX.Core.App
{
    public partial class NotificationCompat : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            string title;
            string text;
            Android.App.PendingIntent contentIntent;
            bool autoCancel;

            public Builder(Context context) { }

            public Builder SetContentTitle(string title) { this.title = title; return this; }
            public Builder SetContentText(string text) { this.text = text; return this; }
            public Builder SetContentIntent(Android.App.PendingIntent intent) { contentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) { this.autoCancel = autoCancel; return this; }
            public Builder SetSmallIcon(int icon) => this;

            public Android.App.Notification Build() => new Android.App.Notification(title, text, contentIntent, autoCancel);
        }
    }

    /// <summary>Posts notifications; the stand-in keeps the ones shown, by id, for the host to print.</summary>
    public partial class NotificationManagerCompat : Java.Lang.Object
    {
        static readonly NotificationManagerCompat instance = new NotificationManagerCompat();
        readonly Dictionary<int, Android.App.Notification> posted = new Dictionary<int, Android.App.Notification>();

        public static NotificationManagerCompat From(Context context) => instance;

        internal IReadOnlyDictionary<int, Android.App.Notification> Posted => posted;

        public void Notify(int id, Android.App.Notification notification)
        {
            lock (posted) posted[id] = notification;
        }
    }
}
