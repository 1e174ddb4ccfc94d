/// <summary>
/// Show data for the privacy popup: accept callback and policy texts.
/// </summary>
public class PrivacyPolicyPopupInfo : ScreenBaseShowInfo
{
    public System.Action AcceptCallback;
    public string[] Texts;
}
