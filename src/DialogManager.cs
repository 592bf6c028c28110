using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a dialog with one submit button over the open scene: the object "Dialog" with the texts
/// dialogTitle and dialogMessage. Its button (Submit) closes it and answers the callback with true.
/// A dialog shown while one is open replaces its texts and callback.
/// </summary>
public class DialogManager
{
    private static DialogManager instance;
    public static DialogManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DialogManager();
            }
            return instance;
        }
    }

    /// <summary>Gone with the scene it was shown in; the next dialog builds a new one.</summary>
    private SubmitDialog dialog;

    public void ShowSubmitDialog(string title, string message, Action<bool> callback)
    {
        Debug.Log("Dialog: " + title + " - " + message);
        if (dialog == null)
        {
            GameObject go = new GameObject("Dialog");
            dialog = go.AddComponent<SubmitDialog>();
            dialog.title = AddText(go, "dialogTitle");
            dialog.message = AddText(go, "dialogMessage");
        }
        dialog.title.text = title;
        dialog.message.text = message;
        dialog.callback = callback;
        dialog.gameObject.SetActive(true);
    }

    private static Text AddText(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<Text>();
    }

    public class SubmitDialog : MonoBehaviour
    {
        public Text title;
        public Text message;
        public Action<bool> callback;

        public void Submit()
        {
            gameObject.SetActive(false);
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
