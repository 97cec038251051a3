namespace com.evrivo.lib.BlazorComponents.Models.ComponentDatas;

/// <summary>
/// What GeneratEmailForm hands to its OnClickAsync: the recipients split on ";", the subject and
/// the body.
/// </summary>
public class EmailComponentData
{
    public string[] EmailAddresses { get; set; } = [];
    public string Object { get; set; } = "";
    public string Message { get; set; } = "";
}
