/*
 * Lays out a labelled wrapper: a label showing Name, then a div holding ChildContent. The outer
 * div, the label and the content div each take a class with a default and an optional style.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class InputContainer : ComponentBase
{
    [Parameter]
    public string? Name { get; set; }
    
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public bool Obligatoire { get; set; }
    /// <summary>
    /// Passing Class replaces the default rather than adding to it, so "input-container" is
    /// dropped. The same holds for ClassName and ClassContent.
    /// </summary>
    [Parameter]
    public string Class { get; set; } = "input-container";
    [Parameter]
    public string? Style { get; set; }
    [Parameter]
    public string ClassName { get; set; } = "input-container-name";
    [Parameter]
    public string? StyleName { get; set; }
    [Parameter]
    public string ClassContent { get; set; } = "input-container-content";
    [Parameter]
    public string? StyleContent { get; set; }
    
    /// <summary>
    /// Adds " *" when Obligatoire is true: Name "Email" shows "Email *". A null Name with
    /// Obligatoire shows " *" alone.
    /// </summary>
    private string _name
    {
        get
        {
            if (Obligatoire)
                return Name + " *";

            return Name;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Class);
        builder.AddAttribute(2, "style", Style);
        builder.OpenElement(3, "label");
        builder.AddAttribute(4, "class", ClassName);
        builder.AddAttribute(5, "style", StyleName);
        builder.AddContent(6, _name);
        builder.CloseElement();
        builder.AddMarkupContent(7, "\n\t");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", ClassContent);
        builder.AddAttribute(10, "style", StyleContent);
        builder.AddContent(11, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}
