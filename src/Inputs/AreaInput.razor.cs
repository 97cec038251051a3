/*
 * Renders a string editor: an editable textarea, or, when ReadOnly, a div with an added "disabled"
 * class. Both the change and the input events write the text back through BoundValue and then run
 * the matching sync hook before awaiting the async one.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class AreaInput : AComponentBase<string>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!ReadOnly)
        {
            builder.OpenElement(0, "textarea");
            builder.AddAttribute(1, "style", Style);
            builder.AddAttribute(2, "class", Class);
            builder.AddAttribute(3, "placeholder", Placeholder);
            builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeEvent));
            builder.AddAttribute(5, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputEvent));
            builder.AddAttribute(6, "value", Value);
            builder.AddContent(7, Value);
            builder.CloseElement();
            return;
        }

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", Class + " disabled");
        builder.AddAttribute(10, "style", Style);
        builder.AddContent(11, Value);
        builder.CloseElement();
    }

    /// <summary>
    /// A missing event or value becomes null. Fires when the edit is committed, after the
    /// per-keystroke input events.
    /// </summary>
    public async Task OnChangeEvent(ChangeEventArgs arg)
    {
        BoundValue = arg?.Value?.ToString();
        OnChange?.Invoke();

        if (OnChangeAsync != null)
            await OnChangeAsync();
    }

    /// <summary>
    /// Binds on every keystroke, so the parent's value follows the text as it is typed.
    /// </summary>
    private async Task OnInputEvent(ChangeEventArgs arg)
    {
        BoundValue = arg?.Value?.ToString();
        OnInput?.Invoke();

        if (OnInputAsync != null)
            await OnInputAsync();
    }
}
