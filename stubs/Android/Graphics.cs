// Stand-in for the Android platform: Android.Graphics and Android.Graphics.Drawables.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Android.Graphics
{
    /// <summary>An ARGB colour.</summary>
    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }


        public static Color LightGray => new Color(unchecked((int)0xFFD3D3D3));
        public static Color Transparent => new Color(0);
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public override string ToString() => $"#{(uint)argb:X8}";
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
    }

    public partial class Typeface : Java.Lang.Object
    {
    }

    /// <summary>A rectangle of ints: left, top, right, bottom.</summary>
    public sealed partial class Rect : Java.Lang.Object
    {
        public Rect() { }

        public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Height() => Bottom - Top;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public bool Contains(int x, int y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
    }

    public partial class Paint : Java.Lang.Object
    {
        public Paint() { }

        public Paint(PaintFlags flags) { AntiAlias = flags.HasFlag(PaintFlags.AntiAlias); }

        public Color Color { get; set; }
        public bool AntiAlias { get; set; }
        public float TextSize { get; set; } = 12f;

        /// <summary>Text width at about half an em per character: there is no font here.</summary>
        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.5f;

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Set(0, -(int)Math.Ceiling(TextSize), (int)Math.Ceiling(MeasureText(text.Substring(start, end - start))), 0);
        }
    }

    /// <summary>A canvas that records what is drawn on it.</summary>
    public partial class Canvas : Java.Lang.Object
    {
        readonly List<string> operations = new List<string>();

        internal IReadOnlyList<string> Operations => operations;

        /// <summary>The last rectangle drawn (a swiped row's band).</summary>
        internal Rect LastRect { get; private set; }

        public void DrawRect(Rect r, Paint paint)
        {
            LastRect = r;
            operations.Add($"rect {r.Left},{r.Top},{r.Right},{r.Bottom} {paint.Color}");
        }

        public void DrawText(string text, float x, float y, Paint paint) => operations.Add($"text \"{text}\" {x},{y} {paint.Color}");
    }

    /// <summary>A bitmap: its encoded bytes as given.</summary>
    public sealed partial class Bitmap : Java.Lang.Object
    {
        internal Bitmap(byte[] data) { Data = data; }

        internal byte[] Data { get; }
    }

    public static partial class BitmapFactory
    {
        public static Task<Bitmap> DecodeByteArrayAsync(byte[] data, int offset, int length)
        {
            // Any non-empty byte range gives a Bitmap that holds a copy of those bytes, undecoded,
            // whereas BitmapFactory on Android returns null for data it cannot decode.
            if (data == null || length <= 0) return Task.FromResult<Bitmap>(null);
            var copy = new byte[length];
            Array.Copy(data, offset, copy, 0, length);
            return Task.FromResult(new Bitmap(copy));
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable : Java.Lang.Object
    {
    }

    public partial class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }

        internal Bitmap Bitmap { get; }
    }

    /// <summary>A drawable made from a resource id (the platform's own class is not public).</summary>
    internal sealed class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int resId) { ResId = resId; }

        public int ResId { get; }
    }
}
