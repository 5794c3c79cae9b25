/*
 * Tempered work kinds: SeamedEdge, FlatEdge and ProcessedTempered, numbered 0 to 2.
 */
namespace Data.Models;

public enum TemperedProcess
{
    SeamedEdge,
    FlatEdge,
    ProcessedTempered
}
