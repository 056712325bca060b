/*
 * Shows one flag from a 10 by 10 texture atlas by offsetting a per-instance copy of the flag
 * mesh's UVs. A static counter tracks how many flags are enabled, so a shared material's
 * face-direction vector switches when the count crosses between one and two.
 */
using UnityEngine;

public class PlayerFlag : MonoBehaviour {
    public const int FLAG_ATLAS_WIDTH = 10;
    public const int FLAG_ATLAS_HEIGHT = 10;
    public const float TEX_WIDTH = 1 / (float)FLAG_ATLAS_WIDTH;
    public const float TEX_HEIGHT = 1 / (float)FLAG_ATLAS_HEIGHT;

    public GameObject flagObj;
    public static int total;

    public Material flagMaterial;

    private Mesh _flagMesh;
    private static Vector2[] _uvo = null;
    private Vector2[] _uvs = null;

    private void OnEnable()
    {
        OnTotalChange(total, total+1);
        total += 1;
    }

    private void OnDisable()
    {
        int newTotal = Mathf.Max(0, total - 1);
        OnTotalChange(total, newTotal);
        total = newTotal;
    }

    private void OnTotalChange(int before, int after)
    {
        if (flagMaterial == null) return;

        // The vector is written only when the count crosses that boundary: 1 to 2 sets (0, 0.007,
        // 1, 0) and 2 to 1 sets (0, 10, 2, 0), while 0 to 1 or 3 to 4 change nothing.
        if (before < 2 && after < 2) return;
        if (before > 1 && after > 1) return;

        Vector4 dir = after <= 1 ? new Vector4(0, 10, 2.0f, 0) : new Vector4(0, 0.007f, 1.0f, 0);
        flagMaterial.SetVector(PropertyToId.Property_ID_FACE_DIR, dir);
    }

    private void Awake()
    {
        if (flagObj == null)
        {
            DebugUtils.LogError("flag object not assigned!");
            return;
        }

        MeshFilter filter = flagObj.GetComponent<MeshFilter>();
        if (filter == null) return;

        // The base UVs are read once, from the first flag to wake, and are shared by every
        // instance. The unshifted set goes into uv1, and the kept set is moved down by 0.9 in v.
        if(_uvo == null)
        {
            Mesh sharedMesh = filter.sharedMesh;
            _uvo = sharedMesh.uv;
            sharedMesh.uv1 = _uvo;

            int uvCount = _uvo.Length;
            Vector2 dir = new Vector2(0, 0.9f);
            for(int i = 0; i < uvCount; i++)
            {
                _uvo[i] -= dir;
            }
        }

        // Reading mesh gives this instance its own mesh copy, which OnDestroy releases.
        _flagMesh = filter.mesh;
    }

    private void OnDestroy()
    {
        Object.Destroy(_flagMesh);
    }
	
    public void SetFlag(int flagId)
    {
        _flagMesh.uv = ReCalculateUV(flagId);
    }

    public Vector2[] ReCalculateUV(int flagId)
    {
        int l = _uvo.Length;
        if(_uvs == null)
        {
            _uvs = new Vector2[l];
        }

        // flagId 23 gives row 2 and column 3, so every base UV is offset by (0.3, 0.7).
        int x = flagId / FLAG_ATLAS_WIDTH;
        int y = flagId % FLAG_ATLAS_HEIGHT;
        float equ = y * TEX_WIDTH;
        float e2u = 1 - (x + 1) * TEX_HEIGHT;
        Vector2 newBase = new Vector2(equ, e2u);
       
        for (int i = 0; i < l; i++)
        {
            _uvs[i] = _uvo[i] + newBase;
        }

        return _uvs;
    }

    public void PlayRaiseAnim()
    {
        if (flagObj == null)
        {
            return;
        }

        Animation anim = flagObj.GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play();
        }
    }
}
