/*
 * Looks up a translation for a text key in the assembly's embedded string table and falls back to
 * the key itself.
 */
using System;
using System.Text;
using System.Reflection;
using System.Resources;

namespace iPodRip.controller.localization
{
    internal static class StringResource
    {
        private static ResourceManager resourceManager = null;

        /// <summary>
        /// Translates a given string to the current culture.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public static string Translate(string text)
        {
            // Built on the first call from the executing assembly's resources and reused on every
            // later call.
            if (resourceManager == null) resourceManager = new ResourceManager("iPodRip.localization.strings", System.Reflection.Assembly.GetExecutingAssembly());

            string resText = resourceManager.GetString(text);
            if (resText != null)
            {
                resText = resText.Trim();
            }
            else
            {
                // A missing resource returns the input unchanged, so an untranslated key such as
                // "Open" still shows as "Open".
                resText = text;
            }
            
            return resText;
        }
    }
}
