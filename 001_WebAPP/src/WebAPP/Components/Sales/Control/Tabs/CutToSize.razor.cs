/*
 * Holds the tab's modal references, the shared price type and the option models that the laminate
 * and duovent choice dialogs edit.
 */
using System.Collections.Generic;
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Validation;

namespace WebApp.Components.Sales.Control.Tabs;

public partial class CutToSize
{
    #region Parameters

    private HxModal _modalGlassSpecs;
    private HxModal _modalGlassDimensions;
    private HxModal _modalBevel;
    private HxModal _modalLaminate;
    private HxModal _modalDuovent;
    private HxModal _modalFrostedGlass;
    private HxModal _modalExtras;
    private HxModal _modalSeparation;
    private HxModal _modalStatus;

    /// <summary>
    /// Price type shared by the concept's items. It is read in OnInitializedAsync, written by
    /// OnPriceTypeChanged and copied into new rows by AddToList.
    /// </summary>
    private int _priceType;

    private class Laminate
    {
        public int Option { get; set; }
    }

    private readonly Laminate _laminateModel = new();

    private class Duovent
    {
        public int Option { get; set; }
    }

    private readonly Duovent _duoventModel = new();
    
    private readonly List<int> _corner = new() { 1, 2, 3, 4 };

    #endregion
}
