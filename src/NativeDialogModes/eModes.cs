/*
 * Declares two native dialog modes, numbered 0 and 1 in the order listed.
 */
using UnityEngine;

namespace NativeDialogModes
{
    public enum eModes
    {
        WEBVIEW_DIALOG_MODE,
        FAST_APP_SWITCH_SHARE_DIALOG

    }
}
