// Stands in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass) and the game's Android
// activity (billing, exit dialog, more games, toasts). The activity answers the way Android does: a
// frame later, by SendMessage("GetJavaResulte_DX", answer) to the GameObject named "AndroidManager".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public virtual void Call(string methodName, params object[] args)
        {
            Debug.Log("Android call without receiver: " + methodName);
        }

        public virtual T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("Android call without receiver: " + methodName);
            return default(T);
        }

        public virtual T GetStatic<T>(string fieldName)
        {
            Debug.Log("Android static field without value: " + fieldName);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public string ClassName { get; private set; }

        public AndroidJavaClass(string className)
        {
            ClassName = className;
        }

        /// <summary>UnityPlayer.currentActivity is the stand-in activity; nothing else has a value.</summary>
        public override T GetStatic<T>(string fieldName)
        {
            if (ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && AndroidActivity.Current is T activity)
            {
                return activity;
            }
            return base.GetStatic<T>(fieldName);
        }
    }

    /// <summary>
    /// The game's Android activity. Billing answers unpaid unless a test set NextPaymentAnswer; getters
    /// answer 0 / null so the game's defaults apply.
    /// </summary>
    public class AndroidActivity : AndroidJavaObject
    {
        public const string Unpaid = "STATE_COMPLETE_FAIL";

        public static AndroidActivity Current { get; private set; } = new AndroidActivity();

        /// <summary>A fresh activity: no calls, no orders, dialog closed, unpaid.</summary>
        public static void Reset()
        {
            Current = new AndroidActivity();
        }

        /// <summary>Every call's name, oldest first.</summary>
        public List<string> Calls = new List<string>();

        /// <summary>The price points ordered with OrderPrice, oldest first.</summary>
        public List<int> Orders = new List<int>();

        /// <summary>Answer to the next order: "STATE_COMPLETE_OK" or "STATE_COMPLETE_CANCEL" if a test
        /// set it; back to unpaid after each order.</summary>
        public string NextPaymentAnswer = Unpaid;

        public bool ExitDialogOpen;
        public int ExitDialogFrom;

        public override void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            switch (methodName)
            {
                case "OrderPrice":
                    Orders.Add(Convert.ToInt32(args[0]));
                    string answer = NextPaymentAnswer;
                    NextPaymentAnswer = Unpaid;
                    SendLater(answer);
                    break;
                case "Exitgame":
                    ExitDialogOpen = true;
                    ExitDialogFrom = args.Length > 0 ? Convert.ToInt32(args[0]) : 0;
                    break;
            }
        }

        public override T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return default(T);
        }

        /// <summary>The player's answer to the exit dialog: yes quits, no closes it and tells the game.</summary>
        public void AnswerExitDialog(bool yes)
        {
            if (!ExitDialogOpen)
            {
                return;
            }
            ExitDialogOpen = false;
            Debug.Log("Android exit dialog: " + (yes ? "yes" : "no"));
            if (yes)
            {
                Application.Quit();
            }
            else
            {
                SendLater("EXITGAME");
            }
        }

        private static void SendLater(string answer)
        {
            EngineHost.NextFrame(() => GameObject.Find("AndroidManager")?.SendMessage("GetJavaResulte_DX", answer));
        }

        private void Record(string methodName, object[] args)
        {
            Calls.Add(methodName);
            Debug.Log("Android " + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }
    }
}
