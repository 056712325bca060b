/*
 * Holds sprite lists that callers fetch by number: 0, 1 and 2 select the general, main-ship icon
 * and main-ship skill lists, and any other index returns null.
 */
using UnityEngine;
using System.Collections.Generic;
public class SpritesContainer : MonoBehaviour{

	public Dictionary<string,Sprite> container = new Dictionary<string, Sprite>();
	public List<Sprite>  sprites = new List<Sprite>();
	public List<Sprite> mainShipIconSprites = new List<Sprite>();
	public List<Sprite> mainShipSkillSprites = new List<Sprite>();

	public List<Sprite> GetSpritesListByIndex(int index)
	{
		if (index == 0) {
			return sprites;
		}
		else if (index == 1) {
			return mainShipIconSprites;
		}
		else if (index == 2) {
			return mainShipSkillSprites;
		}
		return null;
	}
}
