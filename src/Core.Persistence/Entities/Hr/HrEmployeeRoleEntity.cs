/*
 * Join row holding an employee id and a role id, with nullable navigations to both.
 */
using Core.Persistence.Entities.Authorization;

namespace Core.Persistence.Entities.Hr;

/// <summary>Role assigned to an employee.</summary>
public class HrEmployeeRoleEntity
{
    public Guid EmployeeUid { get; set; }
    public Guid RoleTempId { get; set; }

    public HrEmployeeEntity? Employee { get; set; }
    public CoreRoleEntity? Role { get; set; }
}
