/*
 * Base for the typed input components: it holds the shared parameters and change hooks and routes
 * edits back to the parent. Derived components assign BoundValue from DOM events. Its setter
 * raises ValueChanged instead of storing the value, so a new value shows only once the parent
 * passes it back in as Value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public abstract class AComponentBase<T> : ComponentBase
{
    [Parameter]
    public string? Class { get; set; }
    [Parameter]
    public string? Style { get; set; }
    [Parameter]
    public T? Value { get; set; }
    public T? BoundValue
    {
        get => Value;
        set => ValueChanged.InvokeAsync(value);
    }
    [Parameter]
    public EventCallback<T> ValueChanged { get; set; }
    [Parameter]
    public string? Placeholder { get; set; }

    [Parameter]
    public bool ReadOnly { get; set; }

    [Parameter]
    public OnChangeMethod? OnChange { get; set; }
    public delegate void OnChangeMethod();
    [Parameter]
    public OnChangeMethodAsync? OnChangeAsync { get; set; }
    public delegate Task OnChangeMethodAsync();
    
    [Parameter]
    public OnInputMethod? OnInput { get; set; }
    public delegate void OnInputMethod();
    [Parameter]
    public OnInputMethodAsync? OnInputAsync { get; set; }
    public delegate Task OnInputMethodAsync();

    
    /// <summary>
    /// A new GUID per component instance, fixed for its lifetime.
    /// </summary>
    public string Id { get; } = Guid.NewGuid().ToString();

        
    /// <summary>
    /// Resets to default(T), which is null for nullable numbers and string and false for bool, and
    /// reports that to the parent before rerendering.
    /// </summary>
    public async Task Clear()
    {
        Value = default(T?);
        await ValueChanged.InvokeAsync(Value);
        StateHasChanged();
    }

    /// <summary>
    /// Queues a render, then yields for 1 ms so the render can run before the caller resumes.
    /// </summary>
    public async Task UpdateView()
    {
        StateHasChanged();
        await Task.Delay(1);
    }
}
