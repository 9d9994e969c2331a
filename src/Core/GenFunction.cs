using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web;

namespace Cylaza.Sysatro.CAS.Core
{
    public class GenFunction
    {
        /// <summary>
        /// Fills the template's hospital placeholders ([HOSPITALNAME], [ADDRESS], [PHONE]) from the
        /// hospital strHoCode, or from the session's HoCode when strHoCode is empty.
        /// </summary>
        public void HospitalInformation(ref string TempStr, string strHoCode)
        {
            if (strHoCode == "")
            {
                strHoCode = HttpContext.Current.Session["HoCode"].ToString().Trim();
            }
            DataTable Dt = DBConnection.GetDataTable("SELECT HOSPITALNAME, ADDRESS, PHONE FROM HOSPITAL WHERE MHCODE = @p0", strHoCode);
            foreach (DataColumn dc in Dt.Columns)
            {
                TempStr = TempStr.Replace("[" + dc.ColumnName + "]", Dt.Rows.Count > 0 ? HttpUtility.HtmlEncode(Convert.ToString(Dt.Rows[0][dc])) : "");
            }
        }

        /// <summary>
        /// Appends one line to App_Data/ErrorLog.txt: the time, the message, the exception's type,
        /// the user and the page.
        /// </summary>
        public void AddToLogFile(string strMessage, Exception ex, string strUser, string strPage)
        {
            File.AppendAllText(HttpContext.Current.Server.MapPath("~/App_Data/ErrorLog.txt"), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + " " + strMessage + " " + ex.GetType().FullName + " " + strUser + " " + strPage + Environment.NewLine);
        }

        public string GetDateString(DateTime dtDate, string strFormat)
        {
            return dtDate.ToString(strFormat, CultureInfo.InvariantCulture);
        }
    }
}
