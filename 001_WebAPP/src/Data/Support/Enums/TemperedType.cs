/*
 * Three tempered kinds, with default values SeamedEdge 0, FlatEdge 1 and Process 2.
 */
namespace Data.Support.Enums;

public enum TemperedType
{
    SeamedEdge,
    FlatEdge,
    Process
}
