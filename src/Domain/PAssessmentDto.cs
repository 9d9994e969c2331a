/*
 * Carries one PATIENTASSESSMENT row and its three child lists as
 * PAssessmentBLL.GetPatientAssessment builds them. Fill matches each public property to a column
 * of the same name, whatever its case, and converts the value with Convert.ChangeType in the
 * invariant culture. When no row matches, every property keeps its default: strings and lists
 * null, numbers zero, dates DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Cylaza.Sysatro.CAS.Domain
{
    /// <summary>
    /// One stored patient assessment, with its surgery, investigation and room lists.
    /// </summary>
    public class PAssessmentDto
    {
        public string AssessmentCode { get; set; }
        public int AssessmentNo { get; set; }
        /// <summary>
        /// Stays null when no assessment matched, which is how a caller tells the empty DTO apart.
        /// </summary>
        public string Pt_No { get; set; }
        public string ROOMCATEGORY { get; set; }
        public string DOCNAME { get; set; }
        public string ASSREASONCODE { get; set; }
        /// <summary>
        /// Not nullable, so a NULL column leaves DateTime.MinValue rather than null.
        /// </summary>
        public DateTime EXADMDATE { get; set; }
        public string ADMREASON { get; set; }
        public string SPECIALIMPLANTS { get; set; }
        // Estimated costs are kept as entered text.
        public string ESTIMPLANTSCOST { get; set; }
        public string SPECIALDISPOSABLES { get; set; }
        public string ESTDISPOSABLESCOST { get; set; }
        public string VENTILATOR { get; set; }
        public int BLOODTRANSUNITS { get; set; }
        public int PNROOMDAYS { get; set; }
        public int ICUROOMDAYS { get; set; }
        public string MEDICASHLESS { get; set; }
        public string TPAINSDESC { get; set; }
        public string SC_CODE { get; set; }
        public string SPECIALINVESTIGATION { get; set; }
        public string DOCTORREMARKS { get; set; }
        public DateTime ASMTDATE { get; set; }
        public string RINAME { get; set; }
        public string RELATION { get; set; }
        public string PROCCUPATIONDESC { get; set; }
        public string PRORGANISATION { get; set; }
        public string PAYCORPCR { get; set; }
        public string PAYCOMPANYNAME { get; set; }
        public string LetterNo { get; set; }
        public string PAYINSURANCE { get; set; }
        public string ASSTPAINSDESC { get; set; }
        public double IMPLANT_AMT { get; set; }
        public double SPECIALDISPOSABLES_AMT { get; set; }
        public double SURGERY_AMT { get; set; }
        public double SPECIALINVESTIGATION_AMT { get; set; }
        public double ROOM_AMT { get; set; }
        /// <summary>
        /// Filled only when SELECT * returns a column of the same name; otherwise Fill skips it and
        /// it stays zero.
        /// </summary>
        public double InvestigationCost { get; set; }
        public double MedicationAndOtherCharges { get; set; }
        public double ESTAMOUNT { get; set; }
        public double TOBEADVCOLLECTED { get; set; }
        public double PREVESTAMOUNT { get; set; }
        public double PREVADVCOLLECTED { get; set; }
        public string REMARKS { get; set; }
        public string ASSESSMENTPENDING { get; set; }
        public string FINAL_ASSESSMENT { get; set; }
        /// <summary>
        /// Assigned only when a row matched, then in ROWID order and empty rather than null when
        /// the assessment has no child rows.
        /// </summary>
        public List<AssessmentSurgeryDto> AssSurgeryDtoList { get; set; }
        public List<AssessmentInvestigationDto> AssInvestDtoList { get; set; }
        public List<AssessmentRoomsDto> AssRoomDtoList { get; set; }
    }
}
