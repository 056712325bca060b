/*
 * Two value types each pair an identifier, a string in one and an integer in the other, with a
 * world position and radius.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine.Events;

public struct petHabitatBuildingAttr
{
	public string name;
	public Vector3 pos;
	public float m_radius;
	/// <summary>
	/// A default instance skips this constructor, leaving a null name and zero radius.
	/// </summary>
	public petHabitatBuildingAttr(string name, Vector3 pos,float m_radius)
	{
		this.name = name;
		this.pos = pos;
		this.m_radius = m_radius;
	}
}

public struct petHabitatBigAnimAttr
{
    public int petid;
    public Vector3 pos;
    public float m_radius;
    public petHabitatBigAnimAttr(int petid, Vector3 pos, float m_radius)
    {
        this.petid = petid;
        this.pos = pos;
        this.m_radius = m_radius;
    }
}
