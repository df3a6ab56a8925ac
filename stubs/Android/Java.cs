// Stand-in for the Android platform: Java.Lang, Java.Util and Java.IO as bound by Xamarin.Android.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Java.Lang
{
    /// <summary>Root of every Android object: a plain .NET object that can be disposed.</summary>
    public partial class Object : Android.Runtime.IJavaObject
    {
        public Object() { }

        /// <summary>
        /// The handle and ownership are ignored here, while in Xamarin.Android this constructor
        /// wraps an existing Java object.
        /// </summary>
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }

        bool isDisposed;

        public void Dispose()
        {
            if (isDisposed) return;
            isDisposed = true;
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }

        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(bool value) => new Boolean(value);

        public static explicit operator int(Object value) => Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }

    public partial interface ICharSequence : Android.Runtime.IJavaObject
    {
    }

    /// <summary>A Java string: the text of a view, or a value boxed into a Java.Lang.Object.</summary>
    public sealed partial class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value) { this.value = value ?? ""; }

        public override string ToString() => value;
        public override bool Equals(object obj) => obj is String other && other.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    /// <summary>A boxed Java int; convertible like the Xamarin binding.</summary>
    public sealed partial class Integer : Object, IConvertible
    {
        readonly int value;

        public Integer(int value) { this.value = value; }

        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Integer other && other.value == value;
        public override int GetHashCode() => value;

        TypeCode IConvertible.GetTypeCode() => TypeCode.Int32;
        bool IConvertible.ToBoolean(IFormatProvider provider) => value != 0;
        byte IConvertible.ToByte(IFormatProvider provider) => Convert.ToByte(value);
        char IConvertible.ToChar(IFormatProvider provider) => Convert.ToChar(value);
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => Convert.ToDateTime(value);
        decimal IConvertible.ToDecimal(IFormatProvider provider) => value;
        double IConvertible.ToDouble(IFormatProvider provider) => value;
        short IConvertible.ToInt16(IFormatProvider provider) => Convert.ToInt16(value);
        int IConvertible.ToInt32(IFormatProvider provider) => value;
        long IConvertible.ToInt64(IFormatProvider provider) => value;
        sbyte IConvertible.ToSByte(IFormatProvider provider) => Convert.ToSByte(value);
        float IConvertible.ToSingle(IFormatProvider provider) => value;
        string IConvertible.ToString(IFormatProvider provider) => value.ToString(provider);
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) => Convert.ChangeType(value, conversionType, provider);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => Convert.ToUInt16(value);
        uint IConvertible.ToUInt32(IFormatProvider provider) => Convert.ToUInt32(value);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => Convert.ToUInt64(value);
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

namespace Java.Util
{
    public enum CalendarField
    {
        HourOfDay = 11,
    }

    public partial class TimeZone : Java.Lang.Object
    {
        public static TimeZone Default { get; } = new TimeZone();
    }

    /// <summary>A calendar over a .NET DateTime (local time).</summary>
    public partial class Calendar : Java.Lang.Object
    {
        protected DateTime Time { get; set; } = DateTime.Now;

        /// <summary>
        /// The zone is ignored in this stub and the result always holds local time, whereas Android
        /// builds the calendar in the given zone.
        /// </summary>
        public static Calendar GetInstance(TimeZone zone) => new GregorianCalendar();

        public long TimeInMillis => new DateTimeOffset(Time).ToUnixTimeMilliseconds();

        public void Add(CalendarField field, int amount)
        {
            // Only HourOfDay moves the time and any other field is ignored here, while Java's
            // Calendar.add handles the other calendar fields too.
            if (field == CalendarField.HourOfDay) Time = Time.AddHours(amount);
        }
    }

    public partial class GregorianCalendar : Calendar
    {
        public GregorianCalendar() { }

        /// <summary>month is 0-based, as in Java.</summary>
        public GregorianCalendar(int year, int month, int dayOfMonth)
        {
            // Java's calendar is lenient by default and rolls an out-of-range month or day over,
            // so month 12 gives January of the next year. Here DateTime throws instead.
            Time = new DateTime(year, month + 1, dayOfMonth);
        }
    }
}

namespace Java.IO
{
    /// <summary>A path on the host's file system.</summary>
    public partial class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        internal string Name => System.IO.Path.GetFileName(Path);

        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        public bool IsDirectory => System.IO.Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);
        public long Length() => System.IO.File.Exists(Path) ? new System.IO.FileInfo(Path).Length : 0;

        public bool Mkdir()
        {
            if (Exists()) return false;
            // CreateDirectory also makes missing parent folders, which Java's mkdir does not do:
            // it returns false when the parent is absent.
            System.IO.Directory.CreateDirectory(Path);
            return true;
        }

        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            // The non-recursive Directory.Delete throws on a folder that is not empty, where
            // Java's delete returns false.
            if (System.IO.Directory.Exists(Path)) { System.IO.Directory.Delete(Path, false); return true; }
            return false;
        }

        public File[] ListFiles()
        {
            if (!IsDirectory) return null;
            var list = new List<File>();
            foreach (var entry in System.IO.Directory.GetFileSystemEntries(Path)) list.Add(new File(entry));
            return list.ToArray();
        }

        public override string ToString() => Path;
    }
}
