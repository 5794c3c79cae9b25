namespace Data.Models;

public enum TorinoType
{
    AcuarioDiamante = 1,
    RioBravo = 2,
    LibraTorino = 3,
    AcuarioEscuadra = 4,
    AcuarioTorino = 5
}
