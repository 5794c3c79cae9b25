namespace WebApp.Support.Enums;

#region TemperedOption

/// <summary>
/// Options offered as cards on the tempered tab of a sale, in the order the cards are shown.
/// </summary>
public enum TemperedOption
{
    FlatEdge,
    SeamedEdge,
    Processed,
    Templates,
    Folding,
    Bacalar,
    Oaxaca,
    Cozumel,
    RioBravo,
    Huatulco,
    Chetumal,
    Libra,
    Acuario
}
#endregion
