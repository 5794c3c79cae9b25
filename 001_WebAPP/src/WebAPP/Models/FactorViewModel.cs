/*
 * Holds a single Purpose string as a plain view model with no logic.
 */
using System.Web;

namespace WebApp.Models
{
    public class FactorViewModel
    {
        public string Purpose { get; set; }
    }
}
