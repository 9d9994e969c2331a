using System.Data;

namespace Cylaza.Sysatro.CAS.Core
{
    public class InPatientBLL
    {
        /// <summary>
        /// The patient's diagnoses (DOCNAME, DIAGNOSIS, ICD_CODE, STATUS, VSD_DATE).
        /// </summary>
        public DataTable GetNSDiagnosisList(string strPtNo)
        {
            return DBConnection.GetDataTable("SELECT DOCNAME, DIAGNOSIS, ICD_CODE, STATUS, VSD_DATE FROM DIAGNOSIS WHERE PT_NO = @p0 ORDER BY ROWID", strPtNo);
        }

        /// <summary>
        /// The patient (PT_NO, PT_NAME, AGE, SEX) of an assessment of a hospital.
        /// </summary>
        public DataTable GetPatientDetails(string strAssessmentCode, string strHoCode)
        {
            return DBConnection.GetDataTable("SELECT P.PT_NO, P.PT_NAME, P.AGE, P.SEX FROM PATIENT P JOIN PATIENTASSESSMENT A ON A.PT_NO = P.PT_NO WHERE A.ASSESSMENTCODE = @p0 AND A.MHCODE = @p1", strAssessmentCode, strHoCode);
        }
    }
}
