/*
 * Two dialog modes: web view is 0 and fast app switch share follows as 1.
 */
namespace NativeDialogModes
{
    public enum eModes
    {
        WEBVIEW_DIALOG_MODE = 0,
        FAST_APP_SWITCH_SHARE_DIALOG,
    }
}
