using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Features;

/// <summary>
/// CXSATCF050010-2: Controlled A/B or experiment descriptor: variants + targeting rules; values must be recorded as exposures.
/// </summary>
public class ExperimentEntity
{
    public Guid ExperimentUid { get; set; }
    /// <summary>Stable experiment identifier.</summary>
    [Required, MaxLength(200)]
    public string Key { get; set; } = string.Empty;
    [MaxLength(100)]
    public string? ProductArea { get; set; }
    /// <summary>Variants array as JSON.</summary>
    [MaxLength(2000)]
    public string? VariantsJson { get; set; }
    /// <summary>Targeting rules as JSON (same shape as FeatureFlagEntity.TargetingRulesJson).</summary>
    [MaxLength(8000)]
    public string? TargetingRulesJson { get; set; }
    [Required, MaxLength(50)]
    public string Status { get; set; } = "draft";
    public DateTime CreatedAtUtc { get; set; }
    public DateTime UpdatedAtUtc { get; set; }
}
