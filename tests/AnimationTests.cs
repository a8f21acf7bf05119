/*
 * Builds three 50 fps texture animations (Once, Looped and ClampForever, each with frames f0, f1,
 * f2) under one container, plus a TextureAnimator aimed at a target that has its own material. The
 * facts then drive frames with Run commands from the GameTest base and check, after each step,
 * which texture the target's material shows. xUnit runs the constructor again for every fact, so
 * each one starts from a fresh container and animator. The last fact leaves the texture animators
 * aside and checks the layer, wrap mode and blend mode that AnimationTest gives its two clips.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AnimationTests : GameTest
{
    TextureAnimator _animator;

    // Each frame lasts 1/50 s: one engine frame runs the timer out and the next shows a frame.
    void Step(string expectedFrame, string wait = "wait 0.04")
    {
        Run(wait);
        Assert.Equal(expectedFrame, _animator.AnimationTarget.renderer.material.mainTexture.name);
    }

    public AnimationTests()
    {
        GameObject container = new GameObject("Animations");
        foreach (PlayModeOption mode in new[] { PlayModeOption.Once, PlayModeOption.Looped, PlayModeOption.ClampForever })
        {
            TextureAnimation animation = new GameObject(mode.ToString()).AddComponent<TextureAnimation>();
            animation.transform.parent = container.transform;
            animation.AnimationName = mode.ToString();
            animation.Fps = 50;
            animation.PlayMode = mode;
            animation.Frames = new Texture[] { new Texture2D(1, 1) { name = "f0" }, new Texture2D(1, 1) { name = "f1" }, new Texture2D(1, 1) { name = "f2" } };
        }
        _animator = Animator("Target", container, new Material("Base"));
    }

    static TextureAnimator Animator(string targetName, GameObject container, Material baseMaterial)
    {
        GameObject target = new GameObject(targetName);
        target.AddComponent<Renderer>().material = new Material(targetName);
        GameObject go = new GameObject(targetName + "Animator");
        // The object is made inactive before the TextureAnimator is added, so AddComponent does
        // not wake it. SetActive(true) then wakes it with its target, container and base material
        // already set.
        go.SetActive(false);
        TextureAnimator animator = go.AddComponent<TextureAnimator>();
        animator.AnimationTarget = target;
        animator.AnimationContainer = container;
        animator.BaseMaterial = baseMaterial;
        go.SetActive(true);
        animator.Initialize();
        return animator;
    }

    [Fact]
    public void TextureAnimatorPlaysPausesResumesAndStopsOnTheTargetsMaterial()
    {
        _animator.Play();
        Assert.Contains("Error: TextureAnimator::Play -> An animation needs to be selected first.", Host.Log);
        _animator.PlayTextureAnimation("Looped");
        // Playing swaps the target's own material, named "Target", for one named after
        // BaseMaterial.
        Assert.Equal("Base", _animator.AnimationTarget.renderer.material.name);
        Step("f0", "wait 0");
        Step("f1");
        // While paused, the 0.04 s step below leaves f1 on screen.
        _animator.TogglePause();
        Step("f1");
        _animator.TogglePause();
        Step("f2");
        // Looped wraps from the last frame back to f0.
        Step("f0");
        Step("f1");
        _animator.Stop();
        Step("f1");
        // Stop held f1, and Play restarts from the first frame.
        _animator.Play();
        Step("f0", "wait 0");

        // A second animator given the same BaseMaterial animates only its own target.
        _animator.Stop();
        // Both animators get the same BaseMaterial, but _animator is stopped on f0.
        TextureAnimator other = Animator("Other", _animator.AnimationContainer, _animator.BaseMaterial);
        other.PlayTextureAnimation("Once");
        Step("f0");
        // Had both targets written to one shared material, _animator's check just above would have
        // seen f1 as well.
        Assert.Equal("f1", other.AnimationTarget.renderer.material.mainTexture.name);
    }

    [Fact]
    public void OnceStopsAfterTheLastFrameAndClampForeverHoldsIt()
    {
        _animator.PlayTextureAnimation("Once");
        Step("f1");
        Step("f2");
        Step("f2");
        // Once has stopped on f2, and Play restarts it at f0.
        _animator.Play();
        Step("f0", "wait 0");

        _animator.PlayTextureAnimImmediately("ClampForever");
        Step("f1");
        Step("f2");
        Step("f2");
        _animator.Play();
        // ClampForever holds f2 even after Play.
        Step("f2", "wait 0");
    }

    [Fact]
    public void AnimationTestPlaysItsPrimaryAndSecondaryClipsOnTheirLayersWithTheirBlend()
    {
        Animation additive = Clips("Additive", AnimationMixOption.Additive);
        Animation mixed = Clips("Mixed", AnimationMixOption.BlendingWithMixingTransform);
        Run("wait 0.02");
        Assert.True(additive.IsPlaying("Walk"));
        Assert.Equal(1, additive["Walk"].layer);
        // The clip was added with Loop, so Once here shows that AnimationTest applied
        // PrimaryAnimationWrapMode.
        Assert.Equal(WrapMode.Once, additive["Walk"].wrapMode);
        Assert.Equal(10, additive["Wave"].layer);
        Assert.Equal(WrapMode.Loop, additive["Wave"].wrapMode);
        Assert.Equal(AnimationBlendMode.Additive, additive["Wave"].blendMode);
        Assert.Equal(AnimationBlendMode.Blend, mixed["Wave"].blendMode);

        // After one second the 0.5 s Walk clip, set to Once, is over; after S only Wave is left
        // playing.
        Run("wait 1", "press S");
        Assert.True(additive.IsPlaying("Wave"));
        Assert.False(additive.IsPlaying("Walk"));
        Run("press A");
        Assert.True(additive.IsPlaying("Walk"));
        Assert.True(additive.IsPlaying("Wave"));
    }

    static Animation Clips(string name, AnimationMixOption mix)
    {
        Animation animation = new GameObject(name).AddComponent<Animation>();
        animation.AddClip(new AnimationClip { length = 0.5f, wrapMode = WrapMode.Loop }, "Walk");
        animation.AddClip(new AnimationClip { length = 0.5f }, "Wave");
        AnimationTest test = animation.gameObject.AddComponent<AnimationTest>();
        test.AnimationReference = animation;
        test.PrimaryAnimationName = "Walk";
        test.PrimaryAnimationWrapMode = WrapMode.Once;
        test.SecondaryAnimationName = "Wave";
        test.SecondaryAnimationWrapMode = WrapMode.Loop;
        test.AnimationMix = mix;
        test.FullyRecursiveMixingTransforms = new List<Transform> { animation.transform };
        test.NonRecursiveMixingTransforms = new List<Transform>();
        return animation;
    }
}
