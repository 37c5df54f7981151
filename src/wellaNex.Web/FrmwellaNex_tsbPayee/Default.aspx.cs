/*
 * Lists payees one page at a time with search filters, and builds the link each row uses to mark
 * itself as selected. Page_Load builds PageBar from the query string. On the first request it also
 * fills the role and city filter lists, then restores or clears the saved search values. Click
 * handlers run after Page_Load and may reset PageBar. Page_PreRender then reruns the query through
 * ReLoad and binds the grid through BindShowData, so the rows are fetched again on every request,
 * postbacks included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Transactions;
using System.Text.RegularExpressions;

using Core.BaseForm;

using MyLibrary;
using MyLibrary.Plugin;

using wellaNex.Interface.Service;
using wellaNex.Domain;
using wellaNex.Domain.DTOs;

using tsbCityT.Interface.Service;
using tsbCityT.Domain.DTOs;

using Unity;

using tsbCityAreaT.Interface.Service;
using tsbCityAreaT.Domain.DTOs;

using tsbPayeeRoleT.Interface.Service;
using tsbPayeeRoleT.Domain.DTOs;

using tsbPayeePropertyT.Interface.Service;
using tsbPayeePropertyT.Domain.DTOs;
using wellaNex.Web.ViewModels.FrmwellaNex_tsbPayee;


namespace wellaNex.Web.FrmwellaNex_tsbPayee
{
    public partial class Default : Core.BaseForm.basePage
    {
        /// <summary>
        /// 查詢結果
        /// </summary>
        private IEnumerable<tsbPayeeDTO> _tsbPayee;

        /// <summary>
        /// 【受款人檔】 Service 注入。
        /// </summary>
        [Dependency]
        public ItsbPayeeService _tsbPayeeService { get; set; }

        /// <summary>
        /// 【縣市鄉鎮檔(參照營造業址)】 Service 注入。
        /// </summary>
        [Dependency]
        public ItsbCityService _tsbCityService { get; set; }

        /// <summary>
        /// 【縣市鄉鎮內容檔】 Service 注入。
        /// </summary>
        [Dependency]
        public ItsbCityAreaService _tsbCityAreaService { get; set; }

        /// <summary>
        /// 【受款人類別檔】 Service 注入。
        /// </summary>
        [Dependency]
        public ItsbPayeeRoleService _tsbPayeeRoleService { get; set; }

        /// <summary>
        /// 【公司行為檔】 Service 注入。
        /// </summary>
        [Dependency]
        public ItsbPayeePropertyService _tsbPayeePropertyService { get; set; }


        /// <summary>
        /// Filter values read from pnlSearch, kept in session under "SearchValue" so they outlast
        /// leaving the page and coming back; null until something has been stored.
        /// </summary>
        private Dictionary<string, string> SearchValue
        {
            get
            {
                return Session["SearchValue"] != null ? (Dictionary<string, string>)Session["SearchValue"] : null;
            }
            set { Session["SearchValue"] = value; }
        }

        /// <summary>
        /// Page Setting
        /// </summary>
        public DefaultPageSettingViewModel PageSetting { get; set; }

        /// <summary>
        /// Rebuilt from the query string on every Page_Load, so it does not carry over between
        /// requests; ReLoad fills ItemsCount and BindShowData writes the values out.
        /// </summary>
        private Core.Model.PageBar PageBar { get; set; }

        /// <summary>
        /// Same session entry that Modify reads in Page_PreInit; the read converts through
        /// DBConver.ToInt.
        /// </summary>
        private int Year
        {
            get { return DBConver.ToInt(Session["default_Year"]); }
            set { Session["default_Year"] = value; }
                    
        }
        
        /// <summary>
        /// Held in ViewState, so it survives postbacks of this page; null until it is assigned.
        /// </summary>
        public tsbPayeeDTO Keys
        {
            get { return this.ViewState["Keys"] != null ? this.ViewState["Keys"] as tsbPayeeDTO : null; }
            set { this.ViewState["Keys"] = value; }
        }

        /// <summary>
        /// PreRender runs after Page_Load and any click handler, so the query uses the page index
        /// those steps settled on.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            ReLoad();
            BindShowData();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (PageSetting == null)
            {
                // At run time a compiled .aspx page is a subclass of its code-behind class, so
                // BaseType.Name is "Default" and settings are looked up under that name.
                PageSetting = WebPage.GetPageSettingsByModel<DefaultPageSettingViewModel>(this.GetType().BaseType.Name);
            }
            // ItemsCount starts at 0 and is replaced by the total row count once ReLoad runs.
            PageBar = new Core.Model.PageBar
            {
                PageSize = this.PageSetting.PageSize,
                PageIndex = this.QueryString.GetValue("pageIndex", true).GetInt(),
                ItemsCount = 0,
                SelectedIndex = this.QueryString.GetValue("selectedIndex", true).GetInt()
            };
            if (!IsPostBack)
            {
                BindControlsData();

                // A selectedIndex, WIN or pageIndex parameter (pageIndex in any letter case) means
                // the user came back through paging or row selection, so the saved filters are put
                // back into the search controls.
                if( Request.Url.Query.IndexOf("selectedIndex") > -1 | Request.Url.Query.IndexOf("WIN") > -1 | Request.Url.Query.ToLower().IndexOf("pageindex") > -1 )
                   shareFunction01.DataFunc.SetSearchValue(this.SearchValue, this.pnlSearch.Controls, 3);
                else
                {
                    // With none of those parameters, a saved search is cleared when the page index
                    // is 0, so a plain visit starts with empty filters; otherwise the saved values
                    // are restored.
                    if ((this.SearchValue != null && this.SearchValue.Count > 0) && this.PageBar.PageIndex == 0)
                        this.SearchValue.Clear();
                    else
                        shareFunction01.DataFunc.SetSearchValue(this.SearchValue, this.pnlSearch.Controls, 3);
                }
            }
        }

        /// <summary>
        /// 重新查詢資料。
        /// </summary>
        public void ReLoad(bool isResetIndex = false)
        {
            int totalCount = 0;

            // Callers in this class use the default false, which keeps the page index that
            // Page_Load or a click handler set.
            if (isResetIndex)
                PageBar.PageIndex = 0;

            // Filters are re-read from the controls and written back to session on each call, so
            // the session copy always matches what the search boxes show.
            SearchValue = shareFunction01.DataFunc.GetSearchData(this.pnlSearch, "");

            // The service does the filtering and paging; totalCount is the number of matching rows
            // across all pages and feeds the pager.
            _tsbPayee = _tsbPayeeService.SelectDataWithSearchByPage(SearchValue, null, PageBar.PageIndex, PageBar.PageSize, out totalCount);
            PageBar.ItemsCount = totalCount;
        }

        private void BindControlsData()
        {   
            // Each list is emptied, given a first item with the value "" that stands for no
            // filter, and then one item per role, with the role number as the value.
            ddltsbPayeeRoleNo.Items.Clear();
            IEnumerable<tsbPayeeRoleDTO> temp = _tsbPayeeRoleService.SelectAllData();

            ddltsbPayeeRoleNo.Items.Add(new ListItem("................", ""));
            foreach (tsbPayeeRoleDTO item in temp)
            {
                ListItem li = new ListItem(item.tsbPayeeRoleName, item.tsbPayeeRoleNo);
                ddltsbPayeeRoleNo.Items.Add(li);
            }

            //縣市鄉鎮
            ddltsbCityID.Items.Clear();
            // The city list is built the same way, with the city ID as each item's value.
            IEnumerable<tsbCityDTO> cityData = _tsbCityService.SelectAllData();

            ddltsbCityID.Items.Add(new ListItem("................", ""));
            foreach (tsbCityDTO item in cityData)
            {
                ListItem li = new ListItem(item.tsbCityName, item.tsbCityID);
                ddltsbCityID.Items.Add(li);
            }
        }

        /// <summary>
        /// 綁定資料。
        /// </summary>
        public void BindShowData()
        {
            // This sort only reorders the rows of the current page that ReLoad fetched: year
            // ascending, then payee number descending within a year.
            IEnumerable<tsbPayeeDTO> data = _tsbPayee.OrderBy(item => item.tsbYear)
                .ThenByDescending(item => item.tsbPayeeNo);
        
            GridView1.DataSource = data;
            GridView1.DataBind();

            // 處理分頁標籤
            divPagination.Attributes.Add("PageIndex", PageBar.PageIndex.ToString());
            divPagination.Attributes.Add("PageSize", PageBar.PageSize.ToString());
            divPagination.Attributes.Add("ItemsCount", PageBar.ItemsCount.ToString());
            divPagination.Attributes.Add("SelectedIndex", PageBar.SelectedIndex.ToString());
        }

        /// <summary>
        /// GridView 的 RowDataBound 事件。
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            string queryString = string.Empty;
            string tempValue = string.Empty;
            HyperLink hlk = null;

            // Rows are only decorated when the query returned data; Count() enumerates the result
            // again for every row event.
            if (_tsbPayee != null && _tsbPayee.Count() > 0)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    GridViewRow rowControl = e.Row;
                    tsbPayeeDTO data = e.Row.DataItem as tsbPayeeDTO;

                    // A row in the Selected state gets "V" as its link text.
                    if ((e.Row.RowState & DataControlRowState.Selected) == DataControlRowState.Selected)
                        rowControl.SetControlValue("hlkSelect", "V");

                    // The current URL, decoded twice, is the base of each row's link, so the link
                    // keeps the current filters and paging parameters.
                    queryString = Server.HtmlDecode(Server.UrlDecode(Request.RawUrl));

                    hlk = rowControl.FindControl("hlkSelect") as HyperLink;
                    if (hlk != null)
                    {
                        
                        // Example: with the base URL "/Default.aspx?pageIndex=2&selectedIndex=1"
                        // and row 4, the selectedIndex value is swapped to give
                        // "/Default.aspx?pageIndex=2&selectedIndex=4"; any "&WIN=0" is removed
                        // first.
                        Regex reg = new Regex("selectedIndex=[^&]*");
                        if (reg.IsMatch(queryString))
                        {
                            tempValue = reg.Replace(queryString.Replace("&WIN=0", ""), "selectedIndex=" + e.Row.RowIndex);
                        }
                        else
                        {
                            // Example: "/Default.aspx?pageIndex=2&WIN=0" for row 3 becomes
                            // "/Default.aspx?pageIndex=2&selectedIndex=3"; "?" is used as the
                            // joiner only when the URL had no "?" at all.
                            var query = queryString.Replace("&WIN=0", "");
                            
                            var connect = queryString.IndexOf("?") > -1 ? "&" : "?";
                            
                            var newString = string.Format("selectedIndex={0}", e.Row.RowIndex);
                            tempValue = query + connect + newString;
                        }

                        // When the current page index is 0, any pageIndex value in the link is
                        // rewritten to 0 so the link stays on the first page.
                        if (this.PageBar.PageIndex == 0)
                        {
                            Regex resetPageIndex = new Regex("pageIndex=[^&]*");
                            if (resetPageIndex.IsMatch(tempValue))
                                tempValue = resetPageIndex.Replace(tempValue, "pageIndex=0");
                        }

                        hlk.NavigateUrl = tempValue;
                    }


                    // The row whose index equals selectedIndex from the query string is also
                    // marked; indexes count from 0 within the current page.
                    if (this.PageBar.SelectedIndex == e.Row.RowIndex)
                        hlk.Text = "V";

                    // The tooltip carries the two-part record key, payee number then kind joined
                    // by "_", for example "12345678_1".
                    string payeeKeys = data.tsbPayeeNo + "_" + data.tsbPayeeKind;

                    rowControl.SetControlToolTip(payeeKeys);

                    // Display names are looked up one row at a time, four service calls per row;
                    // when no match is found, FirstOrDefault()?. gives a null label.
                    tempValue = _tsbCityService.SelectDataByKeys(data.tsbCityID).FirstOrDefault()?.tsbCityName;
                    rowControl.SetControlValue("lbl_tsbCityID", tempValue, EnumExt.ControlValueType.text);

                    tempValue = _tsbCityAreaService.SelectDataByKeys(data.tsbCityID, data.tsbCityAreaNo).FirstOrDefault()?.tsbCityAreaName;
                    rowControl.SetControlValue("lbl_tsbCityAreaNo", tempValue, EnumExt.ControlValueType.text);

                    tempValue = _tsbPayeeRoleService.SelectDataByKeys(data.tsbPayeeRoleNo).FirstOrDefault()?.tsbPayeeRoleName;
                    rowControl.SetControlValue("lbl_tsbPayeeRoleNo", tempValue, EnumExt.ControlValueType.text);

                    tempValue = _tsbPayeePropertyService.SelectDataByKeys(data.tsbPayeePropertyNo).FirstOrDefault()?.tsbPayeePropertyName;
                    rowControl.SetControlValue("lbl_tsbPayeePropertyNo", tempValue, EnumExt.ControlValueType.text);

                }
            }
        }

        

        /// <summary>
        /// Kinds 1, 2 and 3 map to their display labels; any other number gives an empty string.
        /// </summary>
        protected string ChangeKindName(int kind_no)
        {
            switch (kind_no)
            {
                case 1:
                    return "受補助單位";
                case 2:
                    return "承轉單位";
                case 3:
                    return "一般廠商";
                default:
                    return "";
            }
        }


        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // The page index and selection go back to 0 here, before PreRender runs, so the
                // new search always shows its first page.
                SearchValue = shareFunction01.DataFunc.GetSearchData(this.pnlSearch, "");
                PageBar.PageIndex = 0;
                PageBar.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // When there is an inner exception, its message is shown instead of the outer one;
                // either way it passes through DBConver.ToErrorMsg before the alert.
                string alertMsg = "資料查詢發生錯誤！" + Environment.NewLine;
                if (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    alertMsg += DBConver.ToErrorMsg(ex.Message);
                }
                else
                {
                    alertMsg += DBConver.ToErrorMsg(ex.Message);
                }
                JavaScriptExt.Alert(alertMsg);
            }
        }
        protected void btnSearchClear_Click(object sender, EventArgs e)
        {
            // Only the controls are emptied; ReLoad in PreRender then reads the blank filters and
            // saves them to session.
            shareFunction01.DataFunc.ClearCtrlsData(pnlSearch.Controls, "", "", "");
        }


    }
}
