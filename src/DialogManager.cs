using System;
using UnityEngine;

/// <summary>
/// Shows native dialogs. There is no dialog on this platform build: the dialog is logged, kept
/// as LastTitle and LastMessage, and answered with OK at once.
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

    public string LastTitle { get; private set; }
    public string LastMessage { get; private set; }

    public void ShowSubmitDialog(string title, string message, Action<bool> callback)
    {
        LastTitle = title;
        LastMessage = message;
        Debug.Log("Dialog: " + title + " - " + message);
        if (callback != null)
        {
            callback(true);
        }
    }
}
