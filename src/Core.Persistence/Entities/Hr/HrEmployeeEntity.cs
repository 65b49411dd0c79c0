/*
 * Employee record whose UserUid and DepartmentUid are nullable, so an employee can exist without a
 * platform user or department; both collections start empty and hold direct permission grants and
 * role assignments.
 */
namespace Core.Persistence.Entities.Hr;

/// <summary>HR employee, optionally linked to a platform user and a department.</summary>
public class HrEmployeeEntity
{
    public Guid EmployeeUid { get; set; }
    public string? ExternalEmployeeId { get; set; }
    public string FirstName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;
    public Guid? UserUid { get; set; }
    public Guid? DepartmentUid { get; set; }

    public ICollection<HrEmployeePermissionEntity> Permissions { get; set; } = new List<HrEmployeePermissionEntity>();
    public ICollection<HrEmployeeRoleEntity> Roles { get; set; } = new List<HrEmployeeRoleEntity>();
}
