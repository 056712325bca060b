/*
 * Moves an object in a straight line between two map positions over a server-time window, then
 * removes itself. Init decodes the start and end map keys into positions on the y = 0 plane, aims
 * the object and derives a speed; Update places it by elapsed server time until the end time, when
 * it unregisters from WorldMapMgr's moving list, returns its mesh to the pool and hands pooled
 * objects to WorldMapMgr.DestroyPoint, destroying any other.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectMoving : MonoBehaviour
{
    private long m_playerID;
    private int m_objID;
    private double m_startTime;
    private double m_endTime;
    private Vector3 m_srcPos;
    private Vector3 m_destPos;
    private float m_distance;
    private float m_speed;
    private Vector3 m_defaultForward;

    protected ShipUVAnim m_ShipPos;

    void Update() 
    {
        if (Camera.main != null)
        {
            double serverTime = GameUtils.ServerTimeMSec;

            if (serverTime < m_endTime)
            {
                // Speed is in units per server millisecond: distance 100 over a 10000 ms window
                // gives 0.01, so 2500 ms in, moved is 25 and the lerp fraction is 0.25; Lerp
                // clamps the fraction to 0..1.
                float moved = (float)(m_speed * (serverTime - m_startTime));

                transform.position = Vector3.Lerp(m_srcPos, m_destPos, moved / m_distance);
            }
            else
            {
				
                gameObject.transform.LookAt(m_defaultForward);

                // 将自己隐藏起来
                enabled = false;
                // With the component disabled this branch runs once; the entry removed is keyed by
                // the player and object ids given to Init.
                WorldMapMgr.getInstance().m_movingObjs[m_playerID].Remove(m_objID);

                ForDemoFakeBase forDemo = gameObject.GetComponent<ForDemoFakeBase>();
                GameObject meshObj = null;
                if (forDemo != null)
                {
                    meshObj = forDemo.mesh;
                    forDemo.mesh = null;
                }
                else
                {
                    GameObject mesh = gameObject.transform.FindChild("Mesh").gameObject;
                    if (mesh.transform.childCount > 0)
                    {
                        meshObj = mesh.transform.GetChild(0).gameObject;
                    }
                }
                PoolManager.Despawn(meshObj);

                if (gameObject.GetComponent<PoolObject>())
                {
                    WorldMapMgr.getInstance().DestroyPoint(gameObject,false);
                }
                else
                {
                    GameObject.Destroy(gameObject);
                }
            }

        }
    }

    public void Init(long playerID, int objID, double startTime, double endTime, int srcPos, int destPos)
    {
        // Init requires a ForDemoFakeBase with a mesh; a ShipUVAnim on that mesh is optional.
        GameObject meshObj = gameObject.GetComponent<ForDemoFakeBase>().mesh;
        m_ShipPos = meshObj.GetComponent<ShipUVAnim>();
        if (m_ShipPos)
        {
            m_ShipPos.Reset();
        }

		enabled = true;
		m_playerID = playerID;
        m_objID = objID;
        m_startTime = startTime;
        m_endTime = endTime;
        int x, y;
        WorldMapConfig.DecMapKey(srcPos, out x, out y);
        Vector2 pos = WorldMapConfig.CoordinateToPos(x, y);
        m_srcPos = new Vector3(pos.x, 0, pos.y);

        WorldMapConfig.DecMapKey(destPos, out x, out y);
        pos = WorldMapConfig.CoordinateToPos(x, y);
        m_destPos = new Vector3(pos.x, 0, pos.y);
        m_defaultForward = gameObject.transform.forward;
        gameObject.transform.forward = m_destPos - m_srcPos;
        if (m_ShipPos)
        {
            m_ShipPos.SetMatAndRot(transform.rotation.eulerAngles.y);
        }

        m_distance = Vector3.Distance(m_destPos, m_srcPos);
        m_speed = (float)(m_distance / (m_endTime - m_startTime));

        // Calling Update right away places the object for the current server time before the first
        // frame.
        Update();
    }
}
