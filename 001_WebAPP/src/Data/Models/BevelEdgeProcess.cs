/*
 * Two ways a bevelled edge is made: Straight = 0 and Shape = 1.
 */
namespace Data.Models;

public enum BevelEdgeProcess
{
    Straight,
    Shape
}
