/*
 * Conversion and lookup helpers in the shared Extensions partial class. They map a TemperedOption
 * to a TabType and to a SystemType, pick a price from a TemperedPrice by price type and template
 * flag, and turn an int into a SystemType or degrees into radians. Both enum mappings are switch
 * expressions that throw ArgumentOutOfRangeException for a value without an arm, so a new
 * TemperedOption member needs an arm in each.
 */
using System.Linq.Expressions;
using System.Text.Json.Serialization;
using Data.Models;
using Data.Support.Enums;
using Microsoft.Extensions.Localization;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Advanced;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using Havit.Blazor.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using PriceTypeNoProcess = WebApp.Support.Enums.PriceTypeNoProcess;

namespace WebApp.Support.Extensions;

/// <summary>
/// Represents a collection of extension methods for various types in the WebApp.Support.Extensions namespace.
/// </summary>
public static partial class Extensions
{
    private static float Radians(int degrees)
    {
        // Multiplies and divides in double and casts to float once at the end. For example, 90
        // gives about 1.5708f and 180 gives about 3.1416f.
        return (float)(degrees * Math.PI / 180d);
    }

    /// <summary>
    /// Converts an integer value to the corresponding SystemType enum.
    /// </summary>
    /// <param name="value">The integer value to be converted.</param>
    /// <returns>The SystemType enum value corresponding to the given integer value.</returns>
    /// <seealso cref="SystemType"/>
    public static SystemType ToSystemType(this int value)
    {
        return To<SystemType>(value);
    }

	/// <summary>
	/// Each option maps to the TabType of the same name except Processed, which goes to
	/// ProcessTempered, and Templates, which goes to TemperedTemplates.
	/// </summary>
	public static Support.Enums.TabType ToTabType(this Support.Enums.TemperedOption value)
    {
        return value switch
        {
            Support.Enums.TemperedOption.FlatEdge => Support.Enums.TabType.FlatEdge,
            Support.Enums.TemperedOption.SeamedEdge => Support.Enums.TabType.SeamedEdge,
            Support.Enums.TemperedOption.Processed => Support.Enums.TabType.ProcessTempered,
            Support.Enums.TemperedOption.Templates => Support.Enums.TabType.TemperedTemplates,
            Support.Enums.TemperedOption.Folding => Support.Enums.TabType.Folding,
            Support.Enums.TemperedOption.Bacalar => Support.Enums.TabType.Bacalar,
            Support.Enums.TemperedOption.Cozumel => Support.Enums.TabType.Cozumel,
            Support.Enums.TemperedOption.Oaxaca => Support.Enums.TabType.Oaxaca,
            Support.Enums.TemperedOption.RioBravo => Support.Enums.TabType.RioBravo,
            Support.Enums.TemperedOption.Huatulco => Support.Enums.TabType.Huatulco,
            Support.Enums.TemperedOption.Chetumal => Support.Enums.TabType.Chetumal,
            Support.Enums.TemperedOption.Libra => Support.Enums.TabType.Libra,
            Support.Enums.TemperedOption.Acuario => Support.Enums.TabType.Acuario,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }
    
	/// <summary>
	/// FlatEdge, SeamedEdge, Processed and Templates all map to SystemType.Tempered, so SystemType
	/// alone cannot tell them apart. The other options map by name.
	/// </summary>
	public static SystemType ToSystemType(this Support.Enums.TemperedOption value)
    {
        return value switch
        {
            Support.Enums.TemperedOption.FlatEdge or 
                Support.Enums.TemperedOption.SeamedEdge or 
                Support.Enums.TemperedOption.Processed or 
                Support.Enums.TemperedOption.Templates => SystemType.Tempered,
            Support.Enums.TemperedOption.Folding => SystemType.Folding,
            Support.Enums.TemperedOption.Bacalar => SystemType.Bacalar,
            Support.Enums.TemperedOption.Cozumel => SystemType.Cozumel,
            Support.Enums.TemperedOption.Oaxaca => SystemType.Oaxaca,
            Support.Enums.TemperedOption.RioBravo => SystemType.RioBravo,
            Support.Enums.TemperedOption.Huatulco => SystemType.Huatulco,
            Support.Enums.TemperedOption.Chetumal => SystemType.Chetumal,
            Support.Enums.TemperedOption.Libra => SystemType.Libra,
            Support.Enums.TemperedOption.Acuario => SystemType.Acuario,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }
    
	/// <summary>
	/// Factory, Public and Foreign select field 1, 2 or 3, and template chooses TemplatePrice over
	/// NormalPrice. For example, Public with template true reads TemplatePrice2; any other price
	/// type throws.
	/// </summary>
	public static float GetPrice(this TemperedPrice value, PriceTypeNoProcess priceType, bool template = false)
    {
        var tempPrice = priceType switch
        {
            PriceTypeNoProcess.Factory => template ? value.TemplatePrice1 : value.NormalPrice1,
            PriceTypeNoProcess.Public => template ? value.TemplatePrice2 : value.NormalPrice2,
            PriceTypeNoProcess.Foreign => template ? value.TemplatePrice3 : value.NormalPrice3,
            _ => throw new ArgumentOutOfRangeException(nameof(priceType), priceType, null)
        };

        // The chosen field is nullable, and a null price throws InvalidOperationException with no
        // message rather than yielding a value.
        return tempPrice ?? throw new InvalidOperationException();
    }
}
