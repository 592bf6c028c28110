// Stand-in for Unity's SendMessageOptions and the SendMessage overloads that take it (helper A's additions to the
// engine core; iTween sends its callbacks with DontRequireReceiver, as the real library does).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public partial class GameObject
    {
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            SendMessage(methodName, value, options == SendMessageOptions.RequireReceiver, true);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options == SendMessageOptions.RequireReceiver, false);
        }
    }

    public partial class Component
    {
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
    }
}
