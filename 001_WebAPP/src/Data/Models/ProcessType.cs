/*
 * Two process kinds: Straigth = 0 and Shape = 1.
 */
namespace Data.Models;

public enum ProcessType
{
    Straigth,
    Shape
}
