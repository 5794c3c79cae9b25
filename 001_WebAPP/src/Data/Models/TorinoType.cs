namespace Data.Models;

/// <summary>
/// The kit kinds of the price-with-kit list; the price code reads 2 for Rio Bravo, 3 and 4 for Libra
/// and 5 for Acuario.
/// </summary>
public enum TorinoType
{
    AcuarioDiamante = 1,
    RioBravo = 2,
    LibraTorino = 3,
    AcuarioEscuadra = 4,
    AcuarioTorino = 5
}
