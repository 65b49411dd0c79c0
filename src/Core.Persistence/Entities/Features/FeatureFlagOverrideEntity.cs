using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Features;

/// <summary>
/// CXSATCF050010-1: Per-tenant or global override for a flag; value JSON; used when no targeting rule matches.
/// </summary>
public class FeatureFlagOverrideEntity
{
    public Guid OverrideUid { get; set; }
    public Guid FlagUid { get; set; }
    /// <summary>null = global override.</summary>
    public Guid? TenantUid { get; set; }
    [MaxLength(100)]
    public string? ProductArea { get; set; }
    /// <summary>Optional user-specific override.</summary>
    [MaxLength(100)]
    public string? UserUid { get; set; }
    /// <summary>JSON value for the flag (e.g. true, or "variant-b").</summary>
    [MaxLength(2000)]
    public string? ValueJson { get; set; }
    public DateTime CreatedAtUtc { get; set; }
}
