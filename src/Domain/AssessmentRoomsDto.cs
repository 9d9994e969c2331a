namespace Cylaza.Sysatro.CAS.Domain
{
    /// <summary>
    /// One room stay planned in an assessment.
    /// </summary>
    public class AssessmentRoomsDto
    {
        public string AssessmentRoomDet { get; set; }
        public int AssessmentRoomDays { get; set; }
        public double TotalAmount { get; set; }
    }
}
