/*
 * Builds a dropdown on top of IconMenu from a list of ContextMenuContent entries. Each entry
 * becomes a clickable span with an optional icon and a label. A click runs the entry's OnClick and
 * then toggles the menu through the captured IconMenu reference. XPos defaults to the right, and
 * FaIcon and the positions pass straight through to IconMenu.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.IconMenu;

public class RowsIconMenu : ComponentBase
{
    [Parameter]
    public string? FaIcon { get; set; }
    
    [Parameter]
    public ContextMenu.XPosition XPos { get; set; } = ContextMenu.XPosition.Right;
    [Parameter]
    public ContextMenu.YPosition YPos { get; set; }
    /// <summary>
    /// Captured during render. Toggle needs it, and clicks can only come from items that have
    /// already rendered.
    /// </summary>
    private IconMenu _iconMenu;
    
    private void Toggle()
    {
        _iconMenu.Toggle();
    }
    
    [Parameter]
    public List<ContextMenuContent> Content { get; set; } = new List<ContextMenuContent>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<IconMenu>(0);
        builder.AddAttribute(1, "FaIcon", FaIcon);
        builder.AddAttribute(2, "XPos", XPos);
        builder.AddAttribute(3, "YPos", YPos);
        // Entries render in list order with the same sequence numbers on each pass. With no key,
        // Blazor matches items by position when the list changes.
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(menuBuilder =>
        {
            foreach (var content in Content)
            {
                menuBuilder.OpenElement(5, "span");
                // Each closure captures its own loop variable, so every span invokes the OnClick
                // of its own entry, if any, then closes the menu.
                menuBuilder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { content.OnClick?.Invoke(); Toggle(); }));
                menuBuilder.AddAttribute(7, "class", "context-menu-item " + content.Class);
                menuBuilder.AddAttribute(8, "style", content.Style);
                menuBuilder.AddAttribute(9, "title", content.Label);
                // Icon equal to BlankSpace gives an empty icon-sized div, which keeps labels
                // aligned with entries that have icons. An empty Icon gives no icon element. Any
                // other value is used as the image source.
                if (content.Icon == ContextMenuContent.BlankSpace)
                {
                    menuBuilder.AddMarkupContent(10, "<div class=\"context-menu-icon\"></div>");
                }
                else if (content.Icon != "")
                {
                    menuBuilder.OpenElement(11, "img");
                    menuBuilder.AddAttribute(12, "class", "context-menu-icon");
                    menuBuilder.AddAttribute(13, "src", content.Icon);
                    menuBuilder.CloseElement();
                }
                menuBuilder.OpenElement(14, "span");
                menuBuilder.AddAttribute(15, "class", "context-menu-label");
                menuBuilder.AddContent(16, content.Label);
                menuBuilder.CloseElement();
                menuBuilder.CloseElement();
            }
        }));
        builder.AddComponentReferenceCapture(17, reference => _iconMenu = (IconMenu)reference);
        builder.CloseComponent();
    }

    public class ContextMenuContent
    {
        /// <summary>
        /// Marker compared by equality in BuildRenderTree rather than used as an image path.
        /// </summary>
        public static string BlankSpace = "rzjMmkKtXAxTgszGpB9hGf4eTP9w8iVA";

        public string Style { get; set; }
        public string Class { get; set; }
        /// <summary>
        /// Defaults to empty, which renders no icon element.
        /// </summary>
        public string Icon { get; set; } = "";
        public string Label { get; set; }
        public delegate void OnclickMethodType();
        public OnclickMethodType OnClick { get; set; }
    }
}
