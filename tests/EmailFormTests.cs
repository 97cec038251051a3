/*
 * Drives GeneratEmailForm through bUnit: each test renders the form with an OnClickAsync that
 * records every EmailComponentData it receives, types into the fields, clicks the button and
 * checks what was sent and which error texts are shown.
 */
using Bunit;
using com.evrivo.lib.BlazorComponents.Components.Forms;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class EmailFormTests : BunitContext
{
    private readonly List<EmailComponentData> _sent = new();

    private IRenderedComponent<GeneratEmailForm> RenderForm() =>
        Render<GeneratEmailForm>(p => p.Add(c => c.OnClickAsync, data => { _sent.Add(data); return Task.CompletedTask; }));

    private static void Fill(IRenderedComponent<GeneratEmailForm> form, string to, string subject, string body)
    {
        // Relies on DOM order: the first input is the recipients, the second the subject, and the
        // textarea the body.
        form.FindAll("input")[0].Input(to);
        form.FindAll("input")[1].Input(subject);
        form.Find("textarea").Input(body);
    }

    /// <summary>
    /// Collects every .email-error element; the tests expect three, one per field, each holding an
    /// empty string while its field is valid.
    /// </summary>
    private static string[] Errors(IRenderedComponent<GeneratEmailForm> form) =>
        form.FindAll(".email-error").Select(e => e.TextContent).ToArray();

    [Fact]
    public async Task EnvoyerHandsTheSplitAddressesSubjectAndMessageOn()
    {
        var form = RenderForm();
        Fill(form, "a@x.com;b@y.fr", "Objet", "Bonjour");
        await form.Find("button").ClickAsync(new());

        // Single also proves exactly one send; the ';'-separated recipient string arrives as two
        // addresses.
        var email = Assert.Single(_sent);
        Assert.Equal(["a@x.com", "b@y.fr"], email.EmailAddresses);
        Assert.Equal("Objet", email.Object);
        Assert.Equal("Bonjour", email.Message);
        Assert.Equal(["", "", ""], Errors(form));
    }

    [Fact]
    public async Task InvalidFieldsShowTheirErrorsUntilFixed()
    {
        var form = RenderForm();
        await form.Find("button").ClickAsync(new());
        Assert.Equal(["Le champ destinataire est vide", "Le champ objet est vide", "Le champ message est vide"], Errors(form));

        Fill(form, "a@x", "Objet", "Bonjour");
        await form.Find("button").ClickAsync(new());
        // Only the recipient is rejected now; the subject and body errors have cleared, and
        // nothing goes out while any error remains.
        Assert.StartsWith("Un email n'est pas correct", Errors(form)[0]);
        Assert.Equal(["", ""], Errors(form)[1..]);
        Assert.Empty(_sent);

        form.FindAll("input")[0].Input("a@x.com");
        await form.Find("button").ClickAsync(new());
        Assert.Equal(["", "", ""], Errors(form));
        Assert.Single(_sent);
    }

    [Fact]
    public async Task ClearEmptiesTheThreeFields()
    {
        var form = RenderForm();
        Fill(form, "a@x.com", "Objet", "Bonjour");
        // Clear goes through InvokeAsync so it runs on the renderer's dispatcher, as a UI event
        // would.
        await form.InvokeAsync(form.Instance.Clear);

        // A missing value attribute counts as empty.
        Assert.All(form.FindAll("input, textarea"), f => Assert.Equal("", f.GetAttribute("value") ?? ""));
        await form.Find("button").ClickAsync(new());
        Assert.All(Errors(form), e => Assert.EndsWith("est vide", e));
        Assert.Empty(_sent);
    }
}
