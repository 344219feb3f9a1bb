// Stand-in for Mono.Android's Android.Text (+ .Style): spannable text and the text-change event arguments.
using System;
using System.Collections.Generic;

namespace Android.Text
{
    [Flags]
    public enum SpanTypes { InclusiveExclusive = 17, InclusiveInclusive = 18, ExclusiveExclusive = 33, ExclusiveInclusive = 34 }

    public class SpannableStringBuilder : Java.Lang.Object, Java.Lang.ICharSequence
    {
        private readonly string _text;
        public SpannableStringBuilder(string text) => _text = text ?? "";
        // Stand-in: the spans set, as (what, start, end).
        public List<(Java.Lang.Object What, int Start, int End)> Spans { get; } = new List<(Java.Lang.Object, int, int)>();
        /// <summary>
        /// The flags are dropped and start and end go unchecked, while Android's SetSpan throws for
        /// a range outside the text.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end));
        public int Length() => _text.Length;
        public char CharAt(int index) => _text[index];
        public override string ToString() => _text;
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text; Start = start; BeforeCount = before; AfterCount = after;
        }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(string editable) => Editable = editable;
        public string Editable { get; }
    }
}

namespace Android.Text.Style
{
    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(Android.Graphics.TypefaceStyle style) => Style = style;
        public Android.Graphics.TypefaceStyle Style { get; }
    }
}
