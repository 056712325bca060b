using UnityEngine;

/// <summary>
/// The debug panel (prefab "DebugUI" in the Debug bundle) and the switches it toggles for the
/// battle boats' animation paths.
/// </summary>
public class DebugUI : MonoBehaviour
{
    public static DebugUI Instance;

    //战斗船只原地旋转，用来检查朝向
    public static bool boatRotate = false;

    //战斗船只播放开火动画
    public static bool boatFight = false;

    //骨骼动画使用固定帧的开火动画
    public static bool useSkeletonAnimFixedFrame = false;

    //测试骨骼动画时轮换动画
    public static bool changeAnim = false;

    //UV动画改写网格UV，而不是材质的偏移
    public static bool meshUVAnim = false;

    public static bool IsMeshUVAnim()
    {
        return meshUVAnim;
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
