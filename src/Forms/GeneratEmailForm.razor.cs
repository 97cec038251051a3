/*
 * Renders an email form with recipient, subject and message fields, each with a validation message
 * above its input, plus a send button. The three inputs write back into Destinataires, Object and
 * Message through their ValueChanged callbacks, and their component references are captured so
 * Clear can empty them. A button click runs Click, which validates through HasErrors. Only when
 * every field passes does it build an EmailComponentData and pass it to OnClickAsync. UpdateView
 * rerenders after each click so the error texts set by HasErrors appear.
 */
using System.Text.RegularExpressions;
using com.evrivo.lib.BlazorComponents.Components.Inputs;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Forms;

public class GeneratEmailForm : ComponentBase
{
    /// <summary>
    /// Error texts rendered above each field. Only HasErrors sets or empties them, and they are
    /// null until the first click, so nothing shows before then.
    /// </summary>
    private string _errorDestinataire;
    private string _errorObject;
    private string _errorMessage;
    /// <summary>
    /// Filled by the reference captures in BuildRenderTree, so they stay null until the first
    /// render has run; Clear relies on them.
    /// </summary>
    private TextInput _textInputEmails;
    private TextInput _textInputObject;
    private AreaInput _areaInputMessage;
    [Parameter]
    public string Destinataires { get; set; }
    [Parameter]
    public string Object { get; set; }
    [Parameter]
    public string Message { get; set; }

    /// <summary>
    /// Awaited with the built email only when validation passes. When it is null, a click still
    /// validates and rerenders but sends nothing.
    /// </summary>
    [Parameter]
    public OnClickMethodAsync OnClickAsync { get; set; }
    
    public delegate Task OnClickMethodAsync(EmailComponentData emailComponentData);

    /// <summary>
    /// Sequence numbers are fixed literals tied to each source position so Blazor's diff can match
    /// frames across renders; keep them constant and increasing when adding frames.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "email-main-container");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "email-child-container email-address-container");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "email-title-champ-container");
        builder.AddMarkupContent(6, "<div>Destinataires :</div>\n            ");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "email-error");
        // Each error text is refreshed by HasErrors on every click, so an empty string hides the
        // message once the field is fixed.
        builder.AddContent(9, _errorDestinataire);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(10, "\n        ");
        builder.OpenComponent<TextInput>(11);
        builder.AddAttribute(12, "Class", "input-email");
        builder.AddAttribute(13, "Placeholder", "Ajouter un destinataire (ex: no-reply@evrivo.com)");
        builder.AddAttribute(14, "Value", Destinataires);
        // Two-way binding: each text the child reports is stored in the parameter, so Click reads
        // what was last typed, not the value first passed in by the parent.
        builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Destinataires = value));
        builder.AddComponentReferenceCapture(16, reference => _textInputEmails = (TextInput)reference);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(17, "\n    ");

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "email-child-container email-object-container");
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "email-title-champ-container");
        builder.AddMarkupContent(22, "<div>Objet :</div>\n            ");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "email-error");
        builder.AddContent(25, _errorObject);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(26, "\n        ");
        builder.OpenComponent<TextInput>(27);
        builder.AddAttribute(28, "Class", "input-email");
        builder.AddAttribute(29, "Placeholder", "Ajouter un objet");
        builder.AddAttribute(30, "Value", Object);
        builder.AddAttribute(31, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Object = value));
        builder.AddComponentReferenceCapture(32, reference => _textInputObject = (TextInput)reference);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(33, "\n    ");

        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "email-child-container email-message-container");
        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "email-title-champ-container");
        builder.AddMarkupContent(38, "<div>Message :</div>\n            ");
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "email-error");
        builder.AddContent(41, _errorMessage);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(42, "\n        ");
        builder.OpenComponent<AreaInput>(43);
        builder.AddAttribute(44, "Class", "input-email");
        builder.AddAttribute(45, "Style", "height:100%;resize: none;");
        builder.AddAttribute(46, "Placeholder", "Contenu du mail ...");
        builder.AddAttribute(47, "Value", Message);
        builder.AddAttribute(48, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Message = value));
        builder.AddComponentReferenceCapture(49, reference => _areaInputMessage = (AreaInput)reference);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(50, "    \n    ");

        builder.OpenComponent<TextButtonInput>(51);
        builder.AddAttribute(52, "Class", "EmailBtnSend");
        // Click is wrapped in the button's own delegate type so the button can call it.
        builder.AddAttribute(53, "OnClickAsync", new TextButtonInput.OnClickMethodAsync(Click));
        builder.AddAttribute(54, "Text", "Envoyer");
        builder.CloseComponent();
        builder.CloseElement();
    }

    private async Task Click()
    {
        if(HasErrors())
        {
            await UpdateView();
            return;
        }
        
        var email = new EmailComponentData()
        {
            EmailAddresses = Destinataires.Split(";", StringSplitOptions.TrimEntries),
            Object = Object,
            Message = Message
        };

        if (OnClickAsync != null) await OnClickAsync(email);
        
        // Rerender after the callback so any state it changed is shown.
        await UpdateView();
    }

    /// <summary>
    /// Returns true when at least one field is invalid; all three fields are always checked so every
    /// error shows at once.
    /// </summary>
    private bool HasErrors()
    {
        _errorDestinataire = "";
        _errorObject = "";
        _errorMessage = "";
        bool hasError = false;
        
        if (string.IsNullOrWhiteSpace(Destinataires))
        {
            _errorDestinataire = "Le champ destinataire est vide";
            hasError = true;
        }
        else
        {
            Regex emailsRegex = new Regex(@"^((([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+); *)*)(([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+))$");
            Destinataires = Destinataires.Replace("\n", "");
            if(!emailsRegex.Match(Destinataires).Success)
            {
                _errorDestinataire = "Un email n'est pas correct ou les emails ne sont pas séparé par un \";\"";
                hasError = true;
            }
        }
        // Subject and message only need non-blank text; no format is checked.
        if (string.IsNullOrWhiteSpace(Object))
        {
            _errorObject = "Le champ objet est vide";
            hasError = true;
        }
        if (string.IsNullOrWhiteSpace(Message))
        {
            _errorMessage = "Le champ message est vide";
            hasError = true;
        }

        return hasError;
    }
    
    /// <summary>
    /// StateHasChanged queues a render, and awaiting a 1 ms delay yields the current turn so that
    /// render can run before the caller continues.
    /// </summary>
    public async Task UpdateView()
    {
        StateHasChanged();
        await Task.Delay(1);
    }
    
    /// <summary>
    /// Each child input resets to null and reports it through ValueChanged, so the three bound
    /// parameters here become null too; then the form rerenders. Needs a completed first render,
    /// because the references are captured then.
    /// </summary>
    public async Task Clear()
    {
        await _textInputEmails.Clear();
        await _textInputObject.Clear();
        await _areaInputMessage.Clear();
        await UpdateView();
    }
}
