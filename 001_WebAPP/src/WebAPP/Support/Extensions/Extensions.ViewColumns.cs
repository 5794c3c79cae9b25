/*
 * Turns view-model rows into display strings for table columns, and builds the ordered list of
 * production stages an order goes through. Selector dispatches on the runtime type of the row and
 * then on the requested property name. Money columns go through ToCurrency, dates through
 * short-date formatting and sizes through ToDimensions. Any column not named explicitly falls back
 * to GetPropertyValue. The LinearMeasure helpers build localized unit suffixes that Selector uses
 * for thickness specs, and LineBreak.Value maps a break kind to its literal text. Every
 * GetProcessList overload returns stages in the order they run, starting with Cut and ending with
 * Delivery then Delivered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data;
using Data.Models;
using Data.Views;
using Data.Views.Base;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using static System.Text.RegularExpressions.Regex;
using Type = System.Type;
using ProcessOrder = WebApp.Support.Enums.ProcessOrder;

namespace WebApp.Support.Extensions;

public static partial class Extensions
{
	//Devuelve el contenido de una columna
	public static string Selector( this IViewModel value, string propertyName, ILocalizer localizer )
	{
		// The property name is first passed through MapProperty on the row. When the row is null
		// or the mapping yields null, the original name is kept, so map is never null when
		// IsLocalizableForeignKey runs.
		var map = value != null
			? value.MapProperty( propertyName )
			: null;

		map ??= propertyName;

		// Only the out value is used here. It is handed to every GetPropertyValue fallback, while
		// the explicit arms below format their columns without it.
		IsLocalizableForeignKey( out Type enumType, map );

		// Cases are tried top to bottom and the first matching type pattern wins. Type patterns
		// never match null, so a null row reaches case null.
		switch ( value )
		{
			//Cliente
			case CustomerReportView customer:
				// Each arm matches by nameof, which gives just the member name, so the comparison
				// is against plain strings such as "Total". Any other column drops to
				// GetPropertyValue.
				return propertyName switch
				{
					nameof( CustomerReportView.Total ) => customer.Total.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Colocado
			case GlassFittingView item:
				return propertyName switch
				{
					nameof( GlassFittingView.PriceWithGlass ) => item.PriceWithGlass.ToCurrency( localizer ),

					nameof( GlassFittingView.PriceWithoutGlass ) => item.PriceWithoutGlass.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Colocado lista de precio
			case GlassFittingPriceView item:
				return propertyName switch
				{
					nameof( GlassFittingPriceView.Price ) => item.Price.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Reporte de colocados
			case GlassFittingReportView item:
				// The d format is the current culture's short date, so the time part is dropped.
				return propertyName switch
				{
					nameof( GlassFittingReportView.Date ) => $"{item.Date:d}",

					nameof( GlassFittingReportView.Price ) => item.Price.ToCurrency( localizer ),

					nameof( GlassFittingReportView.Total ) => item.Total.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Cristal
			case GlassSheetView item:
				// Specs joins the glass type, Separator and the thickness with the short MM label,
				// e.g. thickness 6 ends in "6" plus that label. A null thickness leaves only the
				// type and separator.
				return propertyName switch
				{
					nameof( GlassSheetView.Dimensions ) => ToDimensions( (item.Width, item.Height), LinearMeasure.M, localizer ),

					nameof( GlassSheetView.Specs ) => $"{item.Type}{Separator}{LinearMeasure.MM.FromValue( localizer, item.Thickness )}",

					nameof( GlassSheetView.Price ) => item.Price.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Notas de venta y Adeudos
			case NoteView item:
				return propertyName switch
				{
					nameof( NoteView.Date ) => $"{item.Date:d}",

					nameof( NoteView.Total ) => item.Total.ToCurrency( localizer ),

					nameof( NoteView.Balance ) => item.Balance.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Pedidos de cortar a medida
			case OrderCutToSizeDetailsView item:
				// Id shows the base concept code, a bar, and the localized Concept column obtained
				// by calling Selector again on the same row. PriorityDate adds hour and minute
				// only for high priority, e.g. a high-priority order at 14:05 shows the short date
				// then " | 14:05". Here nameof yields "PriorityDate" whichever view type it names.
				return propertyName switch
				{
					nameof( OrderCutToSizeDetailsView.Id ) => $"{ToBaseConcept( item.Concept.To<SaleConcept>(), item.Id )} | {item.Selector( nameof( OrderCutToSizeDetailsView.Concept ), localizer )}",

					nameof( OrderGlassSheetDetailsView.PriorityDate ) => $"{item.PriorityDate:d}{( item.Priority.To<PriorityType>() == PriorityType.High ? $" | {item.PriorityDate:HH}:{item.PriorityDate:mm}" : string.Empty )}",

					nameof( OrderCutToSizeDetailsView.Specs ) => item.GetSpecs( localizer ),

					nameof( OrderCutToSizeDetailsView.Dimensions ) => ToDimensions( (item.Width, item.Height), LinearMeasure.CM, localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Pedidos de cristal
			case OrderGlassSheetDetailsView item:
				return propertyName switch
				{
					nameof( OrderGlassSheetDetailsView.Id ) => $"{ToBaseConcept( item.Concept.To<SaleConcept>(), item.Id )} | {item.Selector( nameof( OrderGlassSheetDetailsView.Concept ), localizer )}",

					nameof( OrderGlassSheetDetailsView.PriorityDate ) => $"{item.PriorityDate:d}{( item.Priority.To<PriorityType>() == PriorityType.High ? $" | {item.PriorityDate:HH}:{item.PriorityDate:mm}" : string.Empty )}",

					nameof( OrderGlassSheetDetailsView.Specs ) => item.GetSpecs( localizer ),

					nameof( OrderGlassSheetDetailsView.Dimensions ) => ToDimensions( (item.Width, item.Height), LinearMeasure.M, localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Pedidos de medida
			case OrderMeasureDetailsView item:
				// Measure and cut-to-size dimensions are shown in CM, whereas sheet orders use M.
				// MeasureType is localized through its ToString(localizer, true) overload.
				return propertyName switch
				{
					nameof( OrderMeasureDetailsView.Id ) => $"{ToBaseConcept( item.Concept.To<SaleConcept>(), item.Id )} | {item.Selector( nameof( OrderMeasureDetailsView.Concept ), localizer )}",

					nameof( OrderMeasureDetailsView.PriorityDate ) => $"{item.PriorityDate:d}{( item.Priority.To<PriorityType>() == PriorityType.High ? $" | {item.PriorityDate:HH}:{item.PriorityDate:mm}" : string.Empty )}",

					nameof( OrderMeasureDetailsView.MeasureType ) => item.MeasureType.To<MeasureType>().ToString( localizer, true ),

					nameof( OrderMeasureDetailsView.Specs ) => item.GetSpecs( localizer ),

					nameof( OrderMeasureDetailsView.Dimensions ) => ToDimensions( (item.Width, item.Height), LinearMeasure.CM, localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Pedido de colocado
			case OrderGlassFittingView item:
				return propertyName switch
				{
					nameof( OrderGlassFittingView.Date ) => $"{item.Date:d}",

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Historial de trabajos
			case OrderProcessView item:
				// Here Specs shows the base concept code alone. Id appends the localized process
				// status rather than the concept.
				return propertyName switch
				{
					nameof( OrderProcessView.Id ) => $"{ToBaseConcept( item.Concept.To<SaleConcept>(), item.Id )} | {item.Status.To<ProcessOrder>().ToString( localizer, true )}",

					nameof( OrderProcessView.Specs ) => ToBaseConcept( item.Concept.To<SaleConcept>(), item.Id ),

					nameof( OrderProcessView.Date ) => $"{item.Date:d}{( item.Priority.To<PriorityType>() == PriorityType.High ? $" | {item.Date:HH}:{item.Date:mm}" : string.Empty )}",

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Resumen de estado de cuenta
			case StatementView item:
				return propertyName switch
				{
					nameof( StatementView.Date ) => $"{item.Date:d}",

					nameof( StatementView.Total ) => item.Total.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Estado de cuenta administrador
			case StatementAllView item:
				// Concept and Specs are built by GetConcepts and GetSpecs from the whole row
				// rather than from one property.
				return propertyName switch
				{
					nameof( StatementAllView.Date ) => $"{item.Date:d}",

					nameof( StatementAllView.Concept ) => GetConcepts( item, localizer ),

					nameof( StatementAllView.GlassFittingTotal ) => item.GlassFittingTotal.ToCurrency( localizer ),

					nameof( StatementAllView.Specs ) => GetSpecs( item, localizer ),

					nameof( StatementAllView.PriorityTotal ) => item.PriorityTotal.ToCurrency( localizer ),

					nameof( StatementAllView.FreightTotal ) => item.FreightTotal.ToCurrency( localizer ),

					nameof( StatementAllView.Total ) => item.Total.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Estado de cuenta ingresos diario
			case StatementDateView item:
				return propertyName switch
				{
					nameof( StatementDateView.Date ) => $"{item.Date:d}",

					nameof( StatementDateView.Cash ) => item.Cash.ToCurrency( localizer ),

					nameof( StatementDateView.Card ) => item.Card.ToCurrency( localizer ),

					nameof( StatementDateView.WireTransfer ) => item.WireTransfer.ToCurrency( localizer ),

					nameof( StatementDateView.Oxxo ) => item.Oxxo.ToCurrency( localizer ),

					nameof( StatementDateView.Platform ) => item.Platform.ToCurrency( localizer ),

					nameof( StatementDateView.BankCheck ) => item.BankCheck.ToCurrency( localizer ),

					nameof( StatementDateView.PositiveBalance ) => item.PositiveBalance.ToCurrency( localizer ),

					nameof( StatementDateView.Total ) => item.Total.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Nómina
			case PayrollView item:
				return propertyName switch
				{
					nameof( PayrollView.Period ) => $"{item.StartDate:d} - {item.EndDate:d}",

					nameof( PayrollView.Total ) => item.Total.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Reporte de nómina
			case PayrollPeriodView item:
				return propertyName switch
				{
					nameof( PayrollView.Period ) => $"{item.StartDate:d} - {item.EndDate:d}",

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Errores de procesos
			case ProcessErrorReportView item:
				// A missing OrderId is passed to ToBaseConcept as -1.
				return propertyName switch
				{
					nameof( ProcessErrorReportView.Date ) => $"{item.Date:d}",

					nameof( ProcessErrorReportView.OrderId ) => ToBaseConcept( item.Concept.To<SaleConcept>(), item.OrderId ?? -1 ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			//Lista de precios de templado
			case TemperedPriceView item:
				return propertyName switch
				{
					nameof( TemperedPriceView.Specs ) => $"{item.Type}{Separator}{LinearMeasure.MM.FromValue( localizer, item.Thickness )}",

					nameof( TemperedPriceView.NormalPrice1 ) => item.NormalPrice1.ToCurrency( localizer ),

					nameof( TemperedPriceView.TemplatePrice1 ) => item.TemplatePrice1.ToCurrency( localizer ),

					nameof( TemperedPriceView.NormalPrice2 ) => item.NormalPrice2.ToCurrency( localizer ),

					nameof( TemperedPriceView.TemplatePrice2 ) => item.TemplatePrice2.ToCurrency( localizer ),

					nameof( TemperedPriceView.NormalPrice3 ) => item.NormalPrice3.ToCurrency( localizer ),

					nameof( TemperedPriceView.TemplatePrice3 ) => item.TemplatePrice3.ToCurrency( localizer ),

					_ => GetPropertyValue( value, propertyName, localizer, enumType )
				};

			case null:
				// Reached only for a null row; the shared Not_Applicable text is returned for
				// every column.
				return localizer.Shared[ "Not_Applicable" ];

			default:
				// Any other view type gets the generic lookup for every column.
				return GetPropertyValue( value, propertyName, localizer, enumType );
		}
	}

	/// <summary>
	/// Builds the stage list from the order's options. Each stage appears at most once, and
	/// FlatEdge is always placed before Process.
	/// </summary>
	public static IEnumerable<ProcessOrder> GetProcessList( this OrderCutToSizeDetailsView value )
	{
		var result = new List<ProcessOrder>
		{
			ProcessOrder.Cut
		};

		var concept = value.Concept.To<SaleConcept>();

		// Any perforation, drilling, corner, seam or processed flag adds the Process stage. For
		// the two tempered concepts checked next, it also adds FlatEdge ahead of it.
		if ( value.PerforationNumber.HasValue ||
			 value.DrillingType.HasValue ||
			 value.CornerType.HasValue ||
			 value.SeamedEdge ||
			 value.Processed )
		{
			if ( concept is SaleConcept.FlatEdgeTempered or SaleConcept.ProcessTempered )
				result.Add( ProcessOrder.FlatEdge );

			result.Add( ProcessOrder.Process );
		}

		// A flat edge not yet added is inserted just before Process, or appended when there is no
		// Process. Example: SeamedEdge with concept SeamedEdgeTempered gives Cut, Process, so
		// FlatEdge goes in at index 1: Cut, FlatEdge, Process. With no process options the list is
		// just Cut, and FlatEdge is appended at index 1.
		if ( value.FlatEdge )
		{
			if ( !result.Any( i => i.Equals( ProcessOrder.FlatEdge ) ) )
			{
				var processIndex = result.IndexOf( ProcessOrder.Process );
				result.Insert( processIndex < 0 ? result.Count : processIndex, ProcessOrder.FlatEdge );
			}
		}

		// Bevel edge follows the edging and processing stages.
		if ( value.BevelEdgeType.HasValue )
			result.Add( ProcessOrder.BevelEdge );

		// Tempering is added only for these concepts, after all edge and process work.
		if ( concept is
			SaleConcept.SeamedEdgeTempered or
			SaleConcept.FlatEdgeTempered or
			SaleConcept.ProcessTempered or
			SaleConcept.LaminateTempered or
			SaleConcept.DuoventTempered or
			SaleConcept.TemplateTempered )
			result.Add( ProcessOrder.Tempered );

		// Frosting comes after tempering, triggered by either a frosted glass type or a design.
		if ( value.FrostedGlassType.HasValue || value.Design )
			result.Add( ProcessOrder.FrostedGlass );

		result.Add( ProcessOrder.Delivery );

		result.Add( ProcessOrder.Delivered );

		return result;
	}

	/// <summary>
	/// Route for the case with no options: just Cut, Delivery and Delivered.
	/// </summary>
	public static IEnumerable<ProcessOrder> GetProcessList()
	{
		return new List<ProcessOrder>
		{
			ProcessOrder.Cut,
			ProcessOrder.Delivery,
			ProcessOrder.Delivered
		};
	}

	/// <summary>
	/// Measure orders always include FlatEdge, Process and Tempered regardless of their options;
	/// only FrostedGlass depends on the row.
	/// </summary>
	public static IEnumerable<ProcessOrder> GetProcessList( this OrderMeasureDetailsView value )
	{
		var result = new List<ProcessOrder>
		{
			ProcessOrder.Cut
		};

		result.Add( ProcessOrder.FlatEdge );

		result.Add( ProcessOrder.Process );

		result.Add( ProcessOrder.Tempered );

		if ( value.FrostedGlassType.HasValue || value.Design )
			result.Add( ProcessOrder.FrostedGlass );

		result.Add( ProcessOrder.Delivery );

		result.Add( ProcessOrder.Delivered );

		return result;
	}

	public static string ToString( this LinearMeasure value, ILocalizer localizer, bool shortName = false )
	{
		// The localizer key is the name from GetName, with "-Short" appended for the short form,
		// looked up in the Enum resource group.
		return localizer.Enum[ $"{value.GetName( true, false )}{( shortName ? "-Short" : string.Empty )}" ];
	}

	public static string FromValue( this LinearMeasure linearMeasure, ILocalizer localizer, int? value )
	{
		// A null value yields an empty string, not a bare unit. Otherwise the number is followed
		// directly by the short unit with no space, e.g. 6 with MM gives "6" then the short MM
		// text.
		return value.HasValue
			? $"{value}{linearMeasure.ToString( localizer, true )}"
			: string.Empty;
	}

	public static string FromValue( this LinearMeasure linearMeasure, ILocalizer localizer, float? value )
	{
		// Same as the int overload; interpolation formats the float with the current culture's
		// decimal separator.
		return value.HasValue
			? $"{value}{linearMeasure.ToString( localizer, true )}"
			: string.Empty;
	}

	public static string Value( this LineBreak value )
	{
		// Zpl and Empty both map to an empty string; any value outside the listed members throws
		// ArgumentOutOfRangeException.
		return value switch
		{
			LineBreak.Empty => string.Empty,
			LineBreak.Lf => "\n",
			LineBreak.Br => "<br>",
			LineBreak.Zpl => string.Empty,
			_ => throw new ArgumentOutOfRangeException( nameof( value ), value, null )
		};
	}
}
