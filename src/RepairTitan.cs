/*
 * Handles the titan repair building. A click moves the camera to the titan and zooms in, and the
 * end of the zoom sends a message asking Lua to open the repair UI. SetRepairAnimPlay(true) starts
 * the ornament's animations in ping-pong mode and begins a countdown. Update counts that timer
 * down and stops the animations once it runs out. Other methods place the railing and crane parts
 * at fixed positions, and set up a mission tip on one of the attached TipPos components.
 */
using UnityEngine;

public class RepairTitan : MonoBehaviour
{
    public Transform titanTrans;
    public Transform ornamentTrans;
    bool startPlayAnim = false;
    float animPlayTime = 0f;
    /// <summary>
    /// Number of seconds the repair animation runs before Update stops it.
    /// </summary>
    const float animMaxPlayTime = 14.66f;
    /// <summary>
    /// Camera zoom distance used when focusing on the titan. The two offsets that follow move the
    /// target point away from the titan's own x and z.
    /// </summary>
    float zoomDistance = 20;
    float zoomOffX = -0.3f;
    float zoomOffZ = 0.3f;

    Vector3 pos1 = new Vector3(0.33f, 0, 0);
    Vector3 pos2 = new Vector3(-0.37f, 0, 0);
    Vector3 pos3 = new Vector3(-0.3f, 0, -0.09f);
    Vector3 pos4 = new Vector3(-0.32f, 0, 0.04f);

    public void OnSpawn(object sender, System.EventArgs e)
    {
    }

    public void OnDespawn(object sender, System.EventArgs e)
    {
    }


    void Awake()
    {
        // Needs a PoolObject component on the same object; without it GetComponent returns null
        // and this throws.
        GetComponent<PoolObject>().Spawned += OnSpawn;
        GetComponent<PoolObject>().Despawned += OnDespawn;
    }

    public void Update()
    {
        if (startPlayAnim)
        {
            // The countdown runs only while startPlayAnim is true. When it reaches zero or less,
            // SetRepairAnimPlay(false) stops the animations and clears the flag.
            animPlayTime -= Time.deltaTime;
            if (animPlayTime <= 0)
            {
                startPlayAnim = false;
                SetRepairAnimPlay(false);
            }
        }
    }

    public void HandleClickTitan()
    {

        // The UI opens only when the zoom finishes, through the callback passed to the zoom.
        CameraMoveAndZoomToTitan(
            new CameraUtils.ZoomEndCallback(OpenRepairTitanUI));
    }

    public void OpenRepairTitanUI()
    {
        // Sends the message to Lua with an empty argument.
        LuaMessageMgr.SendMessage("OpenRepairTitanUI", string.Empty);
    }

    public void CameraMoveAndZoomToTitan(CameraUtils.ZoomEndCallback endCall = null, float zoomSpeed = 3)
    {
        if (titanTrans != null)
        {
            CameraUtils cameraCtr = CameraUtils.Instance;

            // Any camera motion already in progress is stopped, and the controller is set to move
            // first and then zoom.
            cameraCtr.StopCamera();
            cameraCtr.CameraCtr.m_movezoom =
                MainCameraController.MoveOrZoom.MoveFirst;

            // The view target is in the ground plane: x and z offset from the titan. For example,
            // a titan at (10, y, 5) gives (9.7, 5.3).
            Vector2 viewPos = new Vector2(
                titanTrans.position.x + zoomOffX,
                titanTrans.position.z + zoomOffZ);

            // The zoom target height is the tile height plus the base height. It is used with the
            // view point to give the 3D zoom position.
            float height =
                CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseHeight;

            Vector3 zoomPosWithHeight = new Vector3(viewPos.x, height, viewPos.y);
            cameraCtr.CameraCtr.m_isZoomAfterMove = true;
            cameraCtr.CameraCtr.m_ZoomTargetPosWithHeight = zoomPosWithHeight;

            // Starts the move. The zoom call that follows goes to distance 20 and runs endCall
            // when it finishes.
            cameraCtr.MoveToPosition(viewPos, false, 0.2f, null, null, 0.5f, 0.5f);
            cameraCtr.ZoomToDis(zoomDistance, endCall, 0.5f, 0.5f, zoomSpeed);
        }
    }

    public void SetRepairAnimPlay(bool play)
    {
        if (ornamentTrans != null)
        {
            BuildingEffectAnim anim = ornamentTrans.GetComponent<BuildingEffectAnim>();
            // Every animation is set to ping-pong, so it plays back and forth until it is stopped.
            for (int i = 0; i < anim.anims.Length; i++)
            {
                anim.anims[i].wrapMode = WrapMode.PingPong;
            }
            anim.SetAnimPlay(play);
            if (play)
                animPlayTime = animMaxPlayTime;
            startPlayAnim = play;
        }
    }

    public void SetRepairChildAnimPos()
    {
        if (ornamentTrans != null)
        {
            BuildingEffectAnim anim = ornamentTrans.GetComponent<BuildingEffectAnim>();
            // Needs at least two railings and two cranes on the ornament's BuildingEffectAnim.
            anim.railings[0].transform.localPosition = pos1;
            anim.railings[1].transform.localPosition = pos2;
            anim.cranes[0].transform.localPosition = pos3;
            anim.cranes[1].transform.localPosition = pos4;
        }
    }

    public void SetShowMissionTip(int tipIndex, bool isAble, string key1,
            string key2, string args, double dbID, string extraArg = null)
    {
        TipPos[] tps = this.transform.GetComponents<TipPos>();
        // tipIndex must be less than the number of TipPos components here. The second check skips
        // an entry that Unity reports as destroyed.
        if (tps != null && tps[tipIndex])
        {
            tps[tipIndex].Init(isAble, key1,
            key2, args, dbID, 0, 0, extraArg);
        }
    }

}
