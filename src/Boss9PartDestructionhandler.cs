/*
 * When called, swaps each listed sprite to its current name plus "Des" and removes any Cannon on
 * it.
 */
using UnityEngine;

public class Boss9PartDestructionhandler : MonoBehaviour 
{
    public tk2dSprite[] spritesToSetAsDestroyed;

    private void DestoryingSelfHook()
    {
        foreach (tk2dSprite item in spritesToSetAsDestroyed)
        {
            item.SetSprite(item.CurrentSprite.name + "Des");
            Cannon c = item.GetComponent<Cannon>();
            if (c != null)
                Destroy(c);
        }
    }
}
