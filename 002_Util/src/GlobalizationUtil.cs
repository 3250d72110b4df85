/*
 * Caches CultureInfo objects by culture code and exposes language codes, culture codes and
 * prebuilt cultures for German, English, Spanish and French.
 */
using System.Globalization;
using System.Collections.Generic;

namespace Util
{
    public class GlobalizationUtil
    {
        /// <summary>
        /// Must stay declared above the culture fields, because static initializers run in textual
        /// order and those fields call GetCultureInstance, which reads this dictionary.
        /// </summary>
        public static readonly Dictionary<string, CultureInfo> CULTURE_INFOS = new Dictionary<string, CultureInfo>();

        public static string GERMAN = "de";
        public static string ENGLISH = "en";
        public static string SPANISH = "es";
        public static string FRENCH = "fr";
        public static string GERMAN_CODE = "de-DE";
        public static string ENGLISH_CODE = "en-US";
        public static string SPANISH_CODE = "es-ES";
        public static string FRENCH_CODE = "fr-FR";

        public static CultureInfo GERMAN_CULTURE = GetCultureInstance(GERMAN_CODE);
        public static CultureInfo ENGLISH_CULTURE = GetCultureInstance(ENGLISH_CODE);
        public static CultureInfo SPANISH_CULTURE = GetCultureInstance(SPANISH_CODE);
        public static CultureInfo FRENCH_CULTURE = GetCultureInstance(FRENCH_CODE);

        public static CultureInfo GetCultureInstance(string cultureCode)
        {
            CultureInfo ci = null;
            try
            {
                // A missing key shows up as KeyNotFoundException; the culture is then created and
                // cached, so later calls with that code return the same instance. An unknown code
                // makes the constructor throw, and nothing is cached.
                ci = CULTURE_INFOS[cultureCode];
            }
            catch (KeyNotFoundException)
            {
                ci = new CultureInfo(cultureCode);
                CULTURE_INFOS[cultureCode] = ci;
            }
            return ci;
        }
        public static CultureInfo GetDefaultCulture()
        {
            return GetCultureInstance(ENGLISH_CODE);
        }

        /// <summary>
        /// These fields bypass the cache, so each is a separate instance from the matching cached
        /// culture.
        /// </summary>
        public static CultureInfo GERMAN_CULTURE_NEW = new CultureInfo(GERMAN_CODE);
        public static CultureInfo ENGLISH_CULTURE_NEW = new CultureInfo(ENGLISH_CODE);
        public static CultureInfo SPANISH_CULTURE_NEW = new CultureInfo(SPANISH_CODE);
        public static CultureInfo FRENCH_CULTURE_NEW = new CultureInfo(FRENCH_CODE);
    }
}
