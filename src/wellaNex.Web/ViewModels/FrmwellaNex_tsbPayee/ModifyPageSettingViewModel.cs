/*
 * Serializable, so Modify can keep it in view state; it holds no values.
 */
using System;

namespace wellaNex.Web.ViewModels.FrmwellaNex_tsbPayee
{
    [Serializable]
    public class ModifyPageSettingViewModel
    {
        public ModifyPageSettingViewModel()
        {
        }
    }
}
