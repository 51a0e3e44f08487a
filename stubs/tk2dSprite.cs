// Plain stand-in for the 2D Toolkit sprite (tk2dSprite), written for this project; the art is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSprite : MonoBehaviour
{
	static readonly List<string> names = new List<string>();

	public Color color = new Color(1, 1, 1, 1);
	public int spriteId;

	public int GetSpriteIdByName(string name)
	{
		int id = names.IndexOf(name);
		if (id < 0)
		{
			names.Add(name);
			id = names.Count - 1;
		}
		return id;
	}

	public void SetSprite(string name)
	{
		spriteId = GetSpriteIdByName(name);
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return new tk2dSpriteDefinition { name = spriteId >= 0 && spriteId < names.Count ? names[spriteId] : "" }; }
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		return CurrentSprite;
	}
}
