/*
 * Steps of a glass order, plus Delivered and NotApplicable states.
 */
namespace WebApp.Support.Enums;

public enum ProcessOrders
{
    Cut,
    FlatEdge,
    BevelEdge,
    Process,
    Tempered,
    Laminate,
    Duovent,
    FrostedGlass,
    Delivery,
    Delivered,
    NotApplicable
}
