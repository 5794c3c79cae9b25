/*
 * Remark values: None = 0 and Hall = 1.
 */
namespace Data.Support.Enums;

public enum SystemRemark
{
    None,
    Hall
}
