/*
 * Renders each input component with bUnit, fires input and change events on the generated element,
 * and checks the value handed to ValueChanged and the order of the callbacks; further tests cover
 * read-only rendering, the labelled InputContainer and Clear.
 */
using Bunit;
using com.evrivo.lib.BlazorComponents.Components.Inputs;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class InputsTests : BunitContext
{
    [Fact]
    public void TextAndAreaInputsBindTypedTextAndRunTheirCallbacks()
    {
        // Shared by both components below, so the final assertion reads only the entry AreaInput
        // appended.
        var calls = new List<string>();
        string? bound = null;
        var text = Render<TextInput>(p => p
            .Add(c => c.ValueChanged, (string v) => bound = v)
            .Add(c => c.OnInput, () => calls.Add("input"))
            .Add(c => c.OnInputAsync, () => { calls.Add("inputAsync"); return Task.CompletedTask; })
            .Add(c => c.OnChange, () => calls.Add("change"))
            .Add(c => c.OnChangeAsync, () => { calls.Add("changeAsync"); return Task.CompletedTask; }));
        // Input fires oninput and Change fires onchange; each must forward its own text to
        // ValueChanged.
        text.Find("input").Input("ab");
        Assert.Equal("ab", bound);
        text.Find("input").Change("abc");
        Assert.Equal("abc", bound);
        // Each event runs its synchronous callback before its async one, and typing did not set
        // off the change callbacks.
        Assert.Equal(["input", "inputAsync", "change", "changeAsync"], calls);

        var area = Render<AreaInput>(p => p
            .Add(c => c.ValueChanged, (string v) => bound = v)
            .Add(c => c.OnChange, () => calls.Add("area change")));
        // AreaInput gets only OnChange here, so its input event adds nothing to calls.
        area.Find("textarea").Input("line");
        Assert.Equal("line", bound);
        area.Find("textarea").Change("lines");
        Assert.Equal("lines", bound);
        Assert.Equal("area change", calls.Last());
    }

    [Fact]
    public void ReadOnlyDisablesTheFieldAndShowsTheAreaAsADiv()
    {
        var text = Render<TextInput>(p => p.Add(c => c.ReadOnly, true).Add(c => c.Value, "v"));
        Assert.True(text.Find("input").HasAttribute("disabled"));
        // ReadOnly sets both the disabled attribute and a disabled CSS class.
        Assert.Contains("disabled", text.Find("input").ClassList);

        var area = Render<AreaInput>(p => p.Add(c => c.ReadOnly, true).Add(c => c.Value, "v"));
        // A read-only AreaInput is expected to show its value as text in a div.disabled instead of
        // a textarea.
        Assert.Empty(area.FindAll("textarea"));
        Assert.Equal("v", area.Find("div.disabled").TextContent);

        var box = Render<CheckBoxInput>(p => p.Add(c => c.ReadOnly, true));
        Assert.True(box.Find("input").HasAttribute("disabled"));
    }

    [Fact]
    public void CheckBoxBindsTheTickThenRunsChangeBeforeInputCallbacks()
    {
        var calls = new List<string>();
        bool? bound = null;
        var box = Render<CheckBoxInput>(p => p
            .Add(c => c.ValueChanged, (bool v) => bound = v)
            .Add(c => c.OnInput, () => calls.Add("input"))
            .Add(c => c.OnInputAsync, () => { calls.Add("inputAsync"); return Task.CompletedTask; })
            .Add(c => c.OnChange, () => calls.Add("change"))
            .Add(c => c.OnChangeAsync, () => { calls.Add("changeAsync"); return Task.CompletedTask; }));
        // One change event on the checkbox binds the tick and fires both callback pairs, the
        // change pair first, unlike TextInput where each event fires only its own pair.
        box.Find("input").Change(true);
        Assert.True(bound);
        Assert.Equal(["change", "changeAsync", "input", "inputAsync"], calls);
        box.Find("input").Change(false);
        Assert.False(bound);
    }

    [Fact]
    public void DoubleInputParsesACommaOnChangeOnlyKeepsTheValueOnInvalidTextAndBindsBlankAsNull()
    {
        double? bound = 1;
        var input = Render<DoubleInput>(p => p.Add(c => c.ValueChanged, (double? v) => bound = v));
        input.Find("input").Input("9");
        // Typing alone must not parse, so the bound value stays at its starting 1.
        Assert.Equal(1, bound);
        // The comma is read as the decimal separator: 3,5 binds 3.5.
        input.Find("input").Change("3,5");
        Assert.Equal(3.5, bound);
        input.Find("input").Change("abc");
        // Unparsable text keeps the previous value instead of binding null; only blank text, here
        // a single space, binds null.
        Assert.Equal(3.5, bound);
        input.Find("input").Change(" ");
        Assert.Null(bound);
    }

    [Fact]
    public void IntAndLongInputsBindWholeNumbersOnInputAndChangeAndBlankAsNull()
    {
        int? boundInt = null;
        var intInput = Render<IntInput>(p => p.Add(c => c.ValueChanged, (int? v) => boundInt = v));
        intInput.Find("input").Input("42");
        Assert.Equal(42, boundInt);
        // Here the comma is taken as a thousands separator, so 1,000 binds 1000.
        intInput.Find("input").Change("1,000");
        Assert.Equal(1000, boundInt);
        intInput.Find("input").Input("");
        Assert.Null(boundInt);

        long? boundLong = null;
        var longInput = Render<LongInput>(p => p.Add(c => c.ValueChanged, (long? v) => boundLong = v));
        // Nine billion is above Int32.MaxValue (2,147,483,647), so this value needs LongInput.
        longInput.Find("input").Input("9000000000");
        Assert.Equal(9000000000L, boundLong);
        longInput.Find("input").Change("7");
        Assert.Equal(7L, boundLong);
        longInput.Find("input").Change("");
        Assert.Null(boundLong);
    }

    [Fact]
    public void InputContainerLabelsItsChildAndMarksObligatoire()
    {
        var container = Render<InputContainer>(p => p
            .Add(c => c.Name, "Email")
            .Add(c => c.Obligatoire, true)
            .AddChildContent<TextInput>());
        // Obligatoire appends " *" to the Name shown in the label.
        Assert.Equal("Email *", container.Find("label").TextContent);
        Assert.NotNull(container.Find(".input-container-content input"));

        // Re-rendering with only Obligatoire changed must drop the marker.
        container.Render(p => p.Add(c => c.Obligatoire, false));
        Assert.Equal("Email", container.Find("label").TextContent);
    }

    [Fact]
    public async Task ClearEmptiesTheFieldAndTheParentsBoundValue()
    {
        long? bound = 5;
        var input = Render<LongInput>(p => p
            .Add(c => c.Value, 5L)
            .Add(c => c.ValueChanged, (long? v) => bound = v));
        // Clear must reach the parent by sending null through ValueChanged, not just empty the
        // field.
        await input.InvokeAsync(input.Instance.Clear);
        Assert.Null(bound);
        Assert.Equal("", input.Find("input").GetAttribute("value") ?? "");
    }
}
