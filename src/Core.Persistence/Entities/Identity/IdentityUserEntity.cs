/*
 * Identity user record whose annotations bound each string: Required marks values that must be
 * present, and MaxLength caps lengths, such as 50 for UserType and 200 for DisplayName. TenantUid
 * is nullable, so a user can have no tenant; Username, EmailAddress and PasswordHash are optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities;

/// <summary>Platform user identity (identity.users).</summary>
public class IdentityUserEntity
{
    public Guid UserUid { get; set; }

    public Guid? TenantUid { get; set; }

    [Required]
    [MaxLength(50)]
    public string UserType { get; set; } = string.Empty;

    [MaxLength(200)]
    public string? Username { get; set; }

    [MaxLength(200)]
    public string? EmailAddress { get; set; }

    [Required]
    [MaxLength(100)]
    public string FirstName { get; set; } = string.Empty;

    [Required]
    [MaxLength(100)]
    public string LastName { get; set; } = string.Empty;

    [Required]
    [MaxLength(200)]
    public string DisplayName { get; set; } = string.Empty;

    [MaxLength(255)]
    public string? PasswordHash { get; set; }

    public bool IsActive { get; set; }

    public DateTime CreatedAtUtc { get; set; }

    public DateTime UpdatedAtUtc { get; set; }
}
