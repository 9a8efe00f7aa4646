using UnityEngine;

/// <summary>
/// The feedback form of the main menu.
/// </summary>
public class SendEmailMessage : MonoBehaviour
{
    public UIInput Content;

    public void InitUi()
    {
        Content.value = string.Empty;
    }
}
