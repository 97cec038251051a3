/*
 * Renders a clickable icon inside an inline-block, relatively positioned wrapper and, while the
 * private open flag is set, a ContextMenu inside that same wrapper, passing on this component's
 * XPos, YPos and ChildContent. A click on the icon calls Toggle, which flips the flag and
 * re-renders, so the menu shows and hides on alternate clicks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.IconMenu;

/// <summary>
/// An icon (FaIcon holds its CSS classes) whose click opens or closes a ContextMenu holding
/// ChildContent.
/// </summary>
public class IconMenu : ComponentBase
{
    [Parameter]
    public string? FaIcon { get; set; }
    [Parameter]
    public ContextMenu.XPosition XPos { get; set; }
    [Parameter]
    public ContextMenu.YPosition YPos { get; set; }
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Starts false, so the first render shows only the icon; within this class only Toggle changes
    /// it.
    /// </summary>
    private bool _open;

    public void Toggle()
    {
        _open = !_open;
        // Matters when other code calls Toggle directly; a click arriving through the icon's
        // callback re-renders this component anyway.
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "icon-menu");
        // position:relative makes this wrapper the box that ContextMenu's absolute left/right and
        // top:100%/bottom:100% are measured from, so the menu lines up with the icon.
        builder.AddAttribute(2, "style", "position:relative;display:inline-block;");
        builder.OpenElement(3, "i");
        builder.AddAttribute(4, "class", FaIcon);
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
        builder.CloseElement();
        if (_open)
        {
            builder.OpenComponent<ContextMenu>(6);
            builder.AddAttribute(7, "XPos", XPos);
            builder.AddAttribute(8, "YPos", YPos);
            builder.AddAttribute(9, "ChildContent", ChildContent);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
