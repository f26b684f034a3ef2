// Stand-in of Android.Graphics, its Drawables and Android.Animation (Mono.Android cannot be had
// here): colours, bitmaps sized from the PNG header, and a Canvas that records what it drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        readonly uint _argb;

        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        internal Color(int r, int g, int b, int a) { _argb = (uint)(a << 24 | r << 16 | g << 8 | b); }

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);
        public static Color Black => new Color(0, 0, 0);
        public static Color White => new Color(255, 255, 255);
        public static Color Transparent => new Color(0, 0, 0, 0);

        public override string ToString() => "#" + _argb.ToString("X8");
    }

    public class PorterDuff
    {
        public enum Mode { Multiply }
    }

    public enum TypefaceStyle { Normal, Bold }

    public class Typeface { }

    public class Bitmap
    {
        internal string Name;

        public int Width { get; internal set; }
        public int Height { get; internal set; }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap { Name = src.Name, Width = dstWidth, Height = dstHeight };
    }

    public static class BitmapFactory
    {
        /// <summary>Width and height come from the PNG's IHDR chunk.</summary>
        public static Bitmap DecodeResource(Resources res, int id)
        {
            // Only the header is read, so the size is the file's own with no density scaling;
            // Android's DecodeResource scales by density by default.
            var header = new byte[24];
            using (var file = File.OpenRead(Platform.ResourceFile(id, "Drawable")))
                file.ReadExactly(header);
            int Int(int at) => header[at] << 24 | header[at + 1] << 16 | header[at + 2] << 8 | header[at + 3];
            return new Bitmap { Name = Platform.NameOf(id), Width = Int(16), Height = Int(20) };
        }
    }

    public class PointF
    {
        public PointF(float x, float y) { X = x; Y = y; }
        public float X { get; }
        public float Y { get; }
    }

    public class Path
    {
        internal readonly List<string> Steps = new List<string>();

        public void MoveTo(float x, float y) => Steps.Add("M" + Canvas.Point(x, y));
        public void LineTo(float x, float y) => Steps.Add("L" + Canvas.Point(x, y));
    }

    public class Paint
    {
        internal Style PaintStyle = Style.Fill;

        public Color Color { get; set; } = Color.Black;
        public float StrokeWidth { get; set; }

        public void SetStyle(Style style) => PaintStyle = style;

        public enum Style { Fill, Stroke }

        public override string ToString() => PaintStyle.ToString().ToLowerInvariant() + " " + Color + " width " + StrokeWidth.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Records each drawing call as a line of text.</summary>
    public class Canvas
    {
        internal readonly List<string> Drawn = new List<string>();

        public void DrawPath(Path path, Paint paint) => Drawn.Add("path " + string.Join(" ", path.Steps) + " (" + paint + ")");
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) =>
            Drawn.Add("line " + Point(startX, startY) + " " + Point(stopX, stopY) + " (" + paint + ")");

        internal static string Point(float x, float y) => x.ToString("0.#", CultureInfo.InvariantCulture) + "," + y.ToString("0.#", CultureInfo.InvariantCulture);
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        internal string Name;
        internal int Width, Height;
        internal Color? Tint;

        /// <summary>
        /// Only the colour is kept, and the mode is ignored.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => Tint = color;
        public Drawable Mutate() => this;
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Name = bitmap.Name;
            Width = bitmap.Width;
            Height = bitmap.Height;
        }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    /// <summary>The namespace is imported by the app and nothing of it is called.</summary>
    internal class Shape { }
}

namespace Android.Animation
{
    /// <summary>Sets the named property of its target to the last value when started.</summary>
    public class ObjectAnimator
    {
        readonly object _target;
        readonly string _property;
        readonly int _value;

        ObjectAnimator(object target, string property, int value)
        {
            _target = target;
            _property = property;
            _value = value;
        }

        public static ObjectAnimator OfInt(object target, string propertyName, params int[] values) => new ObjectAnimator(target, propertyName, values.Last());

        /// <summary>
        /// The duration is ignored, and Start jumps straight to the last value; Android animates
        /// through the values over that time.
        /// </summary>
        public ObjectAnimator SetDuration(long duration) => this;

        public void Start() => _target.GetType().GetProperty(_property).SetValue(_target, _value);
    }
}
