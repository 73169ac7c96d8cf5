using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using openpr.utility;

// The dialog of the ErrorDialogPanel2 prefab: a message and up to three buttons.
public class ErrorDialog2 : MonoBehaviour
{
    private static readonly string[] BUTTONS = { "OkButton", "CancelButton", "OtherButton" };
    private int pressed;

    // Shows the message and the buttons whose labels aren't empty, waits for a press, calls back
    // with its index and closes the dialog.
    public IEnumerator Show(string message, string okButton, string cancelButton = null, string otherButton = null, Action<int> callback = null)
    {
        gameObject.FindDeep("MessageText").GetComponent<Text>().text = message;
        string[] labels = { okButton, cancelButton, otherButton };
        for (int i = 0; i < BUTTONS.Length; i++)
        {
            int index = i;
            GameObject button = gameObject.FindDeep(BUTTONS[i]);
            button.SetActive(!string.IsNullOrEmpty(labels[i]));
            button.GetComponent<Text>().text = labels[i];
            button.GetComponent<Button>().onClick.AddListener(() => pressed = index);
        }
        pressed = -1;
        while (pressed < 0)
        {
            if (this == null)
            {
                yield break;
            }
            yield return null;
        }
        if (callback != null)
        {
            callback(pressed);
        }
        Destroy(gameObject);
    }
}
