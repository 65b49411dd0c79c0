/*
 * Report run that points to its definition through ReportUid, with an optional tenant and product
 * area; Status is required text of up to 50 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Reporting;

/// <summary>One run of a report definition with its parameters and status.</summary>
public class ReportInstanceEntity
{
    public Guid InstanceUid { get; set; }

    public Guid ReportUid { get; set; }

    public Guid? TenantUid { get; set; }

    [MaxLength(100)]
    public string? ProductArea { get; set; }

    [MaxLength(4000)]
    public string? ParametersJson { get; set; }

    [Required]
    [MaxLength(50)]
    public string Status { get; set; } = string.Empty;

    public DateTime CreatedAtUtc { get; set; }
}
