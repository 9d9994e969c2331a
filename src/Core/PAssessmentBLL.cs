using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Cylaza.Sysatro.CAS.Domain;

namespace Cylaza.Sysatro.CAS.Core
{
    public class PAssessmentBLL
    {
        /// <summary>
        /// The first assessment that matches the criteria, with its surgery, investigation and room
        /// lists. When nothing matches, an empty DTO (no Pt_No) comes back, never null.
        /// </summary>
        public PAssessmentDto GetPatientAssessment(Criteria objCriteria)
        {
            PAssessmentDto objDto = new PAssessmentDto();
            DataTable Dt = DBConnection.GetDataTable("SELECT * FROM PATIENTASSESSMENT" + objCriteria.WhereClause, objCriteria.Values.ToArray());
            if (Dt.Rows.Count > 0)
            {
                Fill(objDto, Dt.Rows[0]);
                objDto.AssSurgeryDtoList = GetList<AssessmentSurgeryDto>("ASSESSMENTSURGERY", objDto.AssessmentCode);
                objDto.AssInvestDtoList = GetList<AssessmentInvestigationDto>("ASSESSMENTINVESTIGATION", objDto.AssessmentCode);
                objDto.AssRoomDtoList = GetList<AssessmentRoomsDto>("ASSESSMENTROOMS", objDto.AssessmentCode);
            }
            return objDto;
        }

        /// <summary>
        /// Insurance schemes (SC_CODE, SCC_DESC) whose description starts with strSearch. strFilter
        /// is appended to the query as given, e.g. " and SC_CODE='X' ".
        /// </summary>
        public DataTable GetInsurenceSchemes(string strSearch, string strFilter)
        {
            return DBConnection.GetDataTable("SELECT SC_CODE, SCC_DESC FROM INSURANCESCHEME WHERE SCC_DESC LIKE @p0 || '%' " + strFilter, strSearch);
        }

        /// <summary>
        /// The room category rates (RCC_DESC, ARN_TOTALAMT) saved for an assessment.
        /// </summary>
        public DataTable GetSavedAllRomCategoryWiseRateDetails(string strAssessmentCode)
        {
            return DBConnection.GetDataTable("SELECT RCC_DESC, ARN_TOTALAMT FROM ASSESSMENTROOMRATES WHERE ASSESSMENTCODE = @p0 ORDER BY ROWID", strAssessmentCode);
        }

        private static List<T> GetList<T>(string strTable, string strAssessmentCode) where T : new()
        {
            List<T> lst = new List<T>();
            foreach (DataRow dr in DBConnection.GetDataTable("SELECT * FROM " + strTable + " WHERE ASSESSMENTCODE = @p0 ORDER BY ROWID", strAssessmentCode).Rows)
            {
                T objDto = new T();
                Fill(objDto, dr);
                lst.Add(objDto);
            }
            return lst;
        }

        /// <summary>
        /// Sets each DTO property from the column of the same name, whatever its case. A NULL
        /// column leaves the property at its default.
        /// </summary>
        private static void Fill(object objDto, DataRow dr)
        {
            foreach (DataColumn dc in dr.Table.Columns)
            {
                PropertyInfo pi = objDto.GetType().GetProperty(dc.ColumnName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
                if (pi != null && !(dr[dc] is DBNull))
                {
                    pi.SetValue(objDto, Convert.ChangeType(dr[dc], pi.PropertyType, CultureInfo.InvariantCulture), null);
                }
            }
        }
    }
}
