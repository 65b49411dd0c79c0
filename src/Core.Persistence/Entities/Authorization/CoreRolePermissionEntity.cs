/*
 * Links one role to one permission by their identifiers, with optional navigation references.
 */
namespace Core.Persistence.Entities.Authorization;

public class CoreRolePermissionEntity
{
    public Guid RoleUid { get; set; }
    public Guid PermissionUid { get; set; }

    public CoreRoleEntity? Role { get; set; }
    public CorePermissionEntity? Permission { get; set; }
}
