using System;
using System.Collections;
using System.IO;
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

    // Reads an image file under GameManager.datapath, as GetSprite does; calls back with null when
    // it can't be read.
    public IEnumerator GetTextureAsync(string path, Action<Texture2D> callback)
    {
        Texture2D texture = new Texture2D(0, 0);
        try
        {
            if (!texture.LoadImage(File.ReadAllBytes(GameManager.datapath + path)))
            {
                texture = null;
            }
        }
        catch (Exception)
        {
            texture = null;
        }
        callback(texture);
        yield break;
    }
}
