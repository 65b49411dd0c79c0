using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Authorization;

/// <summary>
/// Named job function (e.g. TenantAdministrator, Auditor). Stable RoleCode for APIs; seeded roles mirror <c>CoreRoleCatalog</c> constants.
/// </summary>
public class CoreRoleEntity
{
    public Guid RoleUid { get; set; }

    /// <summary>
    /// Required rejects empty strings by default, so the empty initializer must be replaced before
    /// validation.
    /// </summary>
    [Required]
    [MaxLength(120)]
    public string RoleCode { get; set; } = string.Empty;

    [Required]
    [MaxLength(200)]
    public string DisplayName { get; set; } = string.Empty;

    [MaxLength(400)]
    public string? Description { get; set; }

    public bool IsSystemRole { get; set; }
}
