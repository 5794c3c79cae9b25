/*
 * A process error: its date, order id, concept and process numbers, the employee involved (by id
 * and optional record), and annotations.
 */
using Data.Models.Base;

namespace Data.Models;

public class ProcessError : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime? Date { get; set; }
    public int? OrderId { get; set; }
    public int? Concept { get; set; }
    public int? Process { get; set; }
    public int? EmployeeId { get; set; }
    public Employee? Employee { get; set; }
    public string? Annotations { get; set; }
}
