// Stand-in for Mono.Android's Android.Text (TextPaint, Layout, StaticLayout): StaticLayout wraps the text at word
// boundaries to the width with SkiaSharp's measurement of the default font and reports the resulting height.
using System.Collections.Generic;
using Android.Graphics;
using SkiaSharp;

namespace Android.Text
{
    /// <summary>
    /// Imitates Android's TextPaint and StaticLayout; StaticLayout computes only a height, from its
    /// word-wrapped line count and SkiaSharp font metrics.
    /// </summary>
    public class TextPaint : Paint
    {
        public TextPaint()
        {
        }

        public TextPaint(Paint p) : base(p)
        {
        }
    }

    public abstract class Layout : Java.Lang.Object
    {
        public abstract int Height { get; }

        public enum Alignment
        {
            AlignNormal
        }
    }

    public class StaticLayout : Layout
    {
        readonly int _height;

        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        {
            using (var skPaint = new SKPaint { TextSize = paint.TextSize })
            {
                int lines = CountLines(source, skPaint, width);
                SKFontMetrics fm = skPaint.FontMetrics;
                // Spacing is applied to every line including the last, whereas Android's
                // StaticLayout adds no extra spacing below the last line.
                float lineHeight = (fm.Descent - fm.Ascent) * spacingmult + spacingadd;
                float height = lines * lineHeight;
                if (includepad)
                {
                    height += (fm.Ascent - fm.Top) + (fm.Bottom - fm.Descent);
                }
                _height = (int)System.Math.Ceiling(height);
            }
        }

        public override int Height => _height;

        static int CountLines(string text, SKPaint paint, int width)
        {
            int lines = 0;
            foreach (string paragraph in text.Split('\n'))
            {
                lines += WrapParagraph(paragraph, paint, width).Count;
            }
            return lines;
        }

        static List<string> WrapParagraph(string paragraph, SKPaint paint, int width)
        {
            var lines = new List<string>();
            string line = string.Empty;
            foreach (string word in paragraph.Split(' '))
            {
                string candidate = line.Length == 0 ? word : line + " " + word;
                if (paint.MeasureText(candidate) <= width)
                {
                    line = candidate;
                    continue;
                }
                if (line.Length > 0)
                {
                    lines.Add(line);
                }
                line = word;
                // a word wider than the line is broken between characters
                while (line.Length > 1 && paint.MeasureText(line) > width)
                {
                    int fit = 1;
                    while (fit < line.Length && paint.MeasureText(line.Substring(0, fit + 1)) <= width)
                    {
                        fit++;
                    }
                    lines.Add(line.Substring(0, fit));
                    line = line.Substring(fit);
                }
            }
            lines.Add(line);
            return lines;
        }
    }
}
