/*
 * Sets up two clips on the referenced Animation for layered playback and lets keys replay them.
 * Start first configures the secondary state: wrap mode, layer 10, full weight, and a blend mode
 * and mixing transforms chosen by AnimationMix. It then puts the primary on layer 1 and plays it.
 * Update plays the primary on A and the secondary on S.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationTest : MonoBehaviour {

	public Animation AnimationReference;
	
	public WrapMode PrimaryAnimationWrapMode = WrapMode.Loop;
	public string PrimaryAnimationName;
	
	public WrapMode SecondaryAnimationWrapMode = WrapMode.Once;
	public string SecondaryAnimationName;

	public AnimationMixOption AnimationMix;
	
	
	public List<Transform> FullyRecursiveMixingTransforms;
	public List<Transform> NonRecursiveMixingTransforms;
	
	private AnimationState secondaryAnimationState;
	private AnimationState primaryAnimationState;
		
	// Use this for initialization
	void Start () 
	{
		secondaryAnimationState = AnimationReference[SecondaryAnimationName];
		secondaryAnimationState.wrapMode = SecondaryAnimationWrapMode;
		// Layer 10 sits above the primary's layer 1, so the secondary clip takes precedence while
		// it plays.
		secondaryAnimationState.layer = 10;
		secondaryAnimationState.weight = 1;
		
		// Any AnimationMix value other than these two cases leaves the state's blend mode
		// unchanged.
		switch(AnimationMix)
		{
		case AnimationMixOption.Additive:
			secondaryAnimationState.blendMode = AnimationBlendMode.Additive;
			break;
		case AnimationMixOption.BlendingWithMixingTransform:
			secondaryAnimationState.blendMode = AnimationBlendMode.Blend;
			// Recursive entries cover a transform and all its children, and non-recursive ones
			// cover only that transform. Together they limit the blended secondary clip to those
			// parts.
			foreach(Transform transformNode in FullyRecursiveMixingTransforms)
			{
				secondaryAnimationState.AddMixingTransform(transformNode, true);
			}
			foreach(Transform transformNode in NonRecursiveMixingTransforms)
			{
				secondaryAnimationState.AddMixingTransform(transformNode, false);
			}
			break;
		}
				
		primaryAnimationState = AnimationReference[PrimaryAnimationName];
		primaryAnimationState.wrapMode = PrimaryAnimationWrapMode;
		primaryAnimationState.layer = 1;
		
		
		AnimationReference.Play(PrimaryAnimationName);
	}
	
	void Update()
	{
		//key a triggers the primary animation
		if(Input.GetKeyDown(KeyCode.A))
		{
			AnimationReference.Play(PrimaryAnimationName);
		}
		
		//key s triggers the secondary animation
		if(Input.GetKeyDown(KeyCode.S))
		{	
			// Play by name stops clips on the same layer only, so the primary on layer 1 keeps
			// running under the secondary.
			AnimationReference.Play(SecondaryAnimationName);
		}
	}
	

}
