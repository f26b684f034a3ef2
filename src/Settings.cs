/*
 * Holds the user's daily state and stores it as XML in the app's files directory. Current holds
 * the shared instance that receivers, views and timers read. Proteins is a fixed catalog, and its
 * order defines every protein index used elsewhere. Each meal array has three slots, one per meal.
 * ResetOnNewDay clears the daily values once the local date moves past Today.
 */
using System;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using System.IO;
using System.Collections.Generic;

namespace FenviVio.Daily.Droid
{
    public class Settings
    {
        public static Settings Current;
        /// <summary>
        /// XmlSerializer skips static fields, so this catalog is never written to settings.xml.
        /// </summary>
        public static List<Protein> Proteins;

        public int Weight { get; set; }
        public float LitersDrunkToday { get; set; }
        public int LastDrinkIndex { get; set; }
        /// <summary>
        /// -1 means no protein has been chosen for that meal. Other values index Proteins.
        /// </summary>
        public int[] MealProteinIndices = new int[3] { -1, -1, -1 };
        /// <summary>
        /// DateTime.MinValue, the default, marks a meal that has not started (or, for the end
        /// array, not ended).
        /// </summary>
        public DateTime[] MealStartDateTimes = new DateTime[3];
        public DateTime[] MealEndDateTimes = new DateTime[3];
        public Guid MealTimeOutNotification { get; set; }
        public DateTime Today { get; set; }
        public Guid AnalyticsId { get; set; }
        public bool AppIsInForeground { get; set; } 

        /// <summary>
        /// This runs on first use of the type and reads strings through Application.Context, so
        /// that context must exist by then.
        /// </summary>
        static Settings()
        {
            Proteins = new List<Protein>()
            {
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Trout),ImageResource=Resource.Drawable.Fish_Trout},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Char),ImageResource=Resource.Drawable.Fish_Char},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Salmon),ImageResource=Resource.Drawable.Fish_Salmon},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Tuna),ImageResource=Resource.Drawable.Fish_Tuna},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Herring),ImageResource=Resource.Drawable.Fish_Herring},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Sardine),ImageResource=Resource.Drawable.Fish_Sardine},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Cod),ImageResource=Resource.Drawable.Fish_Cod},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Sole),ImageResource=Resource.Drawable.Fish_Sole},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Perch),ImageResource=Resource.Drawable.Fish_Perch},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Seafood),ImageResource=Resource.Drawable.Fish_Seafood},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Eggs),ImageResource=Resource.Drawable.Mnf_Eggs},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Yogurt),ImageResource=Resource.Drawable.Mnf_Yogurt },
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Cheese),ImageResource=Resource.Drawable.Mnf_Cheese},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Cottage_Cheese),ImageResource=Resource.Drawable.Mnf_CottageCheese},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Chiken),ImageResource=Resource.Drawable.Poultry_Chicken},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Turkey),ImageResource=Resource.Drawable.Poultry_Turkey},
                new Protein(){Title=Application.Context.GetString(Resource.String.Protein_Duck),ImageResource=Resource.Drawable.Poultry_Duck}
            };
        }

        /// <summary>
        /// When settings.xml does not exist, this returns default(T), which is null for Settings. A
        /// malformed file makes Deserialize throw. Load and save always use the same file, whatever
        /// T is.
        /// </summary>
        public static T LoadFromXml<T>()
        {
            var file = new Java.IO.File(Application.Context.FilesDir, "settings.xml");

            if (file.Exists())
            {
                Console.WriteLine();
                var serializer = new XmlSerializer(typeof(T));

                using (var reader = new StreamReader(file.AbsolutePath))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            else return default(T);
        }

        public static void SaveToXml<T>(T data)
        {
            var file = new Java.IO.File(Application.Context.FilesDir, "settings.xml");
            var serializer = new XmlSerializer(typeof(T));

            // StreamWriter with a path replaces any existing file, so each save overwrites the
            // previous one.
            using (var writer = new StreamWriter(file.AbsolutePath))
            {
                serializer.Serialize(writer, data);
            }
        }

        /// <summary>
        /// Compares local calendar dates. A fresh object has Today equal to DateTime.MinValue, so
        /// the first call always resets. The meal times and Today are written through Current,
        /// while the liter count and the protein indices are written on this instance.
        /// </summary>
        public void ResetOnNewDay()
        {
            var d = DateTime.Now.Date;

            if (Today.Date != d)
            {
                LitersDrunkToday = 0;

                for (int i = 0; i < 3; i++)
                {
                    Current.MealStartDateTimes[i] = Current.MealEndDateTimes[i] = DateTime.MinValue;
                    MealProteinIndices[i] = -1;
                }

                Current.Today = d;
            }
        }
    }
}
