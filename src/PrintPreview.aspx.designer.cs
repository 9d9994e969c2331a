public partial class Assessment_PrintPreview
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spTitle;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PrintAreaDiv;
}
