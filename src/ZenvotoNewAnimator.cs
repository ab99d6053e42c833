/*
 * Plays the character's reaction animations along with sound. Funny, sad and idle packs are loaded
 * from Resources in Awake and played in turn, each pack with its own index that wraps back to the
 * start. A reaction starts only when none is playing and the cooldown has run out, unless
 * AlwaysPlayAnim is set. After 1.25 seconds, ResetToIdleAnim puts the skeleton back into a fixed
 * idle animation and starts a cooldown that FixedUpdate counts down.
 */
using System;
using UnityEngine;
using Project.Animations;

/// <summary>
/// Serializable pairing of an animation name with audio clips, editable in the inspector.
/// </summary>
[Serializable]
public class SoundsWithAnimation
{
    public AudioClip[] AudioClips;
    public string AnimationName;
}

public class ZenvotoNewAnimator : MonoBehaviour
{
    public static ZenvotoNewAnimator Instance;

    [SerializeField]
    private SkeletonAnimation animator;

    [SerializeField]
    private bool AlwaysPlayAnim;

    [SerializeField] private float maxAnimTime = 3f;

    private AnimationInfoPack _funnyAnims;
    private AnimationInfoPack _sadAnims;
    private AnimationInfoPack _idleAnims;

    private int _currentFunnyAnim;
    private int _currentIdleAnim;
    private int _currentSadAnim;

    private float _currentAnimTime;
    private bool _playingAnim;

    private float _resetTime = 1.25f;

    private void Awake()
    {
        Instance = this;
        _funnyAnims = Resources.Load<AnimationInfoPack>("Animations/Zenvoto/funny");
        _sadAnims = Resources.Load<AnimationInfoPack>("Animations/Zenvoto/sad");
        _idleAnims = Resources.Load<AnimationInfoPack>("Animations/Zenvoto/idle");
        
    }

    public void PlayFunnyAnim()
    {
        // && binds before ||, so the test is (cooldown below zero and nothing playing) or
        // AlwaysPlayAnim. _currentAnimTime starts at 0, so the first reaction waits for one
        // FixedUpdate.
        if (_currentAnimTime < 0 && !_playingAnim || AlwaysPlayAnim)
        {
            Project.Animations.AnimationInfo info = _funnyAnims.Animations[_currentFunnyAnim];
            
            if (animator != null)
            {
                animator.AnimationName = info.AnimationName;
                animator.Reset();
            }
            
            // ResetToIdleAnim is invoked by name after _resetTime; with AlwaysPlayAnim set,
            // several of these calls can be pending at once.
            Invoke("ResetToIdleAnim", _resetTime);

            audio.clip = info.GetRandomSound();
            audio.Play();
            
            _currentFunnyAnim++;
            if (_currentFunnyAnim >= _funnyAnims.Animations.Length)
            {
                _currentFunnyAnim = 0;
            }
            _playingAnim = true;
        }
    }

    public void PlayIdleAnim()
    {
        if (_currentAnimTime < 0 && !_playingAnim || AlwaysPlayAnim)
        {
            Project.Animations.AnimationInfo info = _idleAnims.Animations[_currentIdleAnim];

            if (animator != null)
            {
                animator.AnimationName = info.AnimationName;
                animator.Reset();
            }

            Invoke("ResetToIdleAnim", _resetTime);

            audio.clip = info.GetRandomSound();
            audio.Play();

            _currentIdleAnim++;
            if (_currentIdleAnim >= _idleAnims.Animations.Length)
            {
                _currentIdleAnim = 0;
            }
            _playingAnim = true;
        }
    }

    public void PlaySadAnim()
    {
        if (_currentAnimTime < 0 && !_playingAnim || AlwaysPlayAnim)
        {
            Project.Animations.AnimationInfo info = _sadAnims.Animations[_currentSadAnim];

            if (animator != null)
            {
                animator.AnimationName = info.AnimationName;
                animator.Reset();
            }
            
            Invoke("ResetToIdleAnim", _resetTime);

            audio.clip = info.GetRandomSound();
            audio.Play();

            _currentSadAnim++;
            if (_currentSadAnim == _sadAnims.Animations.Length)
            {
                _currentSadAnim = 0;
            }
            _playingAnim = true;
        }
    }

    void FixedUpdate()
    {
        // The cooldown runs only between reactions and stops once it goes below zero.
        if (!_playingAnim && _currentAnimTime >= 0)
        {
            _currentAnimTime -= Time.deltaTime;
        }
    }

    private void ResetToIdleAnim()
    {
        _playingAnim = false;
        // The next reaction waits maxAnimTime (3 by default) after this reset.
        _currentAnimTime = maxAnimTime;

        if (animator != null)
        {
            animator.AnimationName = "Zenvoto_idle4";
            animator.Reset();
        }
    }
}
