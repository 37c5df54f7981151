<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="wellaNex.Web.FrmwellaNex_tsbPayee.Default" %>
<script runat="server">
    /// <summary>
    /// 資料列的 Keys（JSON），供 Modify.aspx 的查詢字串使用。
    /// </summary>
    protected string GetKeys(object pData)
    {
        var vData = (wellaNex.Domain.DTOs.tsbPayeeDTO)pData;
        return Server.UrlEncode(Newtonsoft.Json.JsonConvert.SerializeObject(new { vData.tsbPayeeNo, vData.tsbPayeeKind }));
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>受款人資料</title>
    <script>
        // 以 iframe 視窗開啟 Modify.aspx；Modify.aspx 完成後呼叫 fnKendoWindowClose 關閉。
        var MyLibraryJs = { JqPluginExt: {
            fnKendoWindowOpen: function (url) {
                var w = document.getElementById('divWindow');
                w.firstChild.src = url;
                w.style.display = 'block';
                return false;
            },
            fnKendoWindowClose: function () {
                var w = document.getElementById('divWindow');
                w.style.display = 'none';
                w.firstChild.src = 'about:blank';
            }
        } };

        // 依 divPagination 的屬性產生分頁連結（?pageIndex=N，由 0 起算）。
        window.onload = function () {
            var d = document.getElementById('divPagination'), html = '';
            var size = +d.getAttribute('PageSize'), count = +d.getAttribute('ItemsCount'), index = +d.getAttribute('PageIndex');
            for (var i = 0; i * size < count; i++)
                html += i === index ? ' <b>' + (i + 1) + '</b>' : ' <a href="?pageIndex=' + i + '">' + (i + 1) + '</a>';
            d.innerHTML = '共 ' + count + ' 筆' + html;
        };
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <input type="hidden" id="hdfMenuID" runat="server" />
        <asp:Panel ID="pnlSearch" runat="server">
            受款人名稱 <asp:TextBox ID="qrytsbPayeeName" runat="server" />
            統一編號 <asp:TextBox ID="qrytsbPayeeNo" runat="server" />
            人員代號 <asp:DropDownList ID="ddltsbPayeeRoleNo" runat="server" />
            縣市 <asp:DropDownList ID="ddltsbCityID" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查詢" OnClick="btnSearch_Click" />
            <asp:Button ID="btnSearchClear" runat="server" Text="清除" OnClick="btnSearchClear_Click" />
            <a href="Modify.aspx?formStatus=New" onclick="return MyLibraryJs.JqPluginExt.fnKendoWindowOpen(this.href);">新增</a>
        </asp:Panel>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
                    <Columns>
                        <asp:TemplateField><ItemTemplate><asp:HyperLink ID="hlkSelect" runat="server" Text="選" /></ItemTemplate></asp:TemplateField>
                        <asp:BoundField DataField="tsbYear" HeaderText="年度" />
                        <asp:BoundField DataField="tsbPayeeNo" HeaderText="統一編號" />
                        <asp:BoundField DataField="tsbPayeeName" HeaderText="受款人名稱" />
                        <asp:TemplateField HeaderText="受款人類別"><ItemTemplate><%# ChangeKindName(Convert.ToInt32(Eval("tsbPayeeKind"))) %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="人員代號"><ItemTemplate><asp:Label ID="lbl_tsbPayeeRoleNo" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="單位代號"><ItemTemplate><asp:Label ID="lbl_tsbPayeePropertyNo" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="縣市"><ItemTemplate><asp:Label ID="lbl_tsbCityID" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="鄉鎮"><ItemTemplate><asp:Label ID="lbl_tsbCityAreaNo" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <a href='Modify.aspx?formStatus=View&amp;Keys=<%# GetKeys(Container.DataItem) %>' onclick="return MyLibraryJs.JqPluginExt.fnKendoWindowOpen(this.href);">檢視</a>
                                <a href='Modify.aspx?formStatus=Edit&amp;Keys=<%# GetKeys(Container.DataItem) %>' onclick="return MyLibraryJs.JqPluginExt.fnKendoWindowOpen(this.href);">修改</a>
                                <a href='Modify.aspx?formStatus=View&amp;formStatus1=Delete&amp;Keys=<%# GetKeys(Container.DataItem) %>' onclick="return MyLibraryJs.JqPluginExt.fnKendoWindowOpen(this.href);">刪除</a>
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <asp:Panel ID="divPagination" runat="server" ClientIDMode="Static" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <div id="divWindow" style="display:none; position:fixed; top:5%; left:10%; width:80%; height:85%; background:#fff; border:1px solid #888"><iframe style="width:100%; height:100%; border:0"></iframe></div>
    </form>
</body>
</html>
