// Stand-in for BGFXBloom, a bloom image effect (no registry serves it). No drawing: it keeps the
// settings the game sets (enabled, downSample) and clamps downSample to at least 1.
using UnityEngine;

public class BGFXBloom : MonoBehaviour
{
    public float threshold = 0.5f;
    public float intensity = 1f;
    public float blurSize = 1f;

    [SerializeField]
    private int m_downSample = 2;

    /// <summary>Render-target size divisor (1 = full size).</summary>
    public int downSample
    {
        get { return m_downSample; }
        set { m_downSample = Mathf.Max(1, value); }
    }
}
