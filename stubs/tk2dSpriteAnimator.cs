// Plain stand-in for the 2D Toolkit sprite animator (tk2dSpriteAnimator), written for this project.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	public int spriteId;
	public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps = 30;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

	public tk2dSpriteAnimationFrame GetFrame(int i)
	{
		return frames[i];
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	// Clips the host gives the animator; the first one is the default clip.
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dSpriteAnimationClip clip;
	bool playing;
	float clipTime;
	int lastFrame;

	public tk2dSprite Sprite
	{
		get { return GetComponent<tk2dSprite>(); }
	}

	tk2dSpriteAnimationClip CurrentOrDefault
	{
		get { return clip ?? (clips.Count > 0 ? clips[0] : null); }
	}

	public void Play(string name)
	{
		tk2dSpriteAnimationClip found = clips.Find(c => c.name == name);
		if (found != null)
			Begin(found, 0);
	}

	public void PlayFrom(float startTime)
	{
		if (CurrentOrDefault != null)
			Begin(CurrentOrDefault, startTime);
	}

	public void SetFrame(int i)
	{
		clip = CurrentOrDefault;
		if (clip == null)
			return;
		ShowFrame(i);
		lastFrame = i;
		clipTime = i / clip.fps;
	}

	public void StopAndResetFrame()
	{
		playing = false;
		if (CurrentOrDefault != null)
			SetFrame(0);
	}

	void Begin(tk2dSpriteAnimationClip c, float startTime)
	{
		clip = c;
		clipTime = startTime;
		lastFrame = (int)(startTime * c.fps) - 1;
		playing = true;
	}

	void ShowFrame(int i)
	{
		if (Sprite != null && i < clip.frames.Length)
			Sprite.spriteId = clip.frames[i].spriteId;
	}

	void Update()
	{
		if (!playing)
			return;
		clipTime += Time.deltaTime;
		int last = clip.frames.Length - 1;
		int target = System.Math.Min((int)(clipTime * clip.fps), last);
		// Events fire for every frame reached, also those skipped over in a long step.
		while (playing && lastFrame < target)
		{
			lastFrame++;
			ShowFrame(lastFrame);
			if (!string.IsNullOrEmpty(clip.frames[lastFrame].eventInfo) && AnimationEventTriggered != null)
				AnimationEventTriggered(this, clip, lastFrame);
		}
		// Every clip here plays once and stops on its last frame; tk2d clips can also loop or
		// ping-pong, as their wrap mode sets.
		if (lastFrame >= last)
			playing = false;
	}
}
