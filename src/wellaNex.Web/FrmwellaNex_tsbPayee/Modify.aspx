<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Modify.aspx.cs" Inherits="wellaNex.Web.FrmwellaNex_tsbPayee.Modify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>受款人資料維護</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:FormView ID="FormView1" runat="server" OnDataBound="FormView1_DataBound">
            <ItemTemplate>
                <table>
                    <tr><td>年度</td><td><asp:TextBox ID="txttsbYear" runat="server" Text='<%# Eval("tsbYear") %>' /></td></tr>
                    <tr><td>統一編號</td><td><asp:TextBox ID="txttsbPayeeNo" runat="server" Text='<%# Eval("tsbPayeeNo") %>' /></td></tr>
                    <tr><td>受款人名稱</td><td><asp:TextBox ID="txttsbPayeeName" runat="server" Text='<%# Eval("tsbPayeeName") %>' /></td></tr>
                    <tr><td>受款人類別</td><td><asp:DropDownList ID="ddltsbPayeeKind" runat="server">
                        <asp:ListItem Value="1" Text="受補助單位" />
                        <asp:ListItem Value="2" Text="承轉單位" />
                        <asp:ListItem Value="3" Text="一般廠商" />
                    </asp:DropDownList></td></tr>
                    <tr><td>人員代號</td><td><asp:DropDownList ID="ddltsbPayeeRoleNo" runat="server" /></td></tr>
                    <tr><td>單位代號</td><td><asp:DropDownList ID="ddltsbPayeePropertyNo" runat="server" /></td></tr>
                    <tr><td>縣市</td><td><asp:DropDownList ID="ddltsbCityID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddltsbCityID_SelectedIndexChanged" /></td></tr>
                    <tr><td>鄉鎮</td><td><asp:DropDownList ID="ddltsbCityAreaNo" runat="server" /></td></tr>
                </table>
            </ItemTemplate>
        </asp:FormView>
        <asp:Panel ID="Panel1" runat="server">
            <asp:Button ID="btnSave" runat="server" Text="儲存" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="刪除" OnClick="btnDel_Click" />
            <asp:Button ID="btnClose" runat="server" Text="關閉" OnClientClick="parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose(); return false;" />
        </asp:Panel>
    </form>
</body>
</html>
