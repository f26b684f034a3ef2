using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Graphics.Drawables.Shapes;

namespace FenviVio.Daily.Droid
{
	class ImageCache
	{
		private static Dictionary<string, Drawable> _cache = new Dictionary<string, Drawable>();

		public static Drawable GetColouredImage(int imageId, Color color, Context context)
		{
			// Key combines resource id and colour, so each tint of an image is cached separately.
			var cacheKey = imageId.ToString() + color.ToString();

			Drawable theOne;
			if (!_cache.TryGetValue(cacheKey, out theOne))
			{
				theOne = context.Resources.GetDrawable(imageId);
				// Mutate gives this drawable its own state before the filter is set, so the filter
				// does not spread to other users of the same resource.
				theOne.Mutate();
				theOne.SetColorFilter(color, PorterDuff.Mode.Multiply);

				_cache.Add(cacheKey, theOne);

			}
			return theOne;
		}
	}
}
