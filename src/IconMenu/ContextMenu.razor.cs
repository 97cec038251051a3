using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.IconMenu;

/// <summary>
/// The menu box opened by IconMenu, placed against its icon: Right extends it to the right of the
/// icon and Left to its left, Bottom opens it below and Top above.
/// </summary>
public class ContextMenu : ComponentBase
{
    public enum XPosition { Left, Right }
    public enum YPosition { Bottom, Top }

    [Parameter]
    public XPosition XPos { get; set; }
    [Parameter]
    public YPosition YPos { get; set; }
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "context-menu");
        builder.AddAttribute(2, "style", "position:absolute;"
            + (XPos == XPosition.Right ? "left:0;" : "right:0;")
            + (YPos == YPosition.Bottom ? "top:100%;" : "bottom:100%;"));
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }
}
