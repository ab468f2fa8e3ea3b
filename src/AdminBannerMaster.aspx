<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/InnerAdminMaster.master" AutoEventWireup="true" CodeBehind="Banner.aspx.cs" Inherits="Admin_Banner" MaintainScrollPositionOnPostBack="true" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="Server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="Server">
    <div>
        <table>
            <tr>
                <td align="left">
                    <asp:Label ID="lblPageType" runat="server" Text="Select Page : "></asp:Label>
                </td>
                <td align="left">
                    <asp:DropDownList ID="ddlPageType" runat="server" Width="250px" AutoPostBack="true"
                        OnSelectedIndexChanged="ddlPageType_SelectedIndexChanged">
                    </asp:DropDownList>
                </td>
                <td align="left">
                    <asp:Label ID="lblCategory" runat="server" Text="Select Category : "></asp:Label>
                </td>
                <td align="left">
                    <asp:DropDownList ID="ddlCategory" runat="server" Width="250px" AutoPostBack="true"
                        OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged">
                        <asp:ListItem Value="0" Text="----Select---"></asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
        </table>
        <asp:Label ID="lblnorecord" runat="server" Text="Sorry..!! No Records Found..!!" Visible="false"
            ForeColor="Red"></asp:Label>
        <br />
        <br />
        <asp:GridView ID="GrdBanner" runat="server" CssClass="Gridview " Width="80%" AutoGenerateColumns="false"
            PageSize="10" AllowPaging="true" OnPageIndexChanging="GrdBanner_PageIndexChanging">
            <Columns>
                <asp:TemplateField HeaderText="Delete" ItemStyle-Width="2%" ItemStyle-HorizontalAlign="Center">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgbtn1" runat="server" ImageUrl="~/images/ico_delete.gif"
                            ImageAlign="Middle" OnClientClick="return confirm('Are you sure to delete this Question?');"
                            BannerID='<%# Eval("BannerID") %>' OnClick="DeleteBannerById" />
                   </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Image" ItemStyle-Width="78%" ItemStyle-HorizontalAlign="Center">
                    <ItemTemplate>
                        <asp:ImageButton ID="ImgBanner" runat="server" AlternateText="BannerImage" Height="50px"
                            Width="100px" ImageUrl='<%# Eval("BannerImage1") %>' BannerID='<%# Eval("BannerID") %>'
                            OnClick="UpdateBannerDetails" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Act" ItemStyle-Width="4%" ItemStyle-HorizontalAlign="Center">
                    <ItemTemplate>
                        <asp:CheckBox ID="ckAct" runat="server" Enabled="false" Checked='<%# Eval("IsActive") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Move Up" ItemStyle-Width="8%" ItemStyle-HorizontalAlign="Center">
                    <ItemTemplate>
                        <asp:Button ID="btnup" runat="server" Text="Up" CommandArgument="-1" BannerID='<%# Eval("BannerID") %>'
                            OnClick="ChangeOrder" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Move Down" ItemStyle-Width="8%" ItemStyle-HorizontalAlign="Center">
                    <ItemTemplate>
                        <asp:Button ID="btndown" runat="server" Text="Down" CommandArgument="1" BannerID='<%# Eval("BannerID") %>'
                            OnClick="ChangeOrder" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <br />
    </div>
</asp:Content>
