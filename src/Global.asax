<%@ Application Language="C#" %>
<script runat="server">
    // Stand-in for the login of the larger program, which puts the user's hospital code into the
    // session: here it comes from the HoCode appSetting of Web.config.
    void Session_Start(object sender, EventArgs e)
    {
        Session["HoCode"] = System.Web.Configuration.WebConfigurationManager.AppSettings["HoCode"];
    }
</script>
