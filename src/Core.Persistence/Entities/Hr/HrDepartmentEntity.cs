namespace Core.Persistence.Entities.Hr;

/// <summary>HR department; DepartmentPath is its materialized path in the department tree.</summary>
public class HrDepartmentEntity
{
    public Guid DepartmentUid { get; set; }
    public string DepartmentName { get; set; } = string.Empty;
    public string DepartmentPath { get; set; } = string.Empty;
}
