/*
 * Grid component over GlassSpecs rows that copies the selected grid row into ModelItem.
 */
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Extensions;

namespace WebApp.Components.Price;

public partial class CutToSizePrices : GridComponent<GlassSpecs, GlassSpecs>
{
    private void OnSelectedDataItemChanged(GlassSpecs? glassSpecs)
    {
        if (glassSpecs == null)
        {
            ModelItem = null;
        }
        
        // This also runs after the null branch, so a cleared selection still leaves ModelItem
        // null.
        ModelItem = glassSpecs;
    }
}
