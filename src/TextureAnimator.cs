/*
 * Plays frame-by-frame texture animations on the target object's material. Initialize collects the
 * TextureAnimation components under AnimationContainer, keyed by AnimationName, and builds a
 * Stopped/Playing/Paused state machine. Only then does it enable the component, because Update
 * drives that machine every frame. SetAnimation picks the clip, and Play, Stop and TogglePause
 * send events to the machine. Entering Playing resets to frame 0 only when there is no previous
 * state or it was Stopped, so resuming from Paused keeps the current frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextureAnimator : MonoBehaviour
{
	public GameObject AnimationTarget;
	public GameObject AnimationContainer;
	public Material BaseMaterial;
	
	private Dictionary<string, TextureAnimation> animationInfos;
	private Fsm fsm;
	private float timeCount;
	private TextureAnimation currentAnimationInfo;
	private int currentFrameIndex;
	
	private void Awake()
	{
		// Update calls fsm, which does not exist until Initialize runs, so the component stays
		// disabled until then.
		enabled = false;
		
		if(BaseMaterial != null)
		{
			AnimationTarget.renderer.material = BaseMaterial;
		}
	}
	
	private void Update()
	{
		fsm.Update();
	}
	
	public void Initialize()
	{
		animationInfos = new Dictionary<string, TextureAnimation>();
		
		TextureAnimation[] components = AnimationContainer.transform.GetComponentsInChildren<TextureAnimation>();
		
		foreach (var animInfo in components)
		{
			// Dictionary.Add throws if two components share an AnimationName.
			animationInfos.Add(animInfo.AnimationName, animInfo);
		}
		
		initializeFsm();
		enabled = true;
	}
	
	public void PlayTextureAnimation(string name)
	{
		SetAnimation(name);
		Play();
	}
	
	public void PlayTextureAnimImmediately(string name)
	{
		// Sending Stop first means a Playing or Paused animation re-enters Playing from Stopped,
		// which restarts the clip at frame 0.
		Stop();
		PlayTextureAnimation(name);
	}
	
	public void SetAnimation(string name)
	{
		if(!animationInfos.ContainsKey(name))
		{
			Debug.LogError("TextureAnimator::SetAnimation -> Animation named \"" + name + "\" was not found");
			// An unknown name leaves the previous selection in place.
			return;
		}
		
		currentAnimationInfo = animationInfos[name];
	}
	
	public void Play()
	{
		if(currentAnimationInfo == null)
		{
			Debug.LogError("TextureAnimator::Play -> An animation needs to be selected first.");
			return;
		}

		fsm.HandleEvent(Events.Play);
	}
	
	public void Stop()
	{
		fsm.HandleEvent(Events.Stop);
	}
	
	public void TogglePause()
	{
		fsm.HandleEvent(Events.TogglePause);
	}

	private void updateMaterial()
	{
		if(currentAnimationInfo != null)
		{
			AnimationTarget.renderer.material.mainTexture = currentAnimationInfo.Frames[currentFrameIndex];
		}
	}

	// FSM
	
	private enum States
	{
		Stopped,
		Playing,
		Paused
	}

	private enum Events
	{
		Stop,
		Play,
		TogglePause
	}

	private void initializeFsm()
	{
		fsm = new Fsm();
		
		fsm.AddState(States.Stopped);
		fsm.AddState(States.Playing, playingInit, playingUpdate);
		fsm.AddState(States.Paused);
		
		fsm.AddEvent(Events.Stop);
		fsm.AddEvent(Events.Play);
		fsm.AddEvent(Events.TogglePause);
		
		fsm.SetRelation(States.Stopped, Events.Play, States.Playing);
		
		fsm.SetRelation(States.Playing, Events.Stop, States.Stopped);
		fsm.SetRelation(States.Playing, Events.TogglePause, States.Paused);
		
		fsm.SetRelation(States.Paused, Events.TogglePause, States.Playing);
		fsm.SetRelation(States.Paused, Events.Play, States.Playing);
		fsm.SetRelation(States.Paused, Events.Stop, States.Stopped);
		
		fsm.Start(States.Stopped);
	}

	private void playingInit()
	{
		if(fsm.PreviousStateKey == null || (States)fsm.PreviousStateKey == States.Stopped)
		{
			currentFrameIndex = 0;
			updateMaterial();
		}
		
		// Countdown until the next frame, for example Fps 10 gives 0.1 seconds per frame.
		timeCount = 1.0f / currentAnimationInfo.Fps;
	}
	
	private void playingUpdate()
	{
		// The frame advances on the first update where the countdown has reached zero or below.
		if(timeCount > 0.0f)
		{
			timeCount -= Time.deltaTime;
			return;
		}
		
		timeCount = 1.0f / currentAnimationInfo.Fps;
		
		currentFrameIndex += 1;
		
		if(currentFrameIndex >= currentAnimationInfo.Frames.Length)
		{
			switch (currentAnimationInfo.PlayMode)
			{
			case PlayModeOption.Once:
				// The index is left one past the end, but no texture is read here, and the next
				// Play from Stopped resets it.
				fsm.HandleEvent(Events.Stop);
				break;
			case PlayModeOption.Looped:
				currentFrameIndex = 0;
				updateMaterial();
				break;
			case PlayModeOption.ClampForever:
				// The index is pulled back to the last frame, so that texture stays shown while
				// the state remains Playing.
				currentFrameIndex -= 1;
				break;
			default:
				break;
			}
		}
		else
		{
			updateMaterial();
		}
	}
}
