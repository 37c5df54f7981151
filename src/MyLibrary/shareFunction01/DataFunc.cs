/*
 * Moves search values between a panel's prefixed input fields and a dictionary, and clears input
 * fields, using the control-tree walk from ControlExt.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using MyLibrary.Plugin;

namespace shareFunction01
{
    public static class DataFunc
    {
        /// <summary>
        /// 查詢欄位的值；鍵為 pKeyPrefix 加上去掉 3 碼前置字的欄位名稱（即資料欄位名稱）。
        /// </summary>
        public static Dictionary<string, string> GetSearchData(Control pPanel, string pKeyPrefix)
        {
            // Example: txttsbPayeeName with pKeyPrefix "" gives the key tsbPayeeName. Two fields
            // that differ only in prefix give the same key, and ToDictionary throws.
            return pPanel.Controls.GetInputControls(3)
                .ToDictionary(c => pKeyPrefix + c.ID.Substring(3), c => ((ITextControl)c).Text);
        }

        /// <summary>
        /// 將查詢值填回欄位；欄位名稱去掉 pPrefixLength 碼前置字後對應查詢值的鍵。
        /// </summary>
        public static void SetSearchValue(Dictionary<string, string> pValues, ControlCollection pControls, int pPrefixLength)
        {
            if (pValues == null)
                return;
            string vValue;
            foreach (Control vControl in pControls.GetInputControls(pPrefixLength))
            {
                // A field without a matching key keeps its text. Setting Text on a list control
                // selects the item by value.
                if (pValues.TryGetValue(vControl.ID.Substring(pPrefixLength), out vValue))
                    ((ITextControl)vControl).Text = vValue;
            }
        }

        /// <summary>
        /// 清空所有輸入欄位，pSkipIDs 所列欄位除外。
        /// </summary>
        public static void ClearCtrlsData(ControlCollection pControls, params string[] pSkipIDs)
        {
            // Unlike the other helpers, this visits every control whatever its ID. List controls
            // are tested before text boxes, and all other controls are left as they are.
            foreach (Control vControl in pControls.GetAllControls().Where(c => !pSkipIDs.Contains(c.ID)))
            {
                if (vControl is ListControl)
                    ((ListControl)vControl).ClearSelection();
                else if (vControl is TextBox)
                    ((TextBox)vControl).Text = "";
            }
        }
    }
}
