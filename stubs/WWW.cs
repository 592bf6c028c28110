// Stands in for UnityEngine.WWW: no request is made; the game only yields on one and reads the result.
namespace UnityEngine
{
    public class WWW
    {
        public string error { get; set; }
        public string text { get; set; }
    }
}
