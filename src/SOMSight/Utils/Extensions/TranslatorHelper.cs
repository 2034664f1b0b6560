using System.Configuration;
using System.Threading;
using System.Web;
using SOMSightModels.Utils;
using SOMSight.App_Start;
using Unity;

namespace SOMSight.Utils.Extensions
{
    /// <summary>
    /// Translates text identifiers into the language of the current request: the one set with
    /// SetCulture, else the session's "SELECTED_LANGUAGE_ID", else the "DefaultLanguage" setting.
    /// </summary>
    public static class TranslatorHelper
    {
        private static readonly AsyncLocal<string> culture = new AsyncLocal<string>();

        /// <summary>
        /// The text of an identifier in the current language
        /// </summary>
        public static string TranslateTextByIdentifier(string pTextIdentifier)
        {
            string _languageId = culture.Value ?? HttpContext.Current?.Session?["SELECTED_LANGUAGE_ID"]?.ToString() ?? ConfigurationManager.AppSettings["DefaultLanguage"];
            var _translator = UnityConfig.GetConfiguredContainer().Resolve<ITranslatorUtility>();

            return _translator.TranslateTextByIdentifier(pTextIdentifier, _languageId);
        }

        /// <summary>
        /// Sets the language used by TranslateTextByIdentifier for the rest of this flow (e-mails in the user's language)
        /// </summary>
        public static void SetCulture(string pLanguageId)
        {
            culture.Value = pLanguageId;
        }
    }
}
