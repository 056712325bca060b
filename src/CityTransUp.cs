/*
 * Spawns a copy of cityUpParticle at this object's position as soon as Start runs. It then
 * destroys the copy and this object one second after the particle duration. RaiseUp does the same
 * behind a one-second wait.
 */
using UnityEngine;
using System.Collections;

public class CityTransUp : MonoBehaviour {

	public GameObject cityUpParticle;
	
	private GameObject cityUp;
	
	void Start () 
	{
        Up();
	}

    /// <summary>
    /// This must be started as a coroutine.
    /// </summary>
    IEnumerator RaiseUp()
    {
        yield return new WaitForSeconds(1f);
        cityUp = Object.Instantiate(cityUpParticle) as GameObject;
        cityUp.transform.position = transform.position;
        cityUp.SetActive(true);
        StartCoroutine("DestroySelf");
    }

    void Up()
    {
        cityUp = Object.Instantiate(cityUpParticle) as GameObject;
        cityUp.transform.position = transform.position;
        cityUp.SetActive(true);
        // The coroutine is started by its string name, so renaming DestroySelf stops it from
        // starting.
        StartCoroutine("DestroySelf");
    }
	
	IEnumerator DestroySelf()
	{
		yield return new WaitForSeconds(cityUp.particleSystem.duration + 1.0f);
		Destroy(cityUp);
		Destroy(gameObject);
	}
}
