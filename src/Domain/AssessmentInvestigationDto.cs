namespace Cylaza.Sysatro.CAS.Domain
{
    /// <summary>
    /// One investigation planned in an assessment.
    /// </summary>
    public class AssessmentInvestigationDto
    {
        public string InvestigationDesc { get; set; }
        public double TotalAmount { get; set; }
    }
}
