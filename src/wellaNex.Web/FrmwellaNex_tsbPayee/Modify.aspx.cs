/*
 * Shows one payee in a form for viewing, adding, editing or deleting, inside a window opened from
 * a parent page. The record keys arrive as JSON in the "Keys" query value and are kept in view
 * state twice: as Keys, and as KeysOld, which edit and delete use to find the stored row. On the
 * first request Page_PreRender loads the record and binds FormView1. FormView1's DataBound handler
 * then fills the drop-down lists and selects the record's values, and the chosen city decides
 * which areas are listed. Save and delete run in a transaction, and on success they reload the
 * parent page and close the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using Core.BaseForm;

using MyLibrary;
using MyLibrary.Plugin;

using Unity;

using ShareTable.DAO;

using shareFunction01;

using wellaNex.Interface.Service;
using wellaNex.Domain;
using wellaNex.Domain.DTOs;

using tsbCityT.Interface.Service;
using tsbCityT.Domain.DTOs;

using tsbCityAreaT.Interface.Service;
using tsbCityAreaT.Domain.DTOs;

using tsbPayeeRoleT.Interface.Service;
using tsbPayeeRoleT.Domain.DTOs;

using tsbPayeePropertyT.Interface.Service;
using tsbPayeePropertyT.Domain.DTOs;
using wellaNex.Web.ViewModels.FrmwellaNex_tsbPayee;



namespace wellaNex.Web.FrmwellaNex_tsbPayee
{
    public partial class Modify : Core.BaseForm.basePage
    {
        /// <summary>
        /// 查詢結果
        /// </summary>
        private tsbPayeeDTO _tsbPayee;

        /// <summary>
        /// 【受款人檔】 Service 注入。
        /// </summary>
        [Dependency]
        public ItsbPayeeService _tsbPayeeService { get; set; }

        /// <summary>
        /// Keys
        /// </summary>
        public tsbPayee Keys
        {
            // Kept in ViewState, so the keys taken from the query string on the first request
            // survive postbacks.
            get { return this.ViewState["Keys"] != null ? this.ViewState["Keys"] as tsbPayee : null; }
            set { this.ViewState["Keys"] = value; }
        }

        /// <summary>
        /// KeysOld
        /// </summary>
        public tsbPayee KeysOld
        {
            // The keys the record had when it was opened; EditData and DeleteDataByKeys target the
            // row by these values, not by what the form now shows.
            get { return this.ViewState["KeysOld"] != null ? this.ViewState["KeysOld"] as tsbPayee : null; }
            set { this.ViewState["KeysOld"] = value; }
        }

        /// <summary>
        /// Page Setting
        /// </summary>
        public ModifyPageSettingViewModel PageSetting
        {
            // Kept in ViewState, so the settings lookup in Page_Load happens only while ViewState
            // has no copy.
            get { return this.ViewState["PageSetting"] != null ? this.ViewState["PageSetting"] as ModifyPageSettingViewModel : null; }
            set { this.ViewState["PageSetting"] = value; }
        }

        /// <summary>
        /// Set from the session in Page_PreInit; it stays 0 when that entry is missing or is not an
        /// integer.
        /// </summary>
        public int default_Year = 0;

        /// <summary>
        /// 【縣市鄉鎮檔(參照營造業址)】 Service 注入。
        /// </summary>
        [Dependency]
        public ItsbCityService _tsbCityService { get; set; }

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
        /// 【縣市鄉鎮內容檔】 Service 注入。
        /// </summary>
        [Dependency]
        public ItsbCityAreaService _tsbCityAreaService { get; set; }

        /// <summary>
        /// Taken from the formStatus1 query value; "Delete" makes the delete button visible when
        /// the page is neither editing nor adding.
        /// </summary>
        private string sFormStatus1 = "";


        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Parse fails on a missing entry or a non-numeric value; the empty catch leaves
            // default_Year at 0.
            try
            { default_Year = int.Parse(Session["default_Year"].ToString()); }
            catch { }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs first, so Keys and KeysOld are never null for anything later in the request.
            InitAllKeys();

            if (PageSetting == null)
            {
                PageSetting = WebPage.GetPageSettingsByModel<ModifyPageSettingViewModel>(this.GetType().BaseType.Name);
            }

            sFormStatus1 = Request.QueryString["formStatus1"];
        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            //僅作查詢、新增
            if (!IsPostBack)
            {
                // The form is bound only on the first request; on postbacks it is not rebound, so
                // values the user typed are kept.
                ReLoad();
            }

            // Enabling and visibility are applied on every request, after any click handler, based
            // on FormStatus.
            SetControlsEnable(this.FormStatus == PageFormStatus.Edit || this.FormStatus == PageFormStatus.New);
            SetControlsVisible();
        }


        /// <summary>
        /// 初始化所有的 Keys 儲存在 ViewState。
        /// </summary>
        private void InitAllKeys()
        {
            // Empty key objects stand in until the query string supplies real ones, so reading
            // Keys.tsbPayeeNo cannot hit null.
            this.Keys = this.Keys != null ? this.Keys : new tsbPayee();
            this.KeysOld = this.KeysOld != null ? this.KeysOld : new tsbPayee();

            if (!IsPostBack)
            {
                // The JSON is deserialized twice, so Keys and KeysOld are separate objects and
                // changing one leaves the other as it was.
                string tempKeys = this.QueryString.GetValue("Keys", true);

                if (!string.IsNullOrEmpty(tempKeys))
                {
                    this.Keys = JsonConvertExt.GetDeserializeData<tsbPayee>(tempKeys);
                    this.KeysOld = JsonConvertExt.GetDeserializeData<tsbPayee>(tempKeys);
                }
                
            }
        }

        /// <summary>
        /// 查詢資料。
        /// </summary>
        public void ReLoad()
        {
            // Edit and View load the stored record; New, and any other status, bind an empty DTO.
            // A key with no match leaves _tsbPayee null.
            if (this.FormStatus == PageFormStatus.Edit || this.FormStatus == PageFormStatus.View)
                _tsbPayee = _tsbPayeeService.SelectDataByKeys(Keys.tsbPayeeNo,Keys.tsbPayeeKind).FirstOrDefault();
            else
                _tsbPayee = new tsbPayeeDTO();

            // FormView needs a collection as its source, so the single record is wrapped in a
            // one-item list.
            this.FormView1.DataSource = new List<tsbPayeeDTO>() { _tsbPayee };
            this.FormView1.DataBind();
        }


        public tsbPayeeDTO GetData()
        {
            var data = new tsbPayeeDTO();
            // A new DTO is filled from FormView1's controls. CreateDate and StopFlag "0" are then
            // set whatever the mode, so an edit also sends the current time.
            this.FormView1.GetControlsValue<tsbPayeeDTO>(data);
            data.CreateDate = DateTime.Now;
            data.StopFlag = "0";

            return data;
        }

        private void SetControlsEnable(bool isEnable)
        {
            // Every control is enabled or disabled first and the payee number box is locked
            // afterwards; the other order would let the blanket call enable it again.
            this.FormView1.SetControlsEnable(isEnable);
            if(this.FormStatus == PageFormStatus.Edit)
                this.FormView1.SetControlsEnable("txttsbPayeeNo",false);

        }

        private void SetControlsVisible()
        {
            // Adding or editing shows only Save; otherwise Delete shows only when formStatus1 is
            // "Delete", and neither button shows in plain viewing.
            if (this.FormStatus == PageFormStatus.Edit || this.FormStatus == PageFormStatus.New)
            {
                Panel1.SetControlVisible("btnSave", true);
                Panel1.SetControlVisible("btnDelete", false);
            }
            else
            {
                if (sFormStatus1 == "Delete")
                {
                    Panel1.SetControlVisible("btnDelete", true);
                    Panel1.SetControlVisible("btnSave", false);
                }
                else
                {
                    Panel1.SetControlVisible("btnDelete", false);
                    Panel1.SetControlVisible("btnSave", false);
                }
            }
        }

        protected void FormView1_DataBound(object sender, EventArgs e)
        {
            // This fires only when ReLoad binds the form; a null record skips filling the lists.
            if (_tsbPayee != null)
            {
                BindControlsData();

                if (this.FormStatus != PageFormStatus.New)
                {
                    // The city must be selected before the area list is fetched, because areas are
                    // loaded for the selected city. The area value can only be set after that list
                    // is bound.
                    FormView1.SetControlValue("ddltsbCityID", _tsbPayee.tsbCityID);

                    var tsbCityAreaT = new tsbCityAreaT.DAT.tsbCityAreaT01();
                    DropDownList tsbCityIDDDL = (DropDownList)FormView1.FindControl("ddltsbCityID");
                    DataTable tsbCityAreaNoData = tsbCityAreaT.getDataDDL(Convert.ToInt32(tsbCityIDDDL.SelectedValue));
                    this.SetDropDownValue("ddltsbCityAreaNo", "tsbCityAreaName", "tsbCityAreaNo", tsbCityAreaNoData);

                    FormView1.SetControlValue("ddltsbCityAreaNo", _tsbPayee.tsbCityAreaNo);
                    // The kind is trimmed so padding in the stored value does not stop it matching
                    // a list item's value.
                    FormView1.SetControlValue("ddltsbPayeeKind", _tsbPayee.tsbPayeeKind.Trim());
                    FormView1.SetControlValue("ddltsbPayeePropertyNo", _tsbPayee.tsbPayeePropertyNo);
                    FormView1.SetControlValue("ddltsbPayeeRoleNo", _tsbPayee.tsbPayeeRoleNo);
                }
            }
        }

        private void BindControlsData()
        {
            // Labels are prefixed in place with the code, for example role "01" named "Name" shows
            // as "[01].Name".
            IEnumerable<tsbPayeeRoleDTO> tsbPayeeRoleNoData = _tsbPayeeRoleService.SelectAllData();
            foreach (tsbPayeeRoleDTO item in tsbPayeeRoleNoData)
            {
                item.tsbPayeeRoleName = "[" + item.tsbPayeeRoleNo + "]." + item.tsbPayeeRoleName;
            }
            this.SetDropDownValue("ddltsbPayeeRoleNo", "tsbPayeeRoleName", "tsbPayeeRoleNo", tsbPayeeRoleNoData);


            IEnumerable<tsbPayeePropertyDTO> tsbPayeePropertyNoData = _tsbPayeePropertyService.SelectAllData();
            foreach (tsbPayeePropertyDTO item in tsbPayeePropertyNoData)
            {
                item.tsbPayeePropertyName = "[" + item.tsbPayeePropertyNo + "]." + item.tsbPayeePropertyName;
            }
            this.SetDropDownValue("ddltsbPayeePropertyNo", "tsbPayeePropertyName", "tsbPayeePropertyNo", tsbPayeePropertyNoData);

            IEnumerable<tsbCityDTO> tsbCityIDData = _tsbCityService.SelectAllData();
            // The city list gets no blank item, so its selected value is the first city's ID, and
            // the area list below starts with that city's areas. DataBound reloads the areas once
            // the record's city is selected.
            this.SetDropDownValue("ddltsbCityID", "tsbCityName", "tsbCityID", tsbCityIDData);


            var tsbCityAreaT = new tsbCityAreaT.DAT.tsbCityAreaT01();
            DropDownList tsbCityIDDDL = (DropDownList)FormView1.FindControl("ddltsbCityID");
            DataTable tsbCityAreaNoData = tsbCityAreaT.getDataDDL(Convert.ToInt32(tsbCityIDDDL.SelectedValue));
            this.SetDropDownValue("ddltsbCityAreaNo", "tsbCityAreaName", "tsbCityAreaNo", tsbCityAreaNoData);
        }

        /// <summary>
        /// 設定下拉式清單。
        /// </summary>
        /// <param name="objName">物件名稱。</param>
        /// <param name="text">顯示欄位名稱。</param>
        /// <param name="value">資料值欄位名稱。</param>
        /// <param name="dataSource">資料來源。</param>
        public void SetDropDownValue(string objName, string text, string value, IEnumerable<object> dataSource)
        {
            // Does nothing when no control with this name exists in FormView1 or it is not a
            // DropDownList.
            var control = FormView1.FindControl(objName) as DropDownList;
            if (control != null)
            {
                control.DataSource = dataSource;
                control.DataValueField = value;
                control.DataTextField = text;
                control.DataBind();
            }
        }

        /// <summary>
        /// Same as the overload above, but binds the DataTable's named columns as text and value.
        /// </summary>
        public void SetDropDownValue(string objName, string text, string value, DataTable dataSource)
        {
            var control = FormView1.FindControl(objName) as DropDownList;
            if (control != null)
            {
                control.DataSource = dataSource;
                control.DataValueField = value;
                control.DataTextField = text;
                control.DataBind();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // No write is committed unless Complete is reached. An early return or an exception
            // disposes the scope without Complete, so any work enlisted in it is rolled back.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    TextBox tsbPayeeNo = (TextBox)FormView1.FindControl("txttsbPayeeNo");
                    TextBox tsbPayeeName = (TextBox)FormView1.FindControl("txttsbPayeeName");

                    //頁面檢核
                    if (string.IsNullOrWhiteSpace(tsbPayeeNo.Text))
                    {
                        JavaScriptExt.Alert("請輸入統一編號！");
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(tsbPayeeName.Text))
                    {
                        JavaScriptExt.Alert("請輸入受款人名稱！");
                        return;
                    }


                    tsbPayeeDTO tsbPayeeDto = this.GetData();



                    // A new record must pass three checks in order: its payee number is not
                    // already used, the number is 8 to 15 characters long (7 fails, 8 and 15
                    // pass), and its name is not already used. An edit skips these checks and
                    // updates the row found by KeysOld.
                    if (this.FormStatus == PageFormStatus.New)
                    {
                        using (var payeeDAO = new tsbPayeeDAO())
                        {
                            if (payeeDAO.getData(tsbPayeeNo.Text) != null)
                            {
                                JavaScriptExt.Alert("此統一編號(" + tsbPayeeNo.Text + ")已存在！");
                                return;
                            }

                            if (tsbPayeeNo.Text.Length < 8 || tsbPayeeNo.Text.Length > 15)
                            {
                                JavaScriptExt.Alert("統一編號只可介於 8 ～ 15 碼之間唷！");
                                return;
                            }

                            // The duplicate-name message shows the payee number of the record that
                            // already has this name.
                            DBModel.tsbPayee _RepeatName = payeeDAO.getDataByName(tsbPayeeName.Text);
                            if (_RepeatName != null)
                            {
                                JavaScriptExt.Alert("此受款人名稱已存在！（統編：" + _RepeatName.tsbPayeeNo + " ）");
                                return;
                            }
                        }

                        _tsbPayeeService.NewData(tsbPayeeDto);

                    }
                    else if (this.FormStatus == PageFormStatus.Edit)
                        _tsbPayeeService.EditData(tsbPayeeDto, KeysOld.tsbPayeeNo, KeysOld.tsbPayeeKind);



                    scope.Complete();
                    // After 50 ms the script alerts, reloads the parent page and calls the
                    // parent's window-close function.
                    string successMsg = @"
setTimeout(function(){
    alert('資料更新成功！');
    parent.location.href = parent.location.href;
    parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose();
}, 50);
";
                    JavaScriptExt.RegisterStartupJS("save", successMsg);
                }
                catch (Exception ex)
                {
                    // When there is an inner exception, its message is shown instead of the outer
                    // one, passed through DBConver.ToErrorMsg.
                    string alertMsg = "資料儲存發生錯誤！" + Environment.NewLine;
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
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    // The row is found by the keys loaded when the page opened, held in KeysOld.
                    _tsbPayeeService.DeleteDataByKeys(KeysOld.tsbPayeeNo, KeysOld.tsbPayeeKind);
                    var successMsg = @"
setTimeout(function(){
    alert('刪除成功！');
    parent.location.href = parent.location.href;
    parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose();
}, 50);
";
                    JavaScriptExt.RegisterStartupJS("delete", successMsg);
                    // If the delete throws, this line is never reached; the scope is disposed
                    // without Complete and the registered script is replaced by the error alert.
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    string alertMsg = "資料刪除發生錯誤！" + Environment.NewLine;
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
        }
        protected void ddltsbCityID_SelectedIndexChanged(object sender, EventArgs e)
        {
            var tsbCityAreaT = new tsbCityAreaT.DAT.tsbCityAreaT01();
            // The sender is the city list, so the area list is rebuilt for the city just chosen.
            DropDownList tsbCityIDDDL = (DropDownList)sender;
            DataTable tsbCityAreaNoData = tsbCityAreaT.getDataDDL(Convert.ToInt32(tsbCityIDDDL.SelectedValue));
            this.SetDropDownValue("ddltsbCityAreaNo", "tsbCityAreaName", "tsbCityAreaNo", tsbCityAreaNoData);
        }




    }
}
