namespace WebApp.Support.Enums;

#region FinisherMeasure

/// <summary>
/// Whether a disaggregated measure value applies to finished measures or to gap measures.
/// </summary>
public enum FinisherMeasure
{
    Finished,
    Gap
}
#endregion
