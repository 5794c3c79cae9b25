/*
 * Collects a generated system-model image for each measure order in turn and then prints the note
 * as ZPL or PDF. It also builds short concept labels for order items. The image handler steps
 * through `_measureOrders` by re-entering itself through the pager until the last index, and only
 * then prints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Data.Models;
using Data.Models.Base;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using WebApp.Support.Components.Base;
using WebApp.Models;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Sales.Control.Tabs;

public partial class SaleNote : GridComponent<IOrderModel, IOrderModel>
{
    #region Function - OnSystemModelImageChanged

    /// <summary>
    /// `_measureOrderIndex` selects which entry of `_measureOrders` gets the image, so it must
    /// point at the current order before the generator runs.
    /// </summary>
    private async Task OnSystemModelImageChanged(byte[] image)
    {
        // Without a list there is nothing to store or print, so the call just returns.
        if (_measureOrders == null)
            return;
        _measureOrders[_measureOrderIndex].SystemModelImage = image;
        // These fixed pauses run once per order, so three orders add about 7.05 seconds (3 × 2.35
        // s) before printing.
        await Task.Delay(2000);
        await _modalSystemGenerator.HideAsync();
        await Task.Delay(350);

        // Matches on the exact runtime type `OrderMeasure` and on the wrapper's measure id.
        var orderMeasure = _data.FirstOrDefault(i => i.GetType() == typeof(OrderMeasure) && i.Id == _wrapper.MeasureModel?.Id);

        if (orderMeasure == null)
            throw new InvalidOperationException();

        ((OrderMeasure)Convert.ChangeType(orderMeasure, typeof(OrderMeasure))).Disaggregated = _wrapper.MeasureModel?.Disaggregated;

        // Recursion through OnPagerChangedAsync re-enters this handler, so the print step runs
        // exactly once, after the last index.
        if (_measureOrderIndex < _measureOrders.Count - 1)
        {
            _measureOrderIndex++;
            await OnPagerChangedAsync();
            return;
        }

        (_note ?? Note).MeasureOrders = _measureOrders;
        // The full list is attached to the note before printing, using `_note` if it is set and
        // otherwise `Note`.
        ShowProgress(ProgressReason.Printing);
        // ZPL printing clears the flag and returns early, so it skips the Full-mode cleanup.
        if (_isZpl)
        {
            await ZplService.Print(_note ?? Note);
            _isZpl = false;
            HideProgress();
            return;
        }

        await PdfService.Print(_note ?? Note, PrintOption.Order);
        // In Full mode, the note and grid data are cleared after PDF printing.
        if (Settings.DisplayMode == ComponentDisplayMode.Full)
        {
            _note = null;
            _data = new List<IOrderModel>();
            await NoteCleaned.InvokeAsync();
        }

        HideProgress();
    }

    #endregion

    #region Function - MinimalConcept

    /// <summary>
    /// Falls back to `ModelItem` when no model is given, and passes true to the text helpers only
    /// for an explicit model. A null target yields an empty string. Other types throw, naming
    /// whichever argument was used.
    /// </summary>
    private string MinimalConcept(IOrderModel model = null)
    {
        return (model ?? ModelItem) switch
        {
            OrderCutToSize => (model ?? ModelItem)?.Selector("Concept", Loc).ToLower(model != null) ?? string.Empty,
            OrderGlassFitting => Component.GlassFittings.Singular(Loc, model != null),
            OrderGlassSheet => Component.GlassSheets.Singular(Loc, model != null),
            OrderMeasure => (model ?? ModelItem)?.Selector("Concept", Loc).ToLower(model != null) ?? string.Empty,
            null => string.Empty,
            _ => model == null
                ? throw new ArgumentOutOfRangeException(nameof(ModelItem), ModelItem, null)
                : throw new ArgumentOutOfRangeException(nameof(model), model, null)
        };
    }

    /// <summary>
    /// Always passes false, the same flag the `ModelItem` fallback uses.
    /// </summary>
    private string MinimalConcept(Component component)
    {
        return component.Singular(Loc, false);
    }

    #endregion
}
