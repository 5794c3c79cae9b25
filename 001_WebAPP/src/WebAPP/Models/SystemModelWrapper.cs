/*
 * Pairs a SystemModelC with an optional OrderMeasure, per-label measure values and a
 * FinishedMeasure flag.
 */
using Data.Models;
using Data.Support.Systems;

namespace WebApp.Models;

public class SystemModelWrapper
{
    public OrderMeasure? MeasureModel { get; set; }
    public SystemModelC SystemModel { get; set; } = null!;
    public List<KeyValuePair<int, float?>>? LabelSystemsMeasure { get; set; } = null!;
    public bool FinishedMeasure { get; set; }
}
