/*
 * Settings for the payee list page; PageSize starts at 10 rows per page.
 */
using System;

namespace wellaNex.Web.ViewModels.FrmwellaNex_tsbPayee
{
    [Serializable]
    public class DefaultPageSettingViewModel
    {
        public DefaultPageSettingViewModel()
        {
            this.PageSize = 10;
        }

        /// <summary>
        /// 暫存指定頁數顯示的資料筆數。
        /// </summary>
        public int PageSize { get; set; }
    }
}
