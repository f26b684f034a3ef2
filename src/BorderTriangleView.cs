/*
 * Draws a horizontal line with a V-shaped notch hanging below it, centred at the x position given
 * in pixels. The triangle inside the notch is filled white and its outline is stroked in the
 * supplied colour. Stroke is 3dp and One is 1dp, both converted to pixels once in the constructor.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Animation;

namespace FenviVio.Daily.Droid
{
    public class BorderTriangleView : View
    {
        private readonly float Stroke;
        private readonly float One;

        public BorderTriangleView(Context context, Color color, float center)
            : base(context)
        {
            this._color = color;
            this._center = center;
            Stroke = 3f.ConvertDpToPixels(context);
            One = 1f.ConvertDpToPixels(context);
        }

        private Color _color;
        private float _center;
        

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // The legs drop r and spread r each way, so the apex is a right angle. For Height 30px
            // and Stroke 3px, r is 27, the apex sits at y=28 and the notch spans _center±27.
            var r = Height - Stroke;

            var points = new PointF[5]{
                new PointF(0, One),
                new PointF(_center - r, One),
                new PointF(_center, r + One),
                new PointF(_center + r, One),
                new PointF(Width, One)
            };

            var p = new Path();
            p.MoveTo(points[0].X, points[0].Y);

            for (int i = 1; i < points.Length; i++)
                p.LineTo(points[i].X, points[i].Y);

            var pnt = new Paint();

            pnt.Color = Color.White;
            pnt.SetStyle(Paint.Style.Fill);
            canvas.DrawPath(p, pnt);

            // This white line covers the notch opening before the coloured stroke is drawn. The
            // path itself never runs along that base, so the opening stays white.
            pnt.StrokeWidth = Stroke;
            canvas.DrawLine(points[1].X, points[1].Y, points[3].X, points[3].Y, pnt);

            pnt.Color = _color;
            pnt.SetStyle(Paint.Style.Stroke);
            canvas.DrawPath(p, pnt); 
        }
    }
}
