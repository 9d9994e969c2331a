/*
 * Builds a printable patient assessment page by loading an HTML template from the site's html
 * folder and filling its bracketed placeholders. Page_Load calls LoadPatientAssessment, which
 * first has GenFunction and PatientDetails fill hospital and patient fields. It then fetches the
 * assessment named by the PAssNo request value for the session's HoCode and assembles the body as
 * HTML text in a StringBuilder. That text replaces the [Details] placeholder, and the finished
 * template becomes the inner HTML of PrintAreaDiv. Any exception along the way is written to the
 * log, and PrintAreaDiv is left as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Cylaza.Sysatro.CAS.Core;
using Cylaza.Sysatro.CAS.Domain;
using System.Globalization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

public partial class Assessment_PrintPreview : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request with no IsPostBack check, so the whole page is rebuilt from the
    /// template and the database each time.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // All rendering happens inside this call. Nothing else in the page writes to PrintAreaDiv
        // or spTitle.
        LoadPatientAssessment();
    }

    /// <summary>
    /// The template text is filled in place in several steps, which must keep this order: hospital
    /// fields, patient fields, room category, and finally [Details]. The body is built as one HTML
    /// string in strDetails. Nothing is written to the page until the last replacement succeeds, so
    /// a failure at any step leaves PrintAreaDiv untouched.
    /// </summary>
    private void LoadPatientAssessment()
    {
        // Collects the equality filters that select a single assessment for GetPatientAssessment.
        Criteria objCriteria = new Criteria();

        string TempStr = "";
        PAssessmentBLL objBll;
        PAssessmentDto objDto;
        StringBuilder strDetails = new StringBuilder();
        objBll = new PAssessmentBLL();

        try
        {


            spTitle.InnerText = "Patient Assessment";

            #region "Load Hospital Information"
            // Server.MapPath("~") gives the application's physical root. The template is read from
            // its html subfolder, so a missing file throws here and ends up in the log.
            var strPath = Server.MapPath("~") + @"\html\";
            var fi = new System.IO.FileInfo(strPath + "PatientAssessment" + ".html");
            // The whole template is read into memory at once. The reader is closed right after,
            // before any substitution starts.
            var re = fi.OpenText();
            // Entities in the file are decoded before the placeholders are replaced, so encoded
            // characters in the template are turned back into plain characters first.
            TempStr = Server.HtmlDecode(re.ReadToEnd());
            re.Close();


            GenFunction objGen = new GenFunction();
            // The template is passed by reference so the call can rewrite it. The second argument
            // is an empty string.
            objGen.HospitalInformation(ref TempStr, "");
            // Patient placeholders are filled before the assessment is looked up. The header
            // therefore gets filled or blanked even when no assessment turns out to match.
            PatientDetails(ref TempStr);

            #endregion
            // Request["PAssNo"] searches the query string, form, cookies and server variables in
            // turn. The same value is used again by PatientDetails, so both lookups refer to the
            // same assessment.
            objCriteria.Add("AssessmentCode", "=", Request["PAssNo"], "");
            // Limits the lookup to the hospital code kept in the session. A missing session value
            // throws here and the exception is logged.
            objCriteria.Add("MHCODE", "=", Session["HoCode"].ToString().Trim(), "");

            // The returned DTO supplies every value printed below, including the surgery,
            // investigation and room lists.
            objDto = objBll.GetPatientAssessment(objCriteria);
            // An empty or null patient number is treated as "no assessment found". In that case
            // strDetails stays empty, [Details] is replaced with nothing, and [opdcategoerty]
            // stays in the output unchanged.
            if (!string.IsNullOrEmpty(objDto.Pt_No))
            {
                // Fills the room category placeholder in the template itself, outside the
                // [Details] body. The value is HTML-encoded like the other text fields.
                TempStr = TempStr.Replace("[opdcategoerty]", HttpUtility.HtmlEncode(objDto.ROOMCATEGORY));
                // Inline styles are used throughout the body because it is injected as raw HTML
                // into the template and printed from there.
                strDetails.AppendLine("<h1 style='font-family: Arial, sans-serif;text-transform: uppercase;padding: 0px !important;width: 100%;display: block;color: rgba(0, 0, 0, 0.81) !important;line-height: 25px !important;font-size: 1.5em !important;font-weight: bold;background: #ffffff;'>Assessment</h1>");
                strDetails.AppendLine(" <table class='TableData' style='width:90%;padding-left: 29px;'>");
                strDetails.AppendLine("<tr ><td  class='PrintSubTitle' style='display: table-cell;color: rgba(0, 0, 0, 0.81) !important;' >Intervention</td><td>&nbsp;</td></tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' > Assesssment No.</td>");
                strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(Convert.ToString(objDto.AssessmentNo)) + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Doctor</td>");
                strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(objDto.DOCNAME) + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Assessment Reason</td>");

                // Maps the stored reason code to a label. Only the four codes AD, RC, LI and SI
                // produce a value cell; any other code leaves the row with only its label cell.
                if (objDto.ASSREASONCODE == "AD")
                {
                    strDetails.AppendLine("<td>Admission</td>");
                }
                else if (objDto.ASSREASONCODE == "RC")
                {
                    strDetails.AppendLine("<td>Room Change</td>");
                }
                else if (objDto.ASSREASONCODE == "LI")
                {
                    strDetails.AppendLine("<td>Limit Increased</td>");
                }
                else if (objDto.ASSREASONCODE == "SI")
                {
                    strDetails.AppendLine("<td>Stay Incresed</td>");
                }
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Expected Date of Admission</td>");
                // DateTime.MinValue is treated as "no date", so an unset expected admission date
                // prints as a blank cell rather than the minimum date.
                if (objDto.EXADMDATE.CompareTo(DateTime.MinValue) == 0)
                {
                    strDetails.AppendLine("<td>&nbsp;</td>");
                }
                else
                {
                    // Only the date part is printed, as two-digit day and month and a four-digit
                    // year separated by slashes, using the invariant culture so the server's
                    // culture cannot change the layout.
                    strDetails.AppendLine("<td>" + objDto.EXADMDATE.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "</td>");
                }
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' > Reason for Admission</td>");
                strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(objDto.ADMREASON) + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Special Implants. If any</td>");
                strDetails.AppendLine("<td style='word-break: break-all;white-space: pre-wrap;color:black;' >" + HttpUtility.HtmlEncode(objDto.SPECIALIMPLANTS) + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Estimated Cost of Implants</td>");
                // Conversion.Val reads the leading number of the value and yields 0 when there is
                // none. So "2500" prints as "2500.00" and text with no leading digits prints as
                // "0.00".
                strDetails.AppendLine("<td>" + Strings.Format(Conversion.Val(objDto.ESTIMPLANTSCOST), "0.00") + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:15%;' >Special Disposables. If any </td>");
                strDetails.AppendLine("<td style='word-break: break-all;white-space: pre-wrap;color:black;' >" + HttpUtility.HtmlEncode(objDto.SPECIALDISPOSABLES) + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Estimated Cost of Special Disposabls </td>");
                strDetails.AppendLine("<td>" + Strings.Format(Conversion.Val(objDto.ESTDISPOSABLESCOST), "0.00") + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' > Ventilator </td>");
                // A binary, case-sensitive comparison in which null counts as an empty string.
                // Only exactly "Y" prints Yes; "y", null or any other value prints No.
                strDetails.AppendLine("<td>" + (Operators.CompareString(objDto.VENTILATOR, "Y", false) == 0 ? "Yes" : "No") + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Blood Transfusion </td>");
                // The unit count is printed as it is, without the 0.00 formatting used for
                // amounts, followed by a non-breaking space and "Units".
                strDetails.AppendLine("<td>" + Conversions.ToString(objDto.BLOODTRANSUNITS) + "&nbsp;Units</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Probable No. Days in Hospital (Room)</td>");
                strDetails.AppendLine("<td>" + Conversions.ToString(objDto.PNROOMDAYS) + "&nbsp;Days</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >ICU Semi ICUP. Op.</td>");
                strDetails.AppendLine("<td>" + Conversions.ToString(objDto.ICUROOMDAYS) + "&nbsp;Days</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Mediclaim Cashless Case</td>");
                strDetails.AppendLine("<td style='word-break: break-all;white-space: pre-wrap;color:black;' >" + (Operators.CompareString(objDto.MEDICASHLESS, "Y", false) == 0 ? "Yes" : "No") + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Name of the Insurance Co/TPA</td>");
                strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(objDto.TPAINSDESC) + "</td>");
                strDetails.AppendLine("</tr>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Scheme</td>");
                // Starts as an empty table so that the row count check below works even when no
                // scheme code is set.
                DataTable dtOpcon = new DataTable();
                // The scheme is looked up only when the trimmed code is non-empty.
                if (objDto.SC_CODE.Trim().Length > 0)
                {
                    // Single quotes are doubled so the code can sit inside the quoted literal of
                    // the filter fragment; a code containing one quote is sent with two in its
                    // place.
                    dtOpcon = objBll.GetInsurenceSchemes("", " and  SC_CODE='" + objDto.SC_CODE.Trim().Replace("'", "''") + "' ");
                }
                // The first matching row's description fills the cell. With no match the Scheme
                // row is left with only its label cell.
                if (dtOpcon.Rows.Count > 0)
                {
                    strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(Convert.ToString(dtOpcon.Rows[0]["SCC_DESC"])) + "</td>");
                }
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Special Investigation</td>");
                strDetails.AppendLine("<td>" + (Operators.CompareString(objDto.SPECIALINVESTIGATION, "Y", false) == 0 ? "Yes" : "No") + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Doctors Remarks</td>");
                strDetails.AppendLine("<td  style='WHITE-SPACE: initial;word-break: break-word;'>" + HttpUtility.HtmlEncode(objDto.DOCTORREMARKS) + "</td>");
                strDetails.AppendLine("</tr>");



                strDetails.AppendLine("</table>");


                // These three totals are added up over the surgery rows and used later in the
                // estimate section. They stay 0 when there are no surgeries, so those estimate
                // lines then print 0.00.
                double AnesthesiaCharge = 0, surgeryBalenceAmount = 0, TheatreCharge = 0;
                // Shared serial-number counter. It is reset to 1 before each numbered list below,
                // so every table starts at 1.
                int intsno = 0;
                // The whole Surgery section, heading included, is emitted only when the list
                // exists and has at least one entry.
                if (objDto.AssSurgeryDtoList != null && objDto.AssSurgeryDtoList.Count > 0)
                {
                    strDetails.AppendLine("<br/><h2 class='PrintSubTitle' style='color:rgba(0, 0, 0, 0.81) !important;'>Surgery</h2>");
                    strDetails.AppendLine("<table class='TableData' style='width:90%;padding-left: 29px;'>");
                    strDetails.AppendLine("<tr ><td style='width:5px;'></td><td colspan='3' style='margin-left:-37px;' class='PrintSubTitle'>Surgery Details</td><td>&nbsp;</td></tr>");
                    strDetails.AppendLine("<tr>");
                    strDetails.AppendLine("<td class='TableHead' align='left' style='width:5px;'>Sl No.</td>");
                    strDetails.AppendLine("<td class='TableHead' align='left' >Expected Date</td>");
                    strDetails.AppendLine("<td class='TableHead' align='left' >Surgery</td>");
                    strDetails.AppendLine("<td class='TableHead' align='left' >Surgeon</td>");
                    strDetails.AppendLine("<td class='TableHead' align='left' >Type Of Anesthesia</td>");
                    strDetails.AppendLine("<td class='TableHead' align='right' >Total Amount</td>");
                    strDetails.AppendLine("</tr>");

                    intsno = 1;
                    // One pass over the surgeries both writes the table rows and accumulates the
                    // three charge totals used in the estimate section.
                    foreach (AssessmentSurgeryDto asd in objDto.AssSurgeryDtoList)
                    {
                        // Plain running sums over the list: two surgeries with anesthesia charges
                        // of 1000 and 500 give 1500, which the estimate prints as 1500.00.
                        AnesthesiaCharge += asd.AnesthesiaCharge;
                        surgeryBalenceAmount += asd.SurgeryBalenceAmount;
                        TheatreCharge += asd.TheatreCharge;
                        strDetails.AppendLine("<tr>");
                        strDetails.AppendLine("<td class='TableData'>" + Conversions.ToString(intsno) + "</td>");
                        // Printed without the MinValue check used for the admission date, so an
                        // unset value shows as the minimum date.
                        strDetails.AppendLine("<td class='TableData' >" + asd.AssSurgeryExptDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "</td>");
                        // ProperCase turns text such as "TOTAL KNEE REPLACEMENT" into "Total Knee
                        // Replacement" before it is HTML-encoded.
                        strDetails.AppendLine("<td class='TableData' style='white-space:normal;' >" + HttpUtility.HtmlEncode(Strings.StrConv(asd.SurgeryDesc.ToString(), Microsoft.VisualBasic.VbStrConv.ProperCase, 0)) + "</td>");

                        // The "Dr." prefix is added here, so the stored surgeon name is expected
                        // to be without it.
                        strDetails.AppendLine("<td class='TableData' style='white-space:normal;' >Dr." + HttpUtility.HtmlEncode(Strings.StrConv(asd.SurgName, Microsoft.VisualBasic.VbStrConv.ProperCase, 0)) + "</td>");
                        strDetails.AppendLine("<td class='TableData' style='white-space:normal;' >" + HttpUtility.HtmlEncode(Strings.StrConv(asd.AnathesiaType.ToString(), Microsoft.VisualBasic.VbStrConv.ProperCase, 0)) + "</td>");
                        // The total is printed through Val and the 0.00 pattern, so a non-numeric
                        // value prints as 0.00.
                        strDetails.AppendLine("<td class='TableData' align='right' >" + Strings.Format(Conversion.Val(asd.TotalAmount), "0.00") + "</td>");
                        strDetails.AppendLine("</tr>");
                        intsno = intsno + 1;
                    }
                    strDetails.AppendLine("</table>");
                }
                // As with surgeries, the Investigation section appears only when the list is
                // non-null and non-empty.
                if (objDto.AssInvestDtoList != null && objDto.AssInvestDtoList.Count > 0)
                {
                    strDetails.AppendLine("<br/><h2 class='PrintSubTitle' style='color:rgba(0, 0, 0, 0.81) !important;'>Investigation(if any)</h2>");
                    strDetails.AppendLine("<table class='TableData' style='width:90%;padding-left: 29px;'>");
                    strDetails.AppendLine("<tr ><td style='width:5px;'></td><td colspan='3' style='margin-left:-37px;' class='PrintSubTitle'>Investigation Details</td><td>&nbsp;</td></tr>");
                    strDetails.AppendLine("<tr>");
                    strDetails.AppendLine("<td class='TableHead' align='left' style='width:5px;'>Sl No.</td>");
                    strDetails.AppendLine("<td class='TableHead' align='left' >Investigation</td>");
                    strDetails.AppendLine("<td class='TableHead' align='right' >Rate</td>");
                    strDetails.AppendLine("</tr>");

                    intsno = 1;
                    foreach (AssessmentInvestigationDto ai in objDto.AssInvestDtoList)
                    {
                        strDetails.AppendLine("<tr>");
                        strDetails.AppendLine("<td class='TableData'>" + Conversions.ToString(intsno) + "</td>");
                        // Descriptions are proper-cased and encoded the same way as the surgery
                        // descriptions.
                        strDetails.AppendLine("<td class='TableData'style='white-space:normal;'>" + HttpUtility.HtmlEncode(Strings.StrConv(ai.InvestigationDesc.ToString(), Microsoft.VisualBasic.VbStrConv.ProperCase, 0)) + "</td>");
                        strDetails.AppendLine("<td class='TableData' align='right'  >" + Strings.Format(Conversion.Val(ai.TotalAmount), "0.00") + "</td>");

                        strDetails.AppendLine("</tr>");

                        intsno = intsno + 1;
                    }
                    strDetails.AppendLine("</table>");
                }

                //diagnosis========================================================

                InPatientBLL objInPatientBLL;
                objInPatientBLL = new InPatientBLL();
                // Diagnoses are fetched by patient number, not by assessment code. The list
                // therefore covers the patient's recorded diagnoses, not only the ones tied to
                // this assessment.
                DataTable Dt = objInPatientBLL.GetNSDiagnosisList(objDto.Pt_No);


                // The Diagnosis section is omitted entirely when no rows come back.
                if (Dt.Rows.Count > 0)
                {
                    strDetails.AppendLine("<br/><h2 class='PrintSubTitle'>Diagnosis</h2>");
                    strDetails.AppendLine("<table width='90%' border='0' cellspacing='0' cellpadding='0' style='padding-left: 29px;'  id='tbldiagnosisList'>  ");
                    strDetails.AppendLine("      <tr> ");
                    strDetails.AppendLine("        <td class='TableHead' align='left' ><b>S#</b></td>  ");
                    strDetails.AppendLine("        <td class='TableHead' align='left' ><b>Doctor</b></td>");
                    strDetails.AppendLine("        <td class='TableHead' align='left' ><b>Diagnosis</b></td>");
                    strDetails.AppendLine("        <td class='TableHead' align='left' ><b>ICD Code</b></td>");

                    strDetails.AppendLine("        <td class='TableHead' align='left' ><b>Status</b></td>");
                    strDetails.AppendLine("        <td class='TableHead' align='left' ><b>Date</b></td>  ");





                    strDetails.AppendLine("      </tr>                ");

                    strDetails.AppendLine("     <tbody>");
                    int s = 0;
                    // Select with no filter returns every row of the table, in table order.
                    DataRow[] dr = Dt.Select();
                    foreach (DataRow dataRow in dr)
                    {
                        // Numbering starts at 1 for the first diagnosis row.
                        s++;
                        strDetails.AppendLine("<td class='TableData'  align='left' >" + Conversions.ToString(s) + "</td>");
                        strDetails.AppendLine("<td  class='TableData'   align='left' >" + HttpUtility.HtmlEncode(Convert.ToString(dataRow["DOCNAME"])) + "</td>");
                        strDetails.AppendLine("<td class='TableData'   align='left' >" + HttpUtility.HtmlEncode(Convert.ToString(dataRow["DIAGNOSIS"])) + "</td>");
                        strDetails.AppendLine("<td class='TableData'   align='left' >" + HttpUtility.HtmlEncode(Convert.ToString(dataRow["ICD_CODE"])) + "</td>");
                        // A database null status prints a blank cell. It has to be checked before
                        // the numeric comparison below.
                        if (Information.IsDBNull(dataRow["STATUS"]))
                        {
                            strDetails.AppendLine("<td class='TableData'  align='left' >&nbsp;</td>");
                        }
                        else if (Operators.ConditionalCompareObjectEqual(dataRow["STATUS"], 0, false))
                        {
                            strDetails.AppendLine("<td class='TableData'   align='left' >Primary</td>");
                        }
                        else
                        {
                            strDetails.AppendLine("<td class='TableData'   align='left' >Secondary</td>");
                        }
                        // The visit date is converted to a DateTime and formatted by the shared
                        // GenFunction helper with the same day/month/year pattern used elsewhere.
                        strDetails.AppendLine("<td class='TableData'  align='left' >" + new GenFunction().GetDateString(Conversions.ToDate(dataRow["VSD_DATE"]), "dd/MM/yyyy") + "</td>");
                        strDetails.AppendLine("</tr>");

                    }
                    strDetails.AppendLine("</table >");
                }
                //diagnosis========================


                strDetails.AppendLine("<h1 style='font-family: Arial, sans-serif;text-transform: uppercase;padding: 0px !important;width: 100%;display: block;color:rgba(0, 0, 0, 0.81) !important;line-height: 25px !important;font-size: 1.5em !important;font-weight: bold;background: #ffffff;'>Intervention</h1>");
                // Opens an outer table whose single row holds two cells: the Assessment block on
                // the left and the Payment Mode block on the right. It is closed after the Payment
                // Mode table.
                strDetails.AppendLine(" <table class='TableData' style='width:100%;padding-left: 29px;'>");
                strDetails.AppendLine("<tr><td>");
                strDetails.AppendLine(" <table class='TableData' style='width:100%;'>");
                strDetails.AppendLine("<tr ><td  class='PrintSubTitle' style='display: table-cell;color:rgba(0, 0, 0, 0.81) !important;    '>Assessment</td><td>&nbsp;</td></tr>");
                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Assessment Date</td>");
                // The assessment date is printed directly, with no MinValue check.
                strDetails.AppendLine("<td>" + objDto.ASMTDATE.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Name of the Informer/Relative </td>");
                strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(objDto.RINAME) + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Relation </td>");
                strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(objDto.RELATION) + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Occupation of the Partner/Relative </td>");
                strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(objDto.PROCCUPATIONDESC) + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Organisation </td>");
                strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(objDto.PRORGANISATION) + "</td>");
                strDetails.AppendLine("</tr>");



                strDetails.AppendLine("</table>");
                strDetails.AppendLine("</td><td>");

                strDetails.AppendLine(" <table class='TableData' style='width:100%;'>");
                strDetails.AppendLine("<tr ><td  class='PrintSubTitle' style='display: table-cell;color:rgba(0, 0, 0, 0.81) !important;' >Payment Mode</td><td>&nbsp;</td></tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Corporate Credit</td>");
                // The same exact-"Y" rule as above decides Yes or No for corporate credit.
                strDetails.AppendLine("<td>" + (Operators.CompareString(objDto.PAYCORPCR, "Y", false) == 0 ? "Yes" : "No") + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Name of the Company</td>");
                strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(objDto.PAYCOMPANYNAME) + "</td>");
                strDetails.AppendLine("</tr>");

                // The letter number row appears only for corporate credit. The company name row
                // above is printed whatever the flag is.
                if (Operators.CompareString(objDto.PAYCORPCR, "Y", false) == 0)
                {
                    strDetails.AppendLine("    <tr>");
                    strDetails.AppendLine("   <td style='width:49%;' >LetterNo</td>");
                    strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(objDto.LetterNo) + "</td>");
                    strDetails.AppendLine("</tr>");
                }
                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Insurance</td>");
                // Insurance Yes or No follows the same case-sensitive "Y" test.
                strDetails.AppendLine("<td>" + (Operators.CompareString(objDto.PAYINSURANCE, "Y", false) == 0 ? "Yes" : "No") + "</td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Name of the TPA/Insurance Company</td>");
                // This is the assessment's own TPA/insurance description, separate from the
                // TPAINSDESC value shown in the first table.
                strDetails.AppendLine("<td>" + HttpUtility.HtmlEncode(objDto.ASSTPAINSDESC) + "</td>");
                strDetails.AppendLine("</tr>");

                // Two empty rows end the Payment Mode table.
                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' ></td>");
                strDetails.AppendLine("<td></td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' ></td>");
                strDetails.AppendLine("<td></td>");
                strDetails.AppendLine("</tr>");
                strDetails.AppendLine("</table>");


                strDetails.AppendLine("</td></tr></table>");


                // Only a null list is skipped here. An empty list still prints the heading and
                // column headers with no data rows.
                if (objDto.AssRoomDtoList != null)
                {
                    strDetails.AppendLine("<br/><h2 class='PrintSubTitle' style='color:rgba(0, 0, 0, 0.81) !important;'>Room Details</h2>");
                    strDetails.AppendLine("<table class='TableData' style='width:90%;padding-left: 29px;'>");
                    strDetails.AppendLine("<tr ><td style='width:5px;'></td><td  colspan='3' style='margin-left:-37px;' class='PrintSubTitle'>Room Details</td><td>&nbsp;</td></tr>");
                    strDetails.AppendLine("<tr>");
                    strDetails.AppendLine("<td class='TableHead' align='left' style='width:5px;'>Sl No.</td>");
                    strDetails.AppendLine("<td class='TableHead' align='left' >Room Detail</td>");
                    strDetails.AppendLine("<td class='TableHead' align='right' >No. of Days</td>");
                    strDetails.AppendLine("<td class='TableHead' align='right'>Rate</td>");
                    strDetails.AppendLine("</tr>");

                    intsno = 1;
                    foreach (AssessmentRoomsDto ar in objDto.AssRoomDtoList)
                    {
                        strDetails.AppendLine("<tr>");
                        strDetails.AppendLine("<td class='TableData'>" + Conversions.ToString(intsno) + "</td>");
                        strDetails.AppendLine("<td class='TableData'style='white-space:normal;'>" + HttpUtility.HtmlEncode(Strings.StrConv(ar.AssessmentRoomDet.ToString(), Microsoft.VisualBasic.VbStrConv.ProperCase, 0)) + "</td>");
                        // The day count is printed as a plain number; only the rate goes through
                        // the 0.00 format.
                        strDetails.AppendLine("<td class='TableData' align='right' >" + Conversions.ToString(ar.AssessmentRoomDays) + "</td>");
                        strDetails.AppendLine("<td class='TableData' align='right'  >" + Strings.Format(Conversion.Val(ar.TotalAmount), "0.00") + "</td>");

                        strDetails.AppendLine("</tr>");

                        intsno = intsno + 1;
                    }
                    strDetails.AppendLine("</table>");
                }

                // Only the presence of the WithAll request value matters; any value, including an
                // empty one, turns this section on.
                if (Request["WithAll"] != null)
                {
                    // dtOpcon is reused here. Its earlier scheme rows are replaced by the saved
                    // per-category totals for this assessment code.
                    dtOpcon = objBll.GetSavedAllRomCategoryWiseRateDetails(objDto.AssessmentCode);
                    if (dtOpcon.Rows.Count > 0)
                    {
                        strDetails.AppendLine("<br/><h2  class='PrintSubTitle'> All Room category  rates</h2>");
                        strDetails.AppendLine("<br/><table  class='TableData'  style='width:82%;padding-left: 29px;'>");
                        strDetails.AppendLine("<tr><td class='TableHead' align='left'>Sl No</td><td class='TableHead' align='left'>Room Category</td><td class='TableHead' align='left'>Total Amount</td></tr>");

                        int i = 1;
                        foreach (DataRow dr in dtOpcon.Rows)
                        {
                            // ARN_TOTALAMT is converted to a string and encoded as it is, without
                            // the 0.00 formatting used for the other amounts.
                            strDetails.AppendLine("<tr><td>" + Conversions.ToString(i) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["RCC_DESC"])) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["ARN_TOTALAMT"])) + "</td></tr>");
                            i += 1;
                        }
                        strDetails.AppendLine("</table>");
                    }
                }
                #region Estimation Details
                strDetails.AppendLine("<br/><h2  class='PrintSubTitle' style='color:rgba(0, 0, 0, 0.81) !important;'> Estimate </h2>");

                // Opens the outer table that is shared by the estimate, the remarks and status
                // block beside it, and the declaration row below. It is only closed at the very
                // end of the body.
                strDetails.AppendLine("<br/><table  style='width:100%;padding-left: 29px;'>");
                strDetails.AppendLine("<tr><td>");
                strDetails.AppendLine(" <table class='TableData' style='width:100%;'>");
                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >  Implant  </td>");
                // The estimate amounts come from the DTO's _AMT fields, separate from the implant
                // and disposable cost estimates printed in the first table.
                strDetails.AppendLine("<td align='right'><b>" + Strings.Format(Conversion.Val(objDto.IMPLANT_AMT), "0.00") + "</b></td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' > Special Disposables  </td>");
                strDetails.AppendLine("<td align='right'> <b>" + Strings.Format(Conversion.Val(objDto.SPECIALDISPOSABLES_AMT), "0.00") + "</b></td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >  Anesthesia Charges </td>");
                // Uses the sum built from the surgery rows. With no surgeries this stays 0 and
                // prints 0.00.
                strDetails.AppendLine("<td align='right' ><b>" + Strings.Format(AnesthesiaCharge, "0.00") + "</b> </td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >  Theatre Charges </td>");
                strDetails.AppendLine("<td align='right' ><b>" + Strings.Format(TheatreCharge, "0.00") + "</b> </td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >  Surgery Amount </td>");
                // The summed surgery balance amounts from the surgery loop.
                strDetails.AppendLine("<td align='right' ><b>" + Strings.Format(surgeryBalenceAmount, "0.00") + "</b> </td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr style='background-color: #DEDEDE;'>");
                strDetails.AppendLine("   <td style='width:49%;    font-weight: 700;' >  Surgery Total </td>");
                // Surgery Total is read from the DTO and is not computed here from the three
                // summed lines above, so nothing on this page makes the figures add up.
                strDetails.AppendLine("<td align='right' ><b>" + Strings.Format(Conversion.Val(objDto.SURGERY_AMT), "0.00") + "</b> </td>");
                strDetails.AppendLine("</tr>");


                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >  Special Investigation </td>");
                strDetails.AppendLine("<td align='right' ><b>" + Strings.Format(Conversion.Val(objDto.SPECIALINVESTIGATION_AMT), "0.00") + " </b></td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >  Room  </td>");
                strDetails.AppendLine("<td align='right'><b>" + Strings.Format(Conversion.Val(objDto.ROOM_AMT), "0.00") + "</b></td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >  Investigation  </td>");
                strDetails.AppendLine("<td align='right'><b>" + Strings.Format(Conversion.Val(objDto.InvestigationCost), "0.00") + "</b></td>");
                strDetails.AppendLine("</tr>");


                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >  Medication & other charges  </td>");
                strDetails.AppendLine("<td align='right'><b>" + Strings.Format(Conversion.Val(objDto.MedicationAndOtherCharges), "0.00") + "</b></td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr style='background-color: #DEDEDE;'>");
                strDetails.AppendLine("   <td style='width:49%;    font-weight: 700;' >  Estimated Amount  </td>");
                // The highlighted Estimated Amount is also taken from the DTO rather than added up
                // from the lines above.
                strDetails.AppendLine("<td align='right'><b>" + Strings.Format(Conversion.Val(objDto.ESTAMOUNT), "0.00") + "</b></td>");
                strDetails.AppendLine("</tr>");


                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >Advance to be Collected From Patient  </td>");
                // The advance, previous estimate and collected advance lines print the DTO values
                // through Val, so missing or non-numeric values show as 0.00.
                strDetails.AppendLine("<td align='right'> <b>" + Strings.Format(Conversion.Val(objDto.TOBEADVCOLLECTED), "0.00") + "</b></td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' >  Previous Estimate </td>");
                strDetails.AppendLine("<td align='right'><b>" + Strings.Format(Conversion.Val(objDto.PREVESTAMOUNT), "0.00") + " </b></td>");
                strDetails.AppendLine("</tr>");

                strDetails.AppendLine("    <tr>");
                strDetails.AppendLine("   <td style='width:49%;' > Collected Advance </td>");
                strDetails.AppendLine("<td align='right'><b>" + Strings.Format(Conversion.Val(objDto.PREVADVCOLLECTED), "0.00") + "</b></td>");
                strDetails.AppendLine("</tr>");
                strDetails.AppendLine("</table>");

                #endregion Estimation
                // Ends the estimate cell and opens the second cell of the same row, aligned to the
                // top, for remarks and the two status flags.
                strDetails.AppendLine("</td>");
                strDetails.AppendLine("<td style='vertical-align:top;'>");
                strDetails.AppendLine(" <table class='TableData' style='width:100%;'>");
                // Free-text remarks are encoded and shown with pre-wrap so the line breaks entered
                // by the user are kept.
                strDetails.AppendLine("<tr><td  class='TableData' style='color:black;' >Remarks</td><td style='word-break: break-all;white-space: pre-wrap;color:black;' class='TableData' >" + HttpUtility.HtmlEncode(objDto.REMARKS) + "</td>");
                strDetails.AppendLine("<tr></br><td style='vertical-align:top;'>Assessment Complete Status");
                strDetails.AppendLine("</td>");
                strDetails.AppendLine("<td style='vertical-align:top;'>");
                // Only an exact "Y" counts as pending; every other value, null included, prints
                // Completed.
                if (Operators.CompareString(objDto.ASSESSMENTPENDING, "Y", false) == 0) { strDetails.AppendLine("<b>Pending"); } else { strDetails.AppendLine("<b>Completed"); }
                strDetails.AppendLine("</b>");
                strDetails.AppendLine("</td></tr>");

                strDetails.AppendLine("<tr></br><td style='vertical-align:top;'>Final Assessment Status");
                strDetails.AppendLine("</td>");
                strDetails.AppendLine("<td style='vertical-align:top;'>");
                // Only an exact "Y" prints Final; anything else prints Not.
                if (Operators.CompareString(objDto.FINAL_ASSESSMENT, "Y", false) == 0) { strDetails.AppendLine("<b>Final"); } else { strDetails.AppendLine("<b>Not"); }
                strDetails.AppendLine("</b>");
                strDetails.AppendLine("</td></tr>");
                strDetails.AppendLine("</tr></table>");
                strDetails.AppendLine("</td></tr>");

                #region Declaration 
                // The declaration takes a new row of the outer estimate table, spanning both of
                // its cells.
                strDetails.AppendLine("<tr><td colspan='2'>");
                strDetails.AppendLine("<h2 class='PrintSubTitle' style='margin-bottom: 10px;margin-left: -36px;color:rgba(0, 0, 0, 0.81) !important;'>Declaration</h2>");
                strDetails.AppendLine("<div>");
                strDetails.AppendLine("<div>");
                // The contenteditable attribute lets the declaration text be edited in the browser
                // before the page is printed.
                strDetails.AppendLine("  <div  class='divcontentdata' contenteditable style='margin-top: 1%;padding: 9px;'  >");
                strDetails.AppendLine("                  <div>");
                strDetails.AppendLine("                      <p>");
                strDetails.AppendLine("                          It has been explained to me and i have understood:-");
                strDetails.AppendLine("                          <br />");
                strDetails.AppendLine("                          <ol style='    margin-left: 29px;' >");
                strDetails.AppendLine("                              <li>that in case diagnosis or line of treatment changes OR stay exceeds the originally");
                strDetails.AppendLine("                                  planned number of days or additional surgery/surgeries required, then final bill");
                strDetails.AppendLine("                                  will exceed the estimate given above.</li>");
                strDetails.AppendLine("                              <li><b>that schedule of hospital charges (visits and surgical fee) is not applicable");
                strDetails.AppendLine("                                  in case of PVT Patient.</b></li>");
                strDetails.AppendLine("                              <li>that Sb accommodation is strictly only Non-re-imbursable cases. No printed details");
                strDetails.AppendLine("                                  of the bill will be given or any form for re-imbursement will be signed by the doctor");
                strDetails.AppendLine("                                  or any official.</li>");
                strDetails.AppendLine("                          </ol>");
                strDetails.AppendLine("                      </p>");

                strDetails.AppendLine("                      <p>");
                strDetails.AppendLine("                          I hereby declared that i will deposit the advance payment as and when the Assessment");
                strDetails.AppendLine("                          office asks fro it. I will also settle the provisional bills as and when it will");
                strDetails.AppendLine("                          be issued to me periodically.");
                strDetails.AppendLine("                          <br />");

                strDetails.AppendLine("                          <br />");
                strDetails.AppendLine("                          <div style='position: relative; float: left'>");
                strDetails.AppendLine("                              All the expenses have been explained to me and i opt for</div>");
                strDetails.AppendLine("&nbsp;");
                // The room category chosen in the assessment is proper-cased, encoded and placed
                // inline in the declaration sentence.
                strDetails.AppendLine(HttpUtility.HtmlEncode(Strings.StrConv(objDto.ROOMCATEGORY, Microsoft.VisualBasic.VbStrConv.ProperCase, 0)));

                strDetails.AppendLine("                          <div style='position: relative; float: left; margin-left: 2px;'>");
                strDetails.AppendLine("                              accommodation</div>");
                strDetails.AppendLine("                          <br />");
                strDetails.AppendLine("                          <br />");
                strDetails.AppendLine("                          <label style='float: left; width: 20%'>");
                strDetails.AppendLine("                              Dated:______________</label>");
                strDetails.AppendLine("                          <label style='left: 58%; top: -20px; position: relative; width: 41%;'>");
                strDetails.AppendLine("                              ___________________________</label>");
                strDetails.AppendLine("                          <label style='float: right; width: 25%'>");
                strDetails.AppendLine("                              Signature of the patient/Relative with relationship</label>");
                strDetails.AppendLine("                      </p>");

                strDetails.AppendLine("                  </div>");
                strDetails.AppendLine("                  <div style='margin-top: 67px;'>");
                strDetails.AppendLine("                  <div>Remarks If Any______________________________________");
                strDetails.AppendLine("                  </div>");
                strDetails.AppendLine("                  <div>");
                strDetails.AppendLine("                          <label style='left: 75%; top: -20px; position: relative; width: 41%;'>");
                strDetails.AppendLine("                              ___________________________ </label>");
                strDetails.AppendLine("                          <label style='float: right; width: 25%'>");
                strDetails.AppendLine("                              Signature of the Assessment Officer</label>");
                strDetails.AppendLine("                  </div>");
                strDetails.AppendLine("                  </div>");
                strDetails.AppendLine("</div>");
                #endregion Declaration
                // Closes the declaration cell, its row and the outer table opened for the estimate
                // section.
                strDetails.AppendLine("</td></tr></table>");
            }

            // Replace substitutes every [Details] occurrence in the template. It runs whether or
            // not an assessment was found.
            TempStr = TempStr.Replace("[Details]", strDetails.ToString());
            // Empties the builder after its text has been copied into the template.
            strDetails.Clear();
            // The finished HTML is assigned as raw inner HTML. The encoding done on each field
            // above is what keeps stored text from being read as markup.
            PrintAreaDiv.InnerHtml = TempStr;



        }
        catch (Exception ex)
        {
            // Any failure in loading, lookup or building ends up here. It is logged with the
            // method name, the message and the raw request URL, and the page renders without the
            // filled template.
            GenFunction gen = new GenFunction();
            gen.AddToLogFile("Method : " + System.Reflection.MethodBase.GetCurrentMethod().Name + " , Exception: " + ex.Message + " Exception Path : " + HttpContext.Current.Request.RawUrl, ex, "", "");
        }

    }

    /// <summary>
    /// Fills the template's patient placeholders from the patient of the assessment that PAssNo
    /// names for the session's hospital. With no such assessment they become empty.
    /// </summary>
    private void PatientDetails(ref string TempStr)
    {
        // Looks up the patient with the same PAssNo and session hospital code that
        // LoadPatientAssessment uses. Only the first row is ever read.
        DataTable Dt = new InPatientBLL().GetPatientDetails(Request["PAssNo"], Session["HoCode"].ToString().Trim());
        // Every column of the result names a placeholder. For a column named N, each "[N]" in the
        // template is replaced, so adding a column to the query fills a matching placeholder with
        // no code change.
        foreach (DataColumn dc in Dt.Columns)
        {
            // Values are converted to strings and HTML-encoded. The row count is checked once per
            // column so an empty result blanks the placeholders instead of throwing.
            TempStr = TempStr.Replace("[" + dc.ColumnName + "]", Dt.Rows.Count > 0 ? HttpUtility.HtmlEncode(Convert.ToString(Dt.Rows[0][dc])) : "");
        }
    }
}
