using UnityEngine;

/// <summary>
/// Base of the scene's main script. Init is called by the scene from Awake, once its services are
/// set up, and fills the texts that never change while the scene is open.
/// </summary>
public abstract class SceneController : MonoBehaviour
{
    public abstract void InitStaticI18N();

    protected void Init()
    {
        InitStaticI18N();
    }
}
