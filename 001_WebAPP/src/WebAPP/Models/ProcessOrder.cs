/*
 * Groups an Id, a Note and its orders, all fixed once initialized.
 */
using Data.Models;
using Data.Models.Base;

namespace WebApp.Models;

public class ProcessOrder
{
    public int Id { get; init; }
    public Note Note { get; init; } = null!;
    public List<IOrderModel> Orders { get; init; } = null!;
}
