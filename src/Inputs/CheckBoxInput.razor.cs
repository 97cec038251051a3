/*
 * Renders a checkbox bound to a bool, disabled when ReadOnly. A change parses the event value,
 * binds it, then runs the change hooks followed by the input hooks, since a checkbox raises only
 * this one event.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;
public class CheckBoxInput : AComponentBase<bool>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "checkbox");
        builder.AddAttribute(2, "class", Class + " " + (ReadOnly ? "disabled" : ""));
        builder.AddAttribute(3, "value", BoundValue);
        builder.AddAttribute(4, "checked", BoundValue);
        builder.AddAttribute(5, "disabled", ReadOnly);
        builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeEvent));
        builder.AddAttribute(7, "style", Style);
        builder.CloseElement();
    }

    public async Task OnChangeEvent(ChangeEventArgs arg)
    {
        // Blank text binds false. Otherwise bool.TryParse decides, and text it rejects also binds
        // false: "True" gives true, while "on" gives false.
        string changedValue = arg?.Value?.ToString()!;
        if (string.IsNullOrWhiteSpace(changedValue))
            BoundValue = false;
        else
        {
            bool.TryParse(changedValue, out var val);
            BoundValue = val;
        }
        
        OnChange?.Invoke();
        if (OnChangeAsync != null)
        {
            await OnChangeAsync();
        }
        
        OnInput?.Invoke();
        if (OnInputAsync != null)
        {
            await OnInputAsync();
        }
    }
}
