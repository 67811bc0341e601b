/*
 * OnResponse pairs a request with its answer message. OnResponseError carries what an error alert
 * needs: a title, the code, a popup type, a float-confirm flag and the OnRestart action to run.
 */
namespace GameHTTP
{
    public delegate void OnResponse(HTTPRequest request, HTTPMessage response);

    public delegate void OnRestart(ServerErrorCode errorCode);

    // The events of WebSocketManager.
    public delegate string OnGetUserId();
    public delegate void OnGetToken();
    public delegate void OnResponseError(string title, ServerErrorCode errorCode, ErrorPopupType popupType, bool useFloatConfirm, OnRestart action);
    public delegate void OnNewAppVersion();
    public delegate void OnMaintance(int restoreTime);
    public delegate void OnConnectFail();
    public delegate void OnForceOffline();
    public delegate void OnDispatchMessage(WebSocketMessage msg);
}
