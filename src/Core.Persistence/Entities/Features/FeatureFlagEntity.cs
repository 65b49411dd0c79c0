using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Features;

/// <summary>
/// CXSATCF050010-1: Named flag with type, default value, kill switch; global or tenant-specific override rows in FeatureFlagOverrideEntity.
/// Evaluation order: override (tenant then global) → targeting rules → default. Kill switch forces off/disabled.
/// </summary>
public class FeatureFlagEntity
{
    public Guid FlagUid { get; set; }
    /// <summary>Stable flag identifier (e.g. feature.planUi).</summary>
    [Required, MaxLength(200)]
    public string Key { get; set; } = string.Empty;
    [Required, MaxLength(50)]
    public string Type { get; set; } = "boolean";
    /// <summary>JSON default when no override or rule matches.</summary>
    [MaxLength(2000)]
    public string? DefaultValueJson { get; set; }
    [MaxLength(500)]
    public string? Description { get; set; }
    /// <summary>When true, value is forced to off/disabled regardless of targeting.</summary>
    public bool KillSwitch { get; set; }
    public DateTime CreatedAtUtc { get; set; }
    public DateTime UpdatedAtUtc { get; set; }
}
