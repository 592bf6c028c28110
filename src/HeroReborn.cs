using UnityEngine;
using System.Collections;

/// <summary>
/// Revive item that can be used once per instance.
/// </summary>
public class HeroReborn : ResurrectItem
{
    [Header("Prefabs")]
    public GameObject lightBeamPrefab;

    private GameObject lightBeamGO;
    private bool used = false;
    public GameObject rebron;

    /// <summary>
    /// Only the first call returns true. The call itself uses up the revive, so calling it just to
    /// check spends it.
    /// </summary>
    public override bool ResurrectPossible()
    {
        if(!used)
        {
            used = true;
            return true;
        }

        return false;
    }

    public override void DyingDone()
    {
        //Enable the background to darken the scene
        GameController.Instance.HeroRessurects();

        //Instantiate lightBeam
        lightBeamGO = Instantiate(lightBeamPrefab, new Vector2(HeroController.Instance.HeroHealth.deathPosition.transform.position.x, 2.96f), Quaternion.identity);
        // The sprite height is read before the Y scale is set to 0, so the bounds give the full
        // beam height.
        SpriteRenderer sr = lightBeamGO.GetComponent<LightBeamController>().mainSprite;

        // Raises the beam by its own height minus 0.2 above the death point.
        lightBeamGO.transform.position = new Vector2 (HeroController.Instance.HeroHealth.deathPosition.transform.position.x, HeroController.Instance.HeroHealth.deathPosition.transform.position.y + sr.bounds.size.y - 0.2f);
        // The beam starts collapsed on Y. iTween grows it over 2 s and then calls OnLightBeamReady
        // by name on this object.
        lightBeamGO.transform.localScale = new Vector2(1f, 0f);

        iTween.ScaleTo(lightBeamGO, iTween.Hash("scale", new Vector3(1f, 1f, 0f), "time", 2f, "oncomplete", "OnLightBeamReady", "oncompletetarget", this.gameObject));
    }

    void OnLightBeamReady()
    {
        StartCoroutine(StartResurrectAnim());
    }

    IEnumerator StartResurrectAnim()
    {
        // Waits 1 s after the beam is full before triggering the resurrect animation.
        yield return new WaitForSeconds(1f);

        HeroController.Instance.HeroAnimator.TriggerResurrect();
    }

    public override void ResurrectDone()
    {
        Destroy(lightBeamGO);
        //Hero Stuff
        HeroController.Instance.HeroHealth.gloriole.SetActive(true);
        HeroController.Instance.HeroHealth.Revive(1f, 1f, 1f);

        GameController.Instance.HeroRessurected();
    }
    /// <summary>
    /// Does not consult ResurrectPossible. Restores timeScale first because iTween and
    /// WaitForSeconds run on scaled time. The resurrect animation's end calls ResurrectDone.
    /// </summary>
    public void Rebron()
    {
        rebron.SetActive(false);
        Time.timeScale = 1;
        DyingDone();
    }

    /// <summary>
    /// The paid revive: flips quanju, and only the on transition sets All[12], which AndroidManager orders.
    /// </summary>
    public void TwoYuanRebronClick()
    {
        StaticData.quanju = !StaticData.quanju;
        if (StaticData.quanju)
        {
            StaticData.All[12] = true;
        }
    }
}
