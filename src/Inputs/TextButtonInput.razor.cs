/*
 * Renders a plain HTML button showing Text with the Class styling and, on click, awaits
 * OnClickAsync when a handler is set; with none set, a click does nothing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

/// <summary>
/// A button showing Text; a click awaits OnClickAsync when one is set.
/// </summary>
public class TextButtonInput : ComponentBase
{
    [Parameter]
    public string? Class { get; set; }
    [Parameter]
    public string? Text { get; set; }
    [Parameter]
    public OnClickMethodAsync? OnClickAsync { get; set; }
    public delegate Task OnClickMethodAsync();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        // A button's default HTML type is submit, so this stops a click from submitting any
        // surrounding form.
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", Class);
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickEvent));
        builder.AddContent(4, Text);
        builder.CloseElement();
    }

    private async Task OnClickEvent()
    {
        if (OnClickAsync != null)
            await OnClickAsync();
    }
}
