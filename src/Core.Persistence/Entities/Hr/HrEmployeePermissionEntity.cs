/*
 * Join row holding an employee id and a permission id, with nullable navigations to the employee
 * and the permission.
 */
using Core.Persistence.Entities.Authorization;

namespace Core.Persistence.Entities.Hr;

/// <summary>Permission granted directly to an employee.</summary>
public class HrEmployeePermissionEntity
{
    public Guid EmployeeUid { get; set; }
    public Guid PermissionTempId { get; set; }

    public HrEmployeeEntity? Employee { get; set; }
    public CorePermissionEntity? Permission { get; set; }
}
