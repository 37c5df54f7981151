namespace wellaNex.Web.FrmwellaNex_tsbPayee
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Panel pnlSearch;

        protected global::System.Web.UI.WebControls.TextBox qrytsbPayeeName;

        protected global::System.Web.UI.WebControls.TextBox qrytsbPayeeNo;

        protected global::System.Web.UI.WebControls.DropDownList ddltsbPayeeRoleNo;

        protected global::System.Web.UI.WebControls.DropDownList ddltsbCityID;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnSearchClear;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfMenuID;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.GridView GridView1;

        protected global::System.Web.UI.WebControls.Panel divPagination;
    }
}
