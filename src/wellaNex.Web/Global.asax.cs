/*
 * Starts the web application. It registers each service interface with its implementation in a
 * Unity container and stores the container where basePage looks it up. It then initialises
 * AutoMapper with the payee profile.
 */
using System;
using System.Web;
using AutoMapper;
using Unity;

using Core.BaseForm;

using wellaNex.Interface.AutoMapperProfile;
using wellaNex.Interface.Service;
using wellaNex.Repository;

namespace wellaNex.Web
{
    public class Global : HttpApplication
    {
        /// <summary>
        /// 建立 Unity 容器（各頁面的 Service 由此注入）並初始化 AutoMapper。
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            IUnityContainer vContainer = new UnityContainer();
            // RegisterType without a lifetime manager makes Unity build a new service instance
            // each time a page is built up.
            vContainer.RegisterType<ItsbPayeeService, tsbPayeeService>();
            vContainer.RegisterType<tsbCityT.Interface.Service.ItsbCityService, tsbCityT.Service.tsbCityService>();
            vContainer.RegisterType<tsbCityAreaT.Interface.Service.ItsbCityAreaService, tsbCityAreaT.Service.tsbCityAreaService>();
            vContainer.RegisterType<tsbPayeeRoleT.Interface.Service.ItsbPayeeRoleService, tsbPayeeRoleT.Service.tsbPayeeRoleService>();
            vContainer.RegisterType<tsbPayeePropertyT.Interface.Service.ItsbPayeePropertyService, tsbPayeePropertyT.Service.tsbPayeePropertyService>();
            // This must be stored before any page request, since basePage.OnPreInit casts this
            // entry and calls BuildUp on it.
            Application[basePage.ContainerKey] = vContainer;

            Mapper.Initialize(cfg => cfg.AddProfile<tsbPayeeProfile>());
        }
    }
}
