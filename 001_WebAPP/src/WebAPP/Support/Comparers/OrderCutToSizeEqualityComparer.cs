/*
 * Compares two OrderCutToSize records on their content fields only, using an ObjectsComparer
 * instance that skips identity, pricing, quantity, status and visibility members. Each Equals call
 * that runs the comparer stores the differences it found, so Differences reflects the most recent
 * comparison.
 */
using Microsoft.AspNetCore.Components;
using ObjectsComparer;
using Data.Models;

namespace WebApp.Support.Comparers;

public class OrderCutToSizeEqualityComparer : IEqualityComparer<OrderCutToSize> 
{
    private readonly ObjectsComparer.Comparer<OrderCutToSize> _comparer;
    
    /// <summary>
    /// Every Equals call that reaches the comparer overwrites this, so it holds only the last
    /// pair's differences.
    /// </summary>
    public IEnumerable<Difference> Differences { get; set; } = default!;
    
    public OrderCutToSizeEqualityComparer() 
    {
        _comparer = new ObjectsComparer.Comparer<OrderCutToSize>();
        
        _comparer.IgnoreMember(nameof(OrderCutToSize.Guid));
        _comparer.IgnoreMember(nameof(OrderCutToSize.Quantity));
        _comparer.IgnoreMember(nameof(OrderCutToSize.Subtotal));
        _comparer.IgnoreMember(nameof(OrderCutToSize.Total));
        _comparer.IgnoreMember(nameof(OrderCutToSize.ItemStatus));
        _comparer.IgnoreMember(nameof(OrderCutToSize.Visibility));
        _comparer.IgnoreMember(nameof(OrderCutToSize.IsActive));
        _comparer.IgnoreMember(nameof(OrderCutToSize.IsEditable));
        _comparer.IgnoreMember(nameof(OrderCutToSize.Id));
        _comparer.IgnoreMember(nameof(OrderCutToSize.NoteId));
        _comparer.IgnoreMember(nameof(OrderCutToSize.FlatType));
    }
    
    public bool Equals(OrderCutToSize? x, OrderCutToSize? y) 
    {
        // When either side is null the comparer is skipped, and Differences keeps its previous
        // value.
        if (x == null || y == null) return true;

        var equals = _comparer.Compare(x, y, out var differences);
        Differences = differences;
        
        return equals;
    }

    public int GetHashCode(OrderCutToSize obj) 
    {
        return 0;
    }
}
