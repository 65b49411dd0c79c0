using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Features;

/// <summary>
/// CXSATCF050010-2: Optional log row per feature evaluation or external experiment assignment for audit and Engagement/support.
/// Append-only; no PII required beyond subject id if policy allows.
/// </summary>
public class FeatureExposureEntity
{
    public Guid ExposureUid { get; set; }
    /// <summary>FeatureFlag or Experiment key.</summary>
    [Required, MaxLength(200)]
    public string FlagOrExperimentKey { get; set; } = string.Empty;
    public Guid? TenantUid { get; set; }
    [MaxLength(100)]
    public string? ProductArea { get; set; }
    /// <summary>UserUid or stable device/visitor id.</summary>
    [MaxLength(100)]
    public string? UserUid { get; set; }
    /// <summary>Resolved value or variant key served.</summary>
    [MaxLength(500)]
    public string? VariantOrValue { get; set; }
    public DateTime TimestampUtc { get; set; }
    /// <summary>Or serviceUid, environment, etc.</summary>
    [MaxLength(2000)]
    public string? MetadataJson { get; set; }
}
