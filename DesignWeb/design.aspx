<%@ Page language="c#" Src="design.aspx.cs" AutoEventWireup="false" Inherits="DesignWeb.design" Debug="true" %>
<%@ Register TagPrefix="agw" Namespace="Aspose.Grid.Web" Assembly="Aspose.Grid.Web" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>design</title>
	</HEAD>
	<body>
		<form id="form1" method="post" runat="server">
			<agw:GridWeb id="GridWeb1" runat="server" Width="50px" Height="25px" XhtmlMode="False"></agw:GridWeb>
			<asp:Button id="btnSubmit" runat="server" Text="Button" Style="DISPLAY:none"></asp:Button>
			<button id="btnSubmit2" style="DISPLAY:none" onclick="GridWeb1.submit('SUBMIT', false);" type="button">
			</button>
		</form>
	</body>
</HTML>
