/*
 * Renders a number input with step 1 for a nullable int. Both the input and the change events
 * parse and bind the text, so the parent sees each keystroke. Blank text binds null, and min and
 * max span the full int range.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;
public class IntInput : AComponentBase<int?>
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
        builder.AddAttribute(9, "max", int.MaxValue);
        builder.AddAttribute(10, "min", int.MinValue);
        builder.CloseElement();
    }

    public async Task OnChangeEvent(ChangeEventArgs eventArgs)
    {
        string changedValue = eventArgs?.Value?.ToString()!;
        if (!string.IsNullOrWhiteSpace(changedValue))
        {
            // Text that does not parse leaves val at 0, and 0 is bound: "12a" and "3000000000",
            // which is beyond int.MaxValue, both bind 0. NumberStyles.Number with en-US accepts
            // thousands separators and zero fractions, so "1,234" binds 1234 and "5.0" binds 5.
            Int32.TryParse(changedValue,NumberStyles.Number,CultureInfo.GetCultureInfo("en-US"),  out var val);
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
            // Uses the default integer style and the current culture, so "1,234" fails here and
            // binds 0 until the change event parses it as 1234. Any other unparsable text also
            // binds 0.
            Int32.TryParse(changedValue, out var val);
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
