/*
 * Holds one ASSESSMENTSURGERY row; PAssessmentBLL.GetList fills each property from the column of
 * the same name, case ignored, and a NULL column leaves it at its default.
 */
using System;

namespace Cylaza.Sysatro.CAS.Domain
{
    /// <summary>
    /// One surgery planned in an assessment.
    /// </summary>
    public class AssessmentSurgeryDto
    {
        public DateTime AssSurgeryExptDate { get; set; }
        public string SurgeryDesc { get; set; }
        public string SurgName { get; set; }
        public string AnathesiaType { get; set; }
        public double AnesthesiaCharge { get; set; }
        public double SurgeryBalenceAmount { get; set; }
        public double TheatreCharge { get; set; }
        public double TotalAmount { get; set; }
    }
}
