// Stand-in for Blazored.FluentValidation.FluentValidationValidator: validates the cascaded EditContext's model
// with the given Validator, or else with the IValidator<TModel> registered in DI, on submit and on each field change.
using FluentValidation;
using FluentValidation.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation;

public class FluentValidationValidator : ComponentBase, IDisposable
{
    private ValidationMessageStore? _messages;
    private EditContext? _subscribed;

    [Inject] private IServiceProvider ServiceProvider { get; set; } = default!;

    [CascadingParameter] private EditContext? CurrentEditContext { get; set; }

    [Parameter] public IValidator? Validator { get; set; }

    /// <summary>When false, a model without a validator in DI is validated by the first loaded validator class for its type.</summary>
    [Parameter] public bool DisableAssemblyScanning { get; set; }

    protected override void OnParametersSet()
    {
        if (CurrentEditContext is null)
        {
            throw new InvalidOperationException($"{nameof(FluentValidationValidator)} requires a cascading parameter of type {nameof(EditContext)}.");
        }

        if (_subscribed == CurrentEditContext)
        {
            return;
        }

        Unsubscribe();
        _subscribed = CurrentEditContext;
        _messages = new ValidationMessageStore(CurrentEditContext);
        CurrentEditContext.OnValidationRequested += ValidationRequested;
        CurrentEditContext.OnFieldChanged += FieldChanged;
    }

    private IValidator? GetValidator(object model)
    {
        var type = typeof(IValidator<>).MakeGenericType(model.GetType());
        return Validator ?? ServiceProvider.GetService(type) as IValidator ?? (DisableAssemblyScanning ? null : Scan(type));
    }

    private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Type?> Scanned = new();

    private static IValidator? Scan(Type validatorType)
    {
        var found = Scanned.GetOrAdd(validatorType, v => AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => !a.IsDynamic)
            .SelectMany(a =>
            {
                try
                {
                    return a.GetExportedTypes();
                }
                catch (Exception)
                {
                    return Type.EmptyTypes;
                }
            })
            .FirstOrDefault(t => t is { IsAbstract: false, IsGenericTypeDefinition: false } && v.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null));
        return found is null ? null : (IValidator)Activator.CreateInstance(found)!;
    }

    private void ValidationRequested(object? sender, ValidationRequestedEventArgs e)
    {
        var context = _subscribed!;
        var validator = GetValidator(context.Model);
        _messages!.Clear();

        if (validator is not null)
        {
            var result = validator.Validate(new ValidationContext<object>(context.Model));
            foreach (var error in result.Errors)
            {
                _messages.Add(ToFieldIdentifier(context.Model, error.PropertyName), error.ErrorMessage);
            }
        }

        context.NotifyValidationStateChanged();
    }

    private void FieldChanged(object? sender, FieldChangedEventArgs e)
    {
        var context = _subscribed!;
        var field = e.FieldIdentifier;
        var validator = GetValidator(context.Model);
        _messages!.Clear(field);

        if (validator is not null)
        {
            // Only the rules of the changed property run; nested models are matched by their own property name.
            var selector = new MemberNameValidatorSelector(new[] { field.FieldName });
            var result = validator.Validate(new ValidationContext<object>(context.Model, new PropertyChain(), selector));
            foreach (var error in result.Errors)
            {
                var id = ToFieldIdentifier(context.Model, error.PropertyName);
                if (id.Equals(field))
                {
                    _messages.Add(id, error.ErrorMessage);
                }
            }
        }

        context.NotifyValidationStateChanged();
    }

    /// <summary>Turns a property path such as "Customer.Name" or "Items[2].Quantity" into the field it names.</summary>
    private static FieldIdentifier ToFieldIdentifier(object model, string propertyPath)
    {
        var owner = model;
        var parts = propertyPath.Split('.');

        for (var i = 0; i < parts.Length - 1 && owner is not null; i++)
        {
            owner = GetMember(owner, parts[i]);
        }

        return new FieldIdentifier(owner ?? model, parts[^1].Split('[')[0]);
    }

    private static object? GetMember(object owner, string part)
    {
        var bracket = part.IndexOf('[');
        var name = bracket < 0 ? part : part[..bracket];
        var value = owner.GetType().GetProperty(name)?.GetValue(owner);

        if (bracket >= 0 && value is System.Collections.IEnumerable items && int.TryParse(part[(bracket + 1)..^1], out var index))
        {
            return items.Cast<object>().ElementAtOrDefault(index);
        }

        return value;
    }

    private void Unsubscribe()
    {
        if (_subscribed is null)
        {
            return;
        }

        _subscribed.OnValidationRequested -= ValidationRequested;
        _subscribed.OnFieldChanged -= FieldChanged;
        _messages?.Clear();
        _subscribed = null;
    }

    public void Dispose() => Unsubscribe();
}
