<%-- Stand-in for the site's admin sign-in, which is not part of this code. It keeps the typed name
     as Session["AdminUserName"] and returns to the banner page; it checks no password. --%>
<%@ Page Language="C#" %>

<script runat="server">
    protected void btnSignIn_Click(object sender, EventArgs e)
    {
        Session["AdminUserName"] = txtName.Text;
        Response.Redirect("~/AdminBannerMaster.aspx");
    }
</script>

<html>
<head><title>Admin sign-in (stand-in)</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblName" runat="server" Text="Name : " AssociatedControlID="txtName"></asp:Label>
        <asp:TextBox ID="txtName" runat="server"></asp:TextBox>
        <asp:Button ID="btnSignIn" runat="server" Text="Sign in" OnClick="btnSignIn_Click" />
    </form>
</body>
</html>
