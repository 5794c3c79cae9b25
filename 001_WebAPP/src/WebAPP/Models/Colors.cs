/*
 * Holds two parallel lists of seven CSS color strings: translucent fills in Palette and opaque
 * borders in PaletteBorder, where the same index gives the same hue.
 */
using System.Collections.Generic;

namespace WebApp.Models
{
   public static class Colors
   {
      public static List<string> Palette = new List<string> { "rgba(255, 99, 132, 0.2)", "rgba(255, 159, 64, 0.2)", "rgba(255, 205, 86, 0.2)", "rgba(75, 192, 192, 0.2)", "rgba(54, 162, 235, 0.2)", "rgba(153, 102, 255, 0.2)", "rgba(201, 203, 207, 0.2)" };
      public static readonly List<string> PaletteBorder = new List<string> { "rgb(255, 99, 132)", "rgb(255, 159, 64)", "rgb(255, 205, 86)", "rgb(75, 192, 192)", "rgb(54, 162, 235)", "rgb(153, 102, 255)", "rgb(201, 203, 207)" };
   }
}
