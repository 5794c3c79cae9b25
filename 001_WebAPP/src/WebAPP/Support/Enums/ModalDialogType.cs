/*
 * Kinds of modal dialog, with Unknown as a fallback value.
 */
namespace WebApp.Support.Enums;

public enum ModalDialogType
{
    Delete,
    DeleteOrder,
    DeleteSaleNote,
    Clear,
    Date,
    SaleReview,
    SignOut,
    Printing,
    Unknown
}
