/*
 * Small shared helpers: lenient integer conversion, page settings overridable from appSettings,
 * JSON deserialisation through Json.NET, and alerts registered as startup scripts on the page
 * handling the current request.
 */
using System.Configuration;
using System.Reflection;
using System.Web;
using System.Web.UI;
using Newtonsoft.Json;

namespace MyLibrary
{
    public static class DBConver
    {
        /// <summary>
        /// 轉為整數，null 或無法轉換時為 0。
        /// </summary>
        public static int ToInt(object pValue)
        {
            int vValue;
            // Example: 12 and "12" give 12, while "1.5", "" and null give 0.
            return pValue != null && int.TryParse(pValue.ToString(), out vValue) ? vValue : 0;
        }

        /// <summary>
        /// 錯誤訊息去除前後空白後供提示使用。
        /// </summary>
        public static string ToErrorMsg(string pMessage)
        {
            return (pMessage ?? "").Trim();
        }
    }

    public static class WebPage
    {
        /// <summary>
        /// 頁面設定：預設值由 T 給定，Web.config appSettings 的「頁面名稱.屬性名稱」可覆寫。
        /// </summary>
        public static T GetPageSettingsByModel<T>(string pPageName) where T : new()
        {
            T vSetting = new T();
            foreach (PropertyInfo vProperty in typeof(T).GetProperties())
            {
                // Example: page name "Modify" and property PageSize read the key
                // "Modify.PageSize". An absent key keeps the default set by T's constructor.
                string vValue = ConfigurationManager.AppSettings[pPageName + "." + vProperty.Name];
                if (vValue != null)
                    vProperty.SetValue(vSetting, System.Convert.ChangeType(vValue, vProperty.PropertyType), null);
            }
            return vSetting;
        }
    }

    public static class JsonConvertExt
    {
        public static T GetDeserializeData<T>(string pJson)
        {
            return JsonConvert.DeserializeObject<T>(pJson);
        }
    }

    public static class JavaScriptExt
    {
        /// <summary>
        /// 於目前頁面載入後顯示提示訊息。
        /// </summary>
        public static void Alert(string pMessage)
        {
            // The message is encoded as a quoted JavaScript string literal. Every alert uses the
            // key "alert", and ClientScriptManager keeps only the first script registered per type
            // and key, so a second alert in the same request is not shown.
            RegisterStartupJS("alert", "alert(" + HttpUtility.JavaScriptStringEncode(pMessage, true) + ");");
        }

        /// <summary>
        /// 於目前頁面註冊載入後執行的 JavaScript。
        /// </summary>
        public static void RegisterStartupJS(string pKey, string pScript)
        {
            // This works only while a Page handles the current request; that page's own type
            // becomes the script key's type.
            Page vPage = (Page)HttpContext.Current.Handler;
            vPage.ClientScript.RegisterStartupScript(vPage.GetType(), pKey, pScript, true);
        }
    }

    public static class EnumExt
    {
        /// <summary>
        /// 設定下拉式清單時，以值或以顯示文字選取項目。
        /// </summary>
        public enum ControlValueType { value, text }
    }
}
