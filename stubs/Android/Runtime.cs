// Stand-in for the Android platform: Android.Runtime, Android.Util and the Android namespace's Manifest and Resource.
using System;

namespace Android.Runtime
{
    /// <summary>What every Android interface extends; Java.Lang.Object implements it.</summary>
    public partial interface IJavaObject : IDisposable
    {
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed partial class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>Boxes .NET values into Java objects, as the binding does.</summary>
    internal static class JavaConvert
    {
        public static Java.Lang.Object ToJavaObject(object value)
        {
            switch (value)
            {
                case null: return null;
                case Java.Lang.Object o: return o;
                case string s: return new Java.Lang.String(s);
                case int i: return new Java.Lang.Integer(i);
                default: return new Java.Lang.String(value.ToString());
            }
        }
    }

    public static partial class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android
{
    public static partial class Manifest
    {
        public static partial class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The platform's own resources (android.R), with aapt's values.</summary>
    public static partial class Resource
    {
        public static partial class Id
        {
            public const int Home = 16908332;
            public const int Text1 = 16908308;
        }

        public static partial class Layout
        {
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleSpinnerItem = 17367048;
        }
    }
}
