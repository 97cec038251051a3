/*
 * Renders a number input with step 1 for a nullable long, matching the int version. Both the input
 * and the change events parse and bind, so the parent sees each keystroke. Blank text binds null,
 * and min and max span the full long range.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;
public class LongInput : AComponentBase<long?>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "number");
        builder.AddAttribute(2, "step", "1");
        builder.AddAttribute(3, "class", Class + " " + (ReadOnly ? "disabled" : ""));
        builder.AddAttribute(4, "value", Value);
        builder.AddAttribute(5, "placeholder", Placeholder);
        builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeEvent));
        builder.AddAttribute(7, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputEvent));
        builder.AddAttribute(8, "disabled", ReadOnly);
        builder.AddAttribute(9, "max", long.MaxValue);
        builder.AddAttribute(10, "min", long.MinValue);
        builder.CloseElement();
    }

    public async Task OnChangeEvent(ChangeEventArgs eventArgs)
    {
        string changedValue = eventArgs?.Value?.ToString()!;
        if (!string.IsNullOrWhiteSpace(changedValue))
        {
            // When parsing fails val stays 0 and 0 is bound: "9999999999" binds as is, but
            // "10000000000000000000", beyond long.MaxValue, binds 0. With NumberStyles.Number and
            // en-US, "1,234" binds 1234 and "5.0" binds 5.
            Int64.TryParse(changedValue,NumberStyles.Number,CultureInfo.GetCultureInfo("en-US"),  out var val);
            BoundValue = val;
        }
        else
            BoundValue = null;

        OnChange?.Invoke();
        if (OnChangeAsync != null)
        {
            await OnChangeAsync();
        }
    }

    private async Task OnInputEvent(ChangeEventArgs eventArgs)
    {
        string changedValue = eventArgs?.Value?.ToString()!;
        if (!string.IsNullOrWhiteSpace(changedValue))
        {
            // Default integer style and the current culture, so "1,234" fails and binds 0 while
            // typing; the later change event parses it as 1234.
            Int64.TryParse(changedValue, out var val);
            BoundValue = val;
        }
        else
            BoundValue = null;

        OnInput?.Invoke();
        if (OnInputAsync != null)
        {
            await OnInputAsync();
        }
    }
}
