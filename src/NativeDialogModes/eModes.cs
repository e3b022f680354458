/*
 * Two dialog modes; the first is pinned to zero, the second is one.
 */
namespace NativeDialogModes
{
    public enum eModes {
        WEBVIEW_DIALOG_MODE = 0,
        FAST_APP_SWITCH_SHARE_DIALOG
    }
}
