using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Config;

/// <summary>
/// CXSATCF050011-2: Secret refs; scope environment | tenant; stores encrypted or reference only, never plaintext.
/// </summary>
public class CoreSecretEntryEntity
{
    public Guid SecretUid { get; set; }
    /// <summary>
    /// New entries default to environment scope; TenantUid is nullable, so such entries can omit a
    /// tenant.
    /// </summary>
    [Required, MaxLength(50)]
    public string ScopeType { get; set; } = "environment";
    public Guid? TenantUid { get; set; }
    [Required, MaxLength(200)]
    public string Key { get; set; } = string.Empty;
    [Required, MaxLength(8000)]
    public string EncryptedValue { get; set; } = string.Empty;
    public DateTime CreatedAtUtc { get; set; }
    public DateTime? UpdatedAtUtc { get; set; }
}
