namespace Core.Persistence.Entities.Reporting;

/// <summary>Log row of one report query: who ran it, with which parameters, and how it went.</summary>
public class ReportQueryLogEntity
{
    public Guid LogUid { get; set; }
    public Guid? TenantUid { get; set; }
    public string? ProductArea { get; set; }
    public Guid? ReportUid { get; set; }
    public string? ReportCode { get; set; }
    public string? ParametersJson { get; set; }
    public bool IsSuccess { get; set; }
    public int RecordCount { get; set; }
    public string? ErrorMessage { get; set; }
    public DateTime StartedAtUtc { get; set; }
    public DateTime? FinishedAtUtc { get; set; }
    public long DurationMs { get; set; }
}
