<%@ Control Language="C#" %>
<h2><asp:Label ID="lblPageHEading" runat="server"></asp:Label></h2>
