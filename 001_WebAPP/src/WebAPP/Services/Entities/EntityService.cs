namespace WebApp.Services.Entities;

/// <summary>
/// Gives the starting values of an item for an insert form: a new instance when none is passed,
/// active, and dated with the server's date where the item has a Date.
/// </summary>
public class EntityService : IEntityService
{
    private readonly IDataService _dataService;

    public EntityService(IDataService dataService)
    {
        _dataService = dataService;
    }

    public async Task<TItem> GetDefaults<TItem>(TItem item = default)
    {
        item ??= Activator.CreateInstance<TItem>();

        var type = typeof(TItem);
        type.GetProperty("IsActive")?.SetValue(item, true);

        var date = type.GetProperty("Date");
        if (date is not null && (date.PropertyType == typeof(DateTime) || date.PropertyType == typeof(DateTime?)))
        {
            date.SetValue(item, (await _dataService.GetDate()).Date);
        }

        return item;
    }
}
