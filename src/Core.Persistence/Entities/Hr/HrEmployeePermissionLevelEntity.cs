namespace Core.Persistence.Entities.Hr;

/// <summary>Level an employee holds for an RBAC permission code.</summary>
public class HrEmployeePermissionLevelEntity
{
    public Guid EmployeeUid { get; set; }
    public string PermissionCode { get; set; } = string.Empty;
    public int Level { get; set; }
    public string? Description { get; set; }

    public HrEmployeeEntity? Employee { get; set; }
}
