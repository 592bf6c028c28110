using UnityEngine.UI;

/// <summary>
/// A Text that shows the current language's text for its key. The key is set in the inspector;
/// an empty key leaves the authored text.
/// </summary>
public class TextI18N : Text
{
    public string key;

    void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        text = I18N.Instance.Get(key);
    }
}
