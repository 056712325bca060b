/*
 * Tints the sea tile's shared material from the normal color toward the wonder color as the
 * camera's sea-level position nears points listed for the current map type. Start finds the Tile
 * child of the sea_map object, and Update recolors it every frame. Both steps are skipped when
 * CameraUtils.Instance.debug is set. RefreshCameraColor does nothing while there is no main
 * camera. Because the color is written to sharedMaterial, every renderer using that material
 * changes with it.
 */
using UnityEngine;
 

public class CameraWonder : MonoBehaviour {

	private Transform tile;
	public Color normal;

	public Color wonder;

    [Range(0, 17)]
	public float radius;

	public Color center;

	void Start()
	{
        if (!CameraUtils.Instance.debug)
        {
            tile = GameObject.Find("sea_map").transform.FindChild("Tile");
            RefreshCameraColor();
        }
	}

	void Update()
	{      
        if (!CameraUtils.Instance.debug)
        {
            RefreshCameraColor();
        }
	}

    public void RefreshCameraColor()
    {
        if (Camera.main != null)
        {
            NewRefreshCameraColor();
        }
    }

    void NewRefreshCameraColor()
    {
        Vector3 seaLevelPos = WorldMapConfig.CalcSeaLevelPos();
        Vector2 cameraSeaPos = new Vector2(seaLevelPos.x, seaLevelPos.z);
        MapTypeInfo mapType = TerrainManager.getInstance().GetMapTypeInfo(RoleMgr.CurrentRole.mapType);
        float factor = 0;

        // Each entry holds a map coordinate in x and y, and a falloff radius in z that is cut to
        // an int. The factor is 1 at the point and falls linearly to 0 at that radius, and the
        // largest factor over all entries wins. For example, radius 10 and distance 4 give 1 -
        // 4/10 = 0.6. With no entries the factor stays 0 and the tile gets the normal color.
        foreach (Vector3 pos in mapType.ColorOceans)
        {
            int recError = (int)pos.z;
            Vector2 coord = WorldMapConfig.CoordinateToPos(new Vector2(pos.x, pos.y));
            float dis = Vector2.Distance(coord, cameraSeaPos);
            float curFactor = Mathf.Max(1 - dis / (recError),0);
            factor = Mathf.Max(curFactor, factor);
        }
        Color rgb = Color.Lerp(normal, wonder, factor);
        tile.renderer.sharedMaterial.SetColor(PropertyToId.Property_ID_BASE_COLOR, rgb);
    }

    void OldRefreshCameraColor()
    {
        Vector3 cameraPos = WorldMapConfig.CalcSeaLevelPos();

        float factor = 1;
        // Outside the radius, the factor goes from 1 at the radius to 0 at the boundary point in
        // the camera's direction, blending normal into wonder. Inside the radius, it blends wonder
        // into center as the camera nears the origin. A magnitude equal to the radius, or below
        // 0.01, leaves the color as it was.
        if (cameraPos.magnitude > radius)
        {
            Vector2 c = new Vector2(cameraPos.x, cameraPos.z);
            Vector2 coord = WorldMapConfig.PosToCoordinate(c);
            Vector2 pos = GetCrossPointSquar(c);
            // The boundary point may come back on the opposite side of the origin. Keeping
            // whichever of pos and -pos lies nearer c keeps it in the camera's direction.
            if (Vector2.Distance(pos, c) > Vector2.Distance(-pos, c))
            {
                pos = -pos;
            }
            
            factor = 1-(c.magnitude - radius) / (pos.magnitude - radius);           
            Color _c = Color.Lerp(normal, wonder, factor);
            tile.renderer.sharedMaterial.SetColor(PropertyToId.Property_ID_BASE_COLOR, _c);
        }
        else if (cameraPos.magnitude < radius && cameraPos.magnitude > 0.01f)//海洋的半径
        {
            factor = 1 - cameraPos.magnitude / radius;
            Color _c = Color.Lerp(wonder, center, factor);
            tile.renderer.sharedMaterial.SetColor(PropertyToId.Property_ID_BASE_COLOR, _c);
        }
    }
	/// <summary>
	/// Chooses a line by the x/y ratio of pos, then returns where the line through the origin along
	/// pos meets it. Case 1 meets y - x = 52, and case 2 meets x + y = 28. For example, pos (1,3)
	/// has ratio 0.33, which gives case 2 with tan 3 and returns (7,21).
	/// </summary>
	private Vector2 GetCrossPointSquar(Vector2 pos)
	{
		int quad = 0;
		float dir = pos.x / pos.y;
		if (dir >= -10.0f / 3.0f && dir <= -0.3f)
		{
			quad = 1;
		}
		else
		{
			quad = 2;
		}
		
		float tan = pos.y / pos.x;
		switch (quad)
		{
			case 1:
				return new Vector2(52 / (tan - 1), (52 * tan) / (tan - 1));
			case 2:
				return new Vector2(28 / (tan  + 1), (28 * tan) / (1 + tan));
                
			default:
				return Vector2.zero;
			
		}
	}
    /// <summary>
    /// Chooses a line by the quadrant of coord around (256,512), then intersects the line along pos
    /// with it. Quadrants 1 and 3 use 3x + y = -80 and 3x + y = 80. Quadrants 2 and 4 use x + 3y =
    /// 80 and x + 3y = -80.
    /// </summary>
    private Vector2 GetCrossPoint(Vector2 coord,Vector2 pos)
    {
        Vector2 w = coord - new Vector2(256, 512);
        int quad = 0;

        if (w.x >= 0 && w.y >= 0)
        {
            quad = 1;
        }
        else if (w.x < 0 && w.y >= 0)
        {
            quad = 2;
        }
        else if (w.x < 0 && w.y < 0)
        {
            quad = 3;
        }
        else if (w.x >= 0 && w.y < 0)
        {
            quad = 4;
        }
        
        float tan = pos.y / pos.x;
        switch (quad)
        {
            case 1:
                return new Vector2(-80 / (3 + tan), -80 * tan / (3 + tan));
            case 2:
                return new Vector2(80 / (1 + 3 * tan), 80 * tan / (1 + 3 * tan));
            case 3:
                return new Vector2(80 / (3 + tan), 80 * tan / (3 + tan));
            case 4:
                return new Vector2(-80 / (1 + 3 * tan), -80 * tan / (1 + 3 * tan));
            default:
                return Vector2.zero;
               
        }
    }

}
