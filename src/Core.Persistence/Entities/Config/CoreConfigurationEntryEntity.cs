/*
 * Stores one configuration entry as a key with a JSON value, scoped by a scope-type string
 * defaulting to global and an optional tenant, with creation and update timestamps.
 */
using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Config;

/// <summary>
/// CXSATCF050011-1: Non-secret config entries; scope = environment | tenant; value_json; audit.
/// </summary>
public class CoreConfigurationEntryEntity
{
    public Guid ConfigUid { get; set; }
    [Required, MaxLength(50)]
    public string ScopeType { get; set; } = "global";
    public Guid? TenantUid { get; set; }
    [Required, MaxLength(200)]
    public string Key { get; set; } = string.Empty;
    [MaxLength(8000)]
    public string? ValueJson { get; set; }
    public DateTime CreatedAtUtc { get; set; }
    public DateTime? UpdatedAtUtc { get; set; }
}
