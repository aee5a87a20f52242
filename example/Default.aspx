<%@ Page Language="C#" %>
<%@ Register Assembly="GARVOLIX.Controls" Namespace="GARVOLIX.Controls.Validations.ValidationTextBox" TagPrefix="gx" %>
<script runat="server">
    protected void Page_PreRender(object sender, EventArgs e)
    {
        if (IsPostBack) Result.Text = Name.IsValid ? "Valid: " + Name.Text : Name.ErrorMessage;
    }
</script>
<!DOCTYPE html>
<html>
<head><title>ValidationTextBox example</title></head>
<body>
    <form id="Form" runat="server">
        <gx:ValidationTextBox ID="Name" runat="server" ErrorMessage="Please enter a name" MaxSizeCount="10" ControlToCount="Left" />
        <asp:Label ID="Left" runat="server" /> characters left
        <asp:Button ID="Send" runat="server" Text="Send" />
        <p><asp:Label ID="Result" runat="server" /></p>
    </form>
</body>
</html>
