/*
 * Runs the battle scene's content. It swaps in its own skybox for its lifetime, fires the current
 * cannon at the monster while shaking the camera, and swaps weapons in from the object pool. Exit
 * hands control back through the single callback set by RegisterExitCallback.
 */
using UnityEngine;

public class OctBattleScene : MonoBehaviour
{
    public delegate void ExitCallback();

    public Material skybox;
    public Transform weaponRoot;

    public OctMonster monster;
    public OctCameraShake cameraShake;

    public OctCannon cannon { get; private set; }

    private Material origSkyBox;
    private ExitCallback onExit;

    void Awake()
    {
        ModifySkyBox();
    }

    void OnDestroy()
    {
        RestoreSkybox();
    }

    void ModifySkyBox()
    {
        origSkyBox = RenderSettings.skybox;
        RenderSettings.skybox = skybox;
    }

    void RestoreSkybox()
    {
        RenderSettings.skybox = origSkyBox;
    }

    public void Shot(float hitTime, float accumTime = 0f, bool autoRelease = true)
    {
        // Always aims at the monster's first hit point. cannon is set only by SwitchWeapon, so a
        // weapon must be switched in before Shot or StopShot is used.
        GameObject hitPoint = monster.hitPoints[0];
        cannon.Shot(hitPoint, hitTime, accumTime, autoRelease);
        if (autoRelease)
            ShakeCamera();
    }

    public void ShakeCamera()
    {
        if (cameraShake)
            cameraShake.StartShake();
    }

    public void StopShot()
    {
        cannon.Stop();
    }

    public void Exit()
    {
        if (onExit != null)
            onExit();
    }

    public void RegisterExitCallback(ExitCallback callback)
    {
        // Replaces any earlier callback rather than adding to it.
        onExit = callback;
    }

    public void ShowMonster(bool show)
    {
        if (monster)
            GameUtils.TrySetAcitve(monster.gameObject, show);
    }

    public void SwitchWeapon(string weaponName)
    {
        if (!weaponRoot || string.IsNullOrEmpty(weaponName))
            return;

        // The new weapon is spawned before the old one is despawned, so a failed spawn keeps the
        // current cannon.
        GameObject go = PoolManager.Spawn(weaponName);
        if (!go)
            return;

        if (cannon)
            PoolManager.Despawn(cannon.gameObject);

        Transform tf = go.transform;
        tf.parent = weaponRoot;
        tf.localScale = Vector3.one;
        tf.localPosition = Vector3.zero;
        tf.localRotation = Quaternion.identity;

        cannon = go.GetComponent<OctCannon>();
    }
}
