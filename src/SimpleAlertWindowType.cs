/// <summary>
/// Chooses an alert window's buttons: only OK, or confirm.
/// </summary>
public enum SimpleAlertWindowType
{
    OnlyOkBtn,
    ConfirmBtn,
}
