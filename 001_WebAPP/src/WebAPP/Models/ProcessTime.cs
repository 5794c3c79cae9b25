/*
 * Holds one integer per processing step, Cut through Delivery, each zero until assigned.
 */
namespace WebApp.Models;

public class ProcessTime
{
    public int Cut { get; set; }
    public int FlatEdge { get; set; }
    public int BevelEdge { get; set; }
    public int Process { get; set; }
    public int Tempered { get; set; }
    public int Laminate { get; set; }
    public int Duovent { get; set; }
    public int FrostedGlass { get; set; }
    public int Delivery { get; set; }
}
