/*
 * An empty class with no members, so it stores nothing.
 */
namespace Data.Models;

public class File
{
}
