// Stand-in for the Spine runtime (spine-unity): a SkeletonRenderer whose skeleton is posed by an
// AnimationState each frame (Update: advance the state by Time.deltaTime * timeScale, then apply
// it and update the world transforms). No drawing.
// This project's additions, written from their callers (SkeletonDataControl, MapBattleBoatUVAnim,
// AllianceCSWarPointAnim):
// - isSimp: the simplified update; time is gathered in addTime and applied in steps of
//   SimpStepTime (1/30 s, one frame of the project's sprite-sheet animations) instead of every frame;
// - addTime: the time gathered and not yet applied;
// - AnimUpdate(delta): advances the state only; ToUpdate(): applies the state to the skeleton;
// - SetTimeNow(time): puts track 0's play head at time (dropping the gathered time);
// - ModifyRenderObject(material): sets the material of the GameObject's Renderer.
using Spine;
using UnityEngine;

public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation
{
    /// <summary>Step of the simplified update (isSimp).</summary>
    public const float SimpStepTime = 1f / 30f;

    public float timeScale = 1;
    public bool loop;
    public bool isSimp;
    public float addTime;

    [System.NonSerialized]
    public Spine.AnimationState state;

    [SerializeField]
    private string _animationName;

    public event UpdateBonesDelegate UpdateLocal;
    public event UpdateBonesDelegate UpdateWorld;
    public event UpdateBonesDelegate UpdateComplete;

    /// <summary>Track 0's animation; setting it plays that animation (with loop), empty clears the track.</summary>
    public string AnimationName
    {
        get
        {
            TrackEntry entry = state == null ? null : state.GetCurrent(0);
            return entry == null ? null : entry.Animation.Name;
        }
        set
        {
            if (value == _animationName) return;
            _animationName = value;
            if (!valid) return;
            if (string.IsNullOrEmpty(value))
            {
                state.ClearTrack(0);
            }
            else
            {
                state.SetAnimation(0, value, loop);
            }
        }
    }

    /// <summary>A new skeleton and a new state; the serialized animation name starts on track 0.</summary>
    public override void Reset()
    {
        base.Reset();
        state = null;
        addTime = 0;
        if (!valid) return;
        state = new Spine.AnimationState(skeletonDataAsset.GetAnimationStateData());
        if (!string.IsNullOrEmpty(_animationName))
        {
            state.SetAnimation(0, _animationName, loop);
            AnimUpdate(0);
            ToUpdate();
        }
    }

    public virtual void Update()
    {
        if (!valid) return;
        addTime += Time.deltaTime * timeScale;
        if (isSimp && addTime < SimpStepTime) return;
        float delta = addTime;
        addTime = 0;
        AnimUpdate(delta);
        ToUpdate();
    }

    /// <summary>Advances the skeleton's clock and the state's play heads (Complete, Start, End fire here).</summary>
    public void AnimUpdate(float deltaTime)
    {
        if (!valid) return;
        skeleton.Update(deltaTime);
        state.Update(deltaTime);
    }

    /// <summary>Poses the skeleton from the state (user events fire here) and updates its world transforms.</summary>
    public void ToUpdate()
    {
        if (!valid) return;
        state.Apply(skeleton);
        if (UpdateLocal != null) UpdateLocal(this);
        skeleton.UpdateWorldTransform();
        if (UpdateWorld != null)
        {
            UpdateWorld(this);
            skeleton.UpdateWorldTransform();
        }
        if (UpdateComplete != null) UpdateComplete(this);
    }

    public void SetTimeNow(float time)
    {
        if (!valid) return;
        addTime = 0;
        state.SetTimeNow(time);
    }

    public void ModifyRenderObject(Material material)
    {
        Renderer r = GetComponent<Renderer>();
        if (r != null) r.sharedMaterial = material;
    }
}
