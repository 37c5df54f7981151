/*
 * Extension helpers for Web Forms control trees: a recursive walk over every control, a filter for
 * input fields whose IDs carry a prefix, and setters for value, enabled state and visibility.
 * GetControlsValue copies input fields into a model by stripping a three-character ID prefix and
 * converting the text to each property's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MyLibrary.Plugin
{
    public static class ControlExt
    {
        /// <summary>
        /// 所有控制項及其下各層子控制項。
        /// </summary>
        public static IEnumerable<Control> GetAllControls(this ControlCollection pControls)
        {
            // The walk is depth-first: each control is yielded before its own descendants, at
            // every level.
            return pControls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.GetAllControls()));
        }

        /// <summary>
        /// 名稱長於 pPrefixLength 碼的輸入欄位（文字方塊、下拉式清單），含各層子控制項。
        /// </summary>
        public static IEnumerable<Control> GetInputControls(this ControlCollection pControls, int pPrefixLength)
        {
            // IEditableTextControl covers text boxes and list controls. Requiring an ID longer
            // than the prefix keeps the stripped name non-empty.
            return pControls.GetAllControls().Where(c => c is IEditableTextControl && c.ID != null && c.ID.Length > pPrefixLength);
        }

        /// <summary>
        /// 設定 pID 控制項的值；下拉式清單依 pType 以值或顯示文字選取，查無項目時不變。
        /// </summary>
        public static void SetControlValue(this Control pParent, string pID, string pValue, EnumExt.ControlValueType pType = EnumExt.ControlValueType.value)
        {
            Control vControl = pParent.FindControl(pID);
            // List controls also expose Text, so they are tested first. An ID that isn't found, or
            // a control of another kind, leaves the page unchanged.
            if (vControl is ListControl)
            {
                ListControl vList = (ListControl)vControl;
                ListItem vItem = pType == EnumExt.ControlValueType.text ? vList.Items.FindByText(pValue) : vList.Items.FindByValue(pValue);
                if (vItem != null)
                {
                    vList.ClearSelection();
                    vItem.Selected = true;
                }
            }
            else if (vControl is ITextControl)
                ((ITextControl)vControl).Text = pValue;
            else if (vControl is HyperLink)
                ((HyperLink)vControl).Text = pValue;
        }

        public static void SetControlToolTip(this WebControl pControl, string pToolTip)
        {
            pControl.ToolTip = pToolTip;
        }

        /// <summary>
        /// 啟用或停用所有輸入欄位。
        /// </summary>
        public static void SetControlsEnable(this Control pParent, bool pIsEnable)
        {
            // Every editable text control at any depth is switched, whatever its ID.
            foreach (WebControl vControl in pParent.Controls.GetAllControls().OfType<IEditableTextControl>())
                vControl.Enabled = pIsEnable;
        }

        public static void SetControlsEnable(this Control pParent, string pID, bool pIsEnable)
        {
            WebControl vControl = pParent.FindControl(pID) as WebControl;
            if (vControl != null)
                vControl.Enabled = pIsEnable;
        }

        public static void SetControlVisible(this Control pParent, string pID, bool pIsVisible)
        {
            Control vControl = pParent.FindControl(pID);
            if (vControl != null)
                vControl.Visible = pIsVisible;
        }

        /// <summary>
        /// 將輸入欄位的值寫入 pData 的同名屬性；欄位名稱為 3 碼前置字（txt、ddl、qry）加上屬性名稱，空值為 null。
        /// </summary>
        public static void GetControlsValue<T>(this Control pParent, T pData)
        {
            foreach (Control vControl in pParent.Controls.GetInputControls(3))
            {
                // typeof(T) is the declared type, so a model passed as a base type only fills the
                // base's properties. Example: txttsbCityID with text "3" sets tsbCityID to 3 if it
                // is an int, or to "3" if it is a string. An empty field writes null.
                PropertyInfo vProperty = typeof(T).GetProperty(vControl.ID.Substring(3));
                string vText = ((ITextControl)vControl).Text;
                if (vProperty != null)
                    vProperty.SetValue(pData, string.IsNullOrEmpty(vText) ? null
                        : Convert.ChangeType(vText, Nullable.GetUnderlyingType(vProperty.PropertyType) ?? vProperty.PropertyType), null);
            }
        }
    }
}
