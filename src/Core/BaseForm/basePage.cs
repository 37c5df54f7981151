/*
 * Base page for Web Forms pages. Before a page's PreInit handlers run, it fills the page's
 * dependency properties from the Unity container kept in Application. It also exposes the query
 * string and a form mode parsed from it. The container must already be stored under ContainerKey,
 * or OnPreInit fails.
 */
using System;
using System.Collections.Specialized;
using System.Web.UI;
using MyLibrary;
using Unity;

namespace Core.BaseForm
{
    public enum PageFormStatus { New, Edit, View }

    /// <summary>
    /// 頁面基底類別：於 Page_PreInit 之前，由應用程式的 Unity 容器注入頁面的 [Dependency] 屬性。
    /// </summary>
    public class basePage : Page
    {
        /// <summary>
        /// Application 中存放 Unity 容器的鍵。
        /// </summary>
        public const string ContainerKey = "UnityContainer";

        public NameValueCollection QueryString
        {
            get { return Request.QueryString; }
        }

        /// <summary>
        /// 取自 ?formStatus=，未指定或無法辨識時為 View。
        /// </summary>
        public PageFormStatus FormStatus
        {
            get
            {
                PageFormStatus vStatus;
                // Parsing ignores case and also accepts numbers, so "edit" and "1" both give Edit.
                // A missing or unrecognised value gives View.
                return Enum.TryParse(QueryString.GetValue("formStatus", true), true, out vStatus) ? vStatus : PageFormStatus.View;
            }
        }

        /// <summary>
        /// BuildUp runs before base.OnPreInit so that injected services are set before any PreInit
        /// handler uses them.
        /// </summary>
        protected override void OnPreInit(EventArgs e)
        {
            ((IUnityContainer)Application[ContainerKey]).BuildUp(GetType(), this);
            base.OnPreInit(e);
        }
    }
}
