/*
 * Serializable settings type with no properties; the constructor does nothing.
 */
using System;

namespace wellaNex.Web.ViewModels.FrmwellaNex_tsbPayee
{
    [Serializable]
    public class ViewPageSettingViewModel
    {
        public ViewPageSettingViewModel()
        {
        }
    }
}
