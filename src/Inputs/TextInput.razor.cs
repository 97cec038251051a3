/*
 * Renders a text input whose oninput and onchange events both write the event's value into
 * BoundValue, then run the matching synchronous callback followed by the awaited async one;
 * ReadOnly disables the field.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

/// <summary>
/// Single-line text field; like AreaInput, every keystroke and the change both update the bound
/// value.
/// </summary>
public class TextInput : AComponentBase<string>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "text");
        // With ReadOnly the class gains a disabled suffix for styling; otherwise the value ends
        // with a space.
        builder.AddAttribute(2, "class", Class + " " + (ReadOnly ? "disabled" : ""));
        builder.AddAttribute(3, "style", Style);
        builder.AddAttribute(4, "value", Value);
        builder.AddAttribute(5, "placeholder", Placeholder);
        builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeEvent));
        builder.AddAttribute(7, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputEvent));
        // Blazor leaves out a boolean attribute whose value is false, so disabled appears only
        // while ReadOnly is true.
        builder.AddAttribute(8, "disabled", ReadOnly);
        builder.CloseElement();
    }

    public async Task OnChangeEvent(ChangeEventArgs arg)
    {
        // A null event or a null value sets BoundValue to null instead of throwing.
        BoundValue = arg?.Value?.ToString();
        OnChange?.Invoke();

        if (OnChangeAsync != null)
            await OnChangeAsync();
    }

    private async Task OnInputEvent(ChangeEventArgs arg)
    {
        BoundValue = arg?.Value?.ToString();
        OnInput?.Invoke();

        if (OnInputAsync != null)
            await OnInputAsync();
    }
}
