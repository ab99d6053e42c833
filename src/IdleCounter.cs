/*
 * Counts seconds without a tap while a game is running, asks the character animator for an idle
 * animation after six seconds, and starts counting again; OnTap resets the count.
 */
using UnityEngine;

public class IdleCounter : MonoBehaviour
{
    public static IdleCounter Instance;
    private float currentIdleTime = 0;
    private float maxIdleTime = 6;

    private void Awake()
    {
        Instance = this;
    }

    public void OnTap()
    {
        currentIdleTime = 0;
    }

    private void Update()
    {
        if (Project.Gameplay.IsPlaying)
        {
            currentIdleTime += Time.deltaTime;

            if (currentIdleTime >= maxIdleTime)
            {
                ZenvotoNewAnimator.Instance.PlayIdleAnim();
                currentIdleTime = 0;
            }
        }
    }
}
