/*
 * Lazily created singleton that holds a reference to the main camera controller. CameraCtr stays
 * null until DoInit has run, so DoInit must be called before CameraCtr is used.
 */
using UnityEngine;


/// <summary>
/// 世界地图管理
/// </summary>
public class NewWorldMapMgr {

    private static NewWorldMapMgr m_instance;
    public MainCameraController CameraCtr;
    GameObject tileSelected;

    Vector3 m_tileScale;
    CreateOceanTile oceanTileControl = null;

    public Vector2 m_coord;

   

	public static NewWorldMapMgr Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new NewWorldMapMgr();
			}
			return m_instance;
		}
	}

    public void DoInit()
    {
        CameraCtr = MainCameraController.Instance;
    }

}
