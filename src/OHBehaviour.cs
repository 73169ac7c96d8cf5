using System;
using System.Collections;
using UnityEngine;

// The base of the game's screens: their dialogs and image loading.
public class OHBehaviour : MonoBehaviour
{
    private ErrorDialog2 dialog;

    // Shows a dialog with the buttons whose labels aren't empty; calls back with the index of the
    // one pressed (0 ok, 1 cancel, 2 other).
    public void ShowDialog(string message, string okButton, string cancelButton, string otherButton, Action<int> callback)
    {
        dialog = GameManager.ErrorDialog(transform);
        StartCoroutine(dialog.Show(message, okButton, cancelButton, otherButton, callback));
    }

    public void CloseDialog()
    {
        if (dialog != null)
        {
            Destroy(dialog.gameObject);
        }
        dialog = null;
    }

    public void DefaultClickedButtonAtIndex(int index)
    {
        CloseDialog();
    }

    // Shows the server's message of a refused call.
    public void ErorrDialogPage(Hashtable res)
    {
        ShowDialog((string)res["userMessage"], "OK", string.Empty, string.Empty, null);
    }

    // Reads an image file under GameManager.datapath through GetSprite; calls back with null when it
    // can't be read.
    public IEnumerator GetTextureAsync(string path, Action<Texture2D> callback)
    {
        Sprite sprite = GameManager.GetSprite(path);
        callback(sprite == null ? null : sprite.texture);
        yield break;
    }
}
