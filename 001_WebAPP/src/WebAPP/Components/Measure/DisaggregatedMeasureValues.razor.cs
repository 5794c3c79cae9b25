/*
 * Handles two component events: a new system subtype is stored before the grid refreshes, and a
 * selected disaggregated item, null included, becomes ModelItem.
 */
using System.Threading.Tasks;
using Data.Models;

namespace WebApp.Components.Measure;

public partial class DisaggregatedMeasureValues
{
     private int? _systemSubType;
     private SystemModel _systemModel;

     /// <summary>
     /// Both fields take the value before RefreshGrid is awaited.
     /// </summary>
     private async Task OnSystemSubTypeChanged(int? value)
     {
          _systemSubType = value;
          ExternalItemSelected = value;
          await RefreshGrid();
     }

     private void OnSelectedDataItemChanged(Disaggregated disaggregated)
     {
          if (disaggregated is null)
          {
               ModelItem = null;
          }

          ModelItem = disaggregated;
     }
}
