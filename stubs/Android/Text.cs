// Stand-in for the Android platform: Android.Text, Android.Text.Method and Android.Text.Style.
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;

namespace Android.Text
{
    public partial interface IEditable : Java.Lang.ICharSequence
    {
    }

    public partial interface ITextWatcher : Android.Runtime.IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Java.Lang.ICharSequence text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        internal Java.Lang.ICharSequence Text { get; }
        internal int Start { get; }
        internal int BeforeCount { get; }
        internal int AfterCount { get; }
    }

    public partial class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }

        internal IEditable Editable { get; }
    }

    /// <summary>Text with spans (marked ranges).</summary>
    public partial class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly string text;
        readonly List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public SpannableString(string source) { text = source ?? ""; }

        internal IReadOnlyList<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> Spans => spans;

        /// <summary>
        /// Spans are only recorded, and their ranges are not checked. Android's SetSpan throws for
        /// a start or end outside the text.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => spans.Add((what, start, end, flags));

        public override string ToString() => text;
    }

    /// <summary>Editable text, as text watchers receive it.</summary>
    public partial class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        /// <summary>
        /// The text is fixed here. Android's builder is editable and changes as the text is edited.
        /// </summary>
        readonly string text;

        public SpannableStringBuilder(string text) { this.text = text ?? ""; }

        public override string ToString() => text;
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
    }

    public partial interface IInputFilter : Android.Runtime.IJavaObject
    {
    }

    /// <summary>Limits text to Max characters.</summary>
    public partial class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// Max is only stored; nothing here cuts text to that length, as Android's length filter
        /// does.
        /// </summary>
        public InputFilterLengthFilter(int max) { Max = max; }

        internal int Max { get; }
    }

    public partial class TextPaint : Paint
    {
    }
}

namespace Android.Text.Method
{
    public partial interface IMovementMethod : Android.Runtime.IJavaObject
    {
    }

    /// <summary>Makes the links (clickable spans) of a text view react to taps.</summary>
    public partial class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Text.Style
{
    public partial class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color; }

        internal Color ForegroundColor { get; }
    }

    /// <summary>A span that reacts to a tap on its text.</summary>
    public abstract partial class ClickableSpan : Java.Lang.Object
    {
        public abstract void OnClick(View widget);
    }
}
