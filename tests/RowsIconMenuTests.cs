/*
 * Tests RowsIconMenu through bUnit: the icon opens a ContextMenu of rows built from
 * ContextMenuContent entries (aliased Entry), a row click runs that entry's OnClick and closes the
 * menu, and XPos and YPos set the menu's inline position.
 */
using Bunit;
using com.evrivo.lib.BlazorComponents.Components.IconMenu;
using Xunit;
using Entry = com.evrivo.lib.BlazorComponents.Components.IconMenu.RowsIconMenu.ContextMenuContent;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class RowsIconMenuTests : BunitContext
{
    [Fact]
    public void IconOpensTheRowsAndARowClickRunsItsEntryThenCloses()
    {
        var clicked = new List<string>();
        // The three entries cover the icon cases: a path renders an img, BlankSpace a placeholder
        // div, and no Icon gives no icon element.
        var menu = Render<RowsIconMenu>(p => p
            .Add(c => c.FaIcon, "fa fa-bars")
            .Add(c => c.Content, [
                new Entry { Label = "Image", Icon = "icon.png", OnClick = () => clicked.Add("Image") },
                new Entry { Label = "Blank", Icon = Entry.BlankSpace, OnClick = () => clicked.Add("Blank") },
                new Entry { Label = "None", OnClick = () => clicked.Add("None") },
            ]));
        // The menu stays closed until the icon is clicked.
        Assert.Empty(menu.FindAll(".context-menu"));

        menu.Find("i.fa-bars").Click();
        var rows = menu.FindAll(".context-menu-item");
        Assert.Equal(["Image", "Blank", "None"], rows.Select(r => r.TextContent));
        Assert.Equal("icon.png", rows[0].QuerySelector("img.context-menu-icon")!.GetAttribute("src"));
        Assert.NotNull(rows[1].QuerySelector("div.context-menu-icon"));
        Assert.Null(rows[2].QuerySelector(".context-menu-icon"));

        // Only the clicked row's OnClick runs, and the menu then closes.
        rows[1].Click();
        Assert.Equal(["Blank"], clicked);
        Assert.Empty(menu.FindAll(".context-menu"));

        // Two more clicks open the menu and close it again.
        menu.Find("i").Click();
        menu.Find("i").Click();
        Assert.Empty(menu.FindAll(".context-menu"));
    }

    [Fact]
    public void ARowWithoutOnClickOnlyClosesTheMenu()
    {
        var menu = Render<RowsIconMenu>(p => p.Add(c => c.Content, [new Entry { Label = "Nothing" }]));
        menu.Find("i").Click();
        // With no OnClick set, the click must still close the menu without throwing.
        menu.Find(".context-menu-item").Click();
        Assert.Empty(menu.FindAll(".context-menu"));
    }

    [Fact]
    public void TheMenuOpensAtTheSideSetByXPosAndYPos()
    {
        var menu = Render<RowsIconMenu>();
        menu.Find("i").Click();
        // The default expects left:0;top:100%, the style ContextMenu writes for XPosition.Right
        // with YPosition.Bottom.
        Assert.Equal("position:absolute;left:0;top:100%;", menu.Find(".context-menu").GetAttribute("style"));

        menu.Render(p => p.Add(c => c.XPos, ContextMenu.XPosition.Left).Add(c => c.YPos, ContextMenu.YPosition.Top));
        // Left and Top pin the menu to the icon's right edge and place it above the icon.
        Assert.Equal("position:absolute;right:0;bottom:100%;", menu.Find(".context-menu").GetAttribute("style"));
    }
}
