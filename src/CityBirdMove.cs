using UnityEngine;

/// <summary>
/// A bird circling over the city. It flies round center at the distance it starts from, facing
/// its way, and stays inside the limits, which are offsets from the building parent's position
/// (x from leftLimit to rightLimit, z from bottomLimit to topLimit).
/// </summary>
public class CityBirdMove : MonoBehaviour
{
    public Vector3 buildingParentPosition;
    public Vector3 center;
    public float topLimit;
    public float bottomLimit;
    public float leftLimit;
    public float rightLimit;
    public bool move;

    /// <summary>
    /// Flight speed along the circle, world units per second.
    /// </summary>
    public float speed = 0.1f;

    private float m_radius;
    private float m_angle;
    private float m_height;
    private bool m_clockwise;

    public void Init()
    {
        Vector3 offset = transform.position - center;
        offset.y = 0;
        m_radius = Mathf.Max(offset.magnitude, 0.05f);
        m_angle = Mathf.Atan2(offset.z, offset.x);
        m_height = transform.position.y;
        m_clockwise = Random.Range(0, 2) == 1;
    }

    void Update()
    {
        if (!move || m_radius <= 0)
        {
            return;
        }
        float step = speed * Time.deltaTime / m_radius;
        m_angle += m_clockwise ? -step : step;

        Vector3 pos = center + new Vector3(Mathf.Cos(m_angle), 0, Mathf.Sin(m_angle)) * m_radius;
        pos.x = Mathf.Clamp(pos.x, buildingParentPosition.x + leftLimit, buildingParentPosition.x + rightLimit);
        pos.z = Mathf.Clamp(pos.z, buildingParentPosition.z + bottomLimit, buildingParentPosition.z + topLimit);
        pos.y = m_height;

        Vector3 dir = pos - transform.position;
        if (dir.sqrMagnitude > 0)
        {
            transform.rotation = Quaternion.LookRotation(dir);
        }
        transform.position = pos;
    }
}
