/*
 * A login user. Username and Role are required, and Compare validation rejects a ConfirmPassword
 * that differs from Password.
 */
using System.ComponentModel.DataAnnotations;
using Data.Models.Base;

namespace Data.Models;

public class User : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    [Required]
    public string? Username { get; set; }
    public string? Password { get; set; }
    [Compare(nameof(Password))]
    public string? ConfirmPassword { get; set; }
    [Required]
    public string? Role { get; set; }
}
