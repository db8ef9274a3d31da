/*
 * Holds the JavaScript function paths as string constants, such as blazorExtensions.setCookie, so
 * each path is written once and referred to by name.
 */
namespace BaseRazorClassLibrary.Enums
{
    public class JSFunctions
    {
        public const string SetCookieFunction = "blazorExtensions.setCookie";
        public const string GetCookieFunction = "blazorExtensions.getCookie";
        public const string DeleteCookieFunction = "blazorExtensions.deleteCookie";
        public const string SetTitleFunction = "blazorExtensions.setTitle";
        public const string SetFaviconFunction = "blazorExtensions.setFavicon";
        public const string GetLocalStorageKeys = "blazorExtensions.getLocalStorageKeys";
        /// <summary>
        /// These two entries name the browser's built-in Web Storage methods rather than members of
        /// the blazorExtensions object.
        /// </summary>
        public const string GetLocalStorageItem = "localStorage.getItem";
        public const string RemoveLocalStorageItem = "localStorage.removeItem";
        public const string InjectScripts = "blazorExtensions.injectScript";
        /// <summary>
        /// Unlike the other entries, this path has no object prefix.
        /// </summary>
        public const string TriggerFileDownloadWithRename = "triggerFileDownloadWithRename";
    }
}
