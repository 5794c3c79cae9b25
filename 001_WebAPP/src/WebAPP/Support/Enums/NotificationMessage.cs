
/*
 * Spanish notification texts attached as StringValue attributes; INotificationService.Show takes
 * one of these members plus title and content parameters, not raw text.
 */
namespace WebApp.Support.Enums;

#region NotificationMessage

/// <summary>
/// NotificationMessage.
/// </summary>
public enum NotificationMessage
{
    #region General

    /// <summary>
    /// Most actions come in a general form and variants naming the note, order or mark, such as
    /// Delete, DeleteNote, DeleteOrder and DeleteOrderMark.
    /// </summary>
    [StringValue("Se ha agregado correctamente.")]
    Add, 

    [StringValue("Se ha agregado correctamente la nota.")]
    AddNote,

    [StringValue("Se ha agregado correctamente el pedido.")]
    AddOrder,

    /// <summary>
    /// Connection reports an established link, not a finished operation.
    /// </summary>
    [StringValue("Se ha establecido la conexión para enviar/recibir información.")]
    Connection,

    [StringValue("Se ha eliminado correctamente.")]
    Delete,

    [StringValue("Se ha eliminado correctamente la nota.")]
    DeleteNote,

    [StringValue("Se ha eliminado correctamente el pedido.")]
    DeleteOrder,

    [StringValue("Se ha eliminado correctamente la marca.")]
    DeleteOrderMark,

    [StringValue("Se ha obtenido correctamente.")]
    Get,

    [StringValue("Se ha procesado el pedido.")]
    ProcessOrder,

    [StringValue("Se ha restablecido correctamente.")]
    Restore,

    [StringValue("Se ha restablecido correctamente el pedido.")]
    RestoreOrder,

    [StringValue("Se ha restablecido correctamente la marca.")]
    RestoreOrderMark,

    [StringValue("Se ha actualizado correctamente.")]
    Update,

    [StringValue("Se ha actualizado correctamente la nota.")]
    UpdateNote,

    [StringValue("Se ha actualizado correctamente el pedido.")]
    UpdateOrder,

    /// <summary>
    /// Unknown is the only text worded as an error.
    /// </summary>
    [StringValue("Se detectó un mensaje de error inesperado.")]
    Unknown,

    #endregion
}
#endregion
