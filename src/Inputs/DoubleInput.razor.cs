/*
 * Renders a text input for a nullable double. The text is parsed and bound only on change; typing
 * only fires the input hooks. Blank text binds null.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;
public class DoubleInput : AComponentBase<double?>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "text");
        builder.AddAttribute(2, "class", Class + " " + (ReadOnly ? "disabled" : ""));
        builder.AddAttribute(3, "value", Value);
        builder.AddAttribute(4, "placeholder", Placeholder);
        builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeEvent));
        builder.AddAttribute(6, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputEvent));
        builder.AddAttribute(7, "disabled", ReadOnly);
        builder.AddAttribute(8, "max", double.MaxValue);
        builder.AddAttribute(9, "min", double.MinValue);
        builder.CloseElement();
    }

    public async Task OnChangeEvent(ChangeEventArgs arg)
    {
        string changedValue = arg?.Value?.ToString()!;
        if (!string.IsNullOrWhiteSpace(changedValue))
        {
            // Commas become dots and parsing uses en-US, so "3,5" and "3.5" both bind 3.5 whatever
            // the user's culture. NumberStyles.Float accepts a sign, a decimal point and an
            // exponent but no thousands separator, so "1,000.5" becomes "1.000.5" and is rejected.
            changedValue = changedValue.Replace(",", ".");
            // Invalid text such as "abc" is not bound, so the previous value is kept.
            if (Double.TryParse(changedValue,NumberStyles.Float,CultureInfo.GetCultureInfo("en-US"),  out var val))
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

    /// <summary>
    /// Binds nothing; Value stays as it was until the change event.
    /// </summary>
    private async Task OnInputEvent(ChangeEventArgs arg)
    {
        OnInput?.Invoke();
        if (OnInputAsync != null)
        {
            await OnInputAsync();
        }
    }
}
