/*
 * Draws the player's health and shield bars by scaling their x to current over maximum each frame,
 * and shows shield and bomb counts as text. A bomb press spends one stored bomb through
 * PreferenceManager, plays a sound, fires through PlayerEntity and refreshes the count.
 */
using UnityEngine;

public class HUDHandler : MonoBehaviour
{
    public PlayerCollisionScript player;
    public GameObject healthBar;
    public GameObject sheildBar;
    public TextMesh sheildCount;
    public TextMesh bombCount;

    /// <summary>
    /// Separate reference used only for firing bombs; the lower-case player supplies health and
    /// shield values.
    /// </summary>
    [SerializeField]
    PlayerEntity Player;

    void Start()
    {
        updateSheildCount();
        updateBombText();
    }

    void Update()
    {
        // Zero or negative health is pinned to an empty bar so a negative ratio never mirrors the
        // bar.
        if (player.getCurrentHealth() <= 0)
        {
            healthBar.transform.localScale = new Vector3(0, 1, 1);
        }
        else
        {
            healthBar.transform.localScale = new Vector3(player.getCurrentHealth() / player.getMaxHealth(), 1, 1);
        }

        // Same clamping as health, applied to the shield bar.
        if (player.getCurrentSheild() <= 0)
        {
            sheildBar.transform.localScale = new Vector3(0, 1, 1);
        }
        else
        {
            sheildBar.transform.localScale = new Vector3(player.getCurrentSheild() / player.getMaxSheild(), 1, 1);
        }


    }

    public void updateSheildCount()
    {
        sheildCount.text = Constant.SHEILD_INVETORY_COUNT.ToString();
    }

    private void onSheildPressed()
    {
        player.useSheildItem();
        updateSheildCount();
    }

    public void onBombPressed()
    {
        // Nothing happens unless at least one bomb is recorded as bought; the count shown
        // afterward is read back from PreferenceManager.
        if(PreferenceManager.GetWeaponBought(Constant.SecondaryWeapon.Bomb.ToString()) > 0)
        {
            PreferenceManager.SetWeaponConsumed(Constant.SecondaryWeapon.Bomb.ToString(), 1);

            Constant.getSoundManager().playSound(Constant.Sounds.PLAYERDROPBOMB);
            Player.fireBomb();
            updateBombText();
        }
    }

    void updateBombText()
    {
        bombCount.text = PreferenceManager.GetWeaponBought(Constant.SecondaryWeapon.Bomb.ToString()) + "";
    }



}
