using UnityEngine;

/// <summary>
/// Plays the game's sound effects: one AudioSource for each Constant.Sounds member, in its order.
/// Silent while music and sound are switched off.
/// </summary>
public class SoundManagerScript : MonoBehaviour {

	public AudioSource[] sounds;

	public void playSound(Constant.Sounds pSound)
	{
		if(Constant.isMusicEnabled)
			sounds[(int)pSound].Play();
	}
}
