/*
 * Fires the animator trigger over and over at random intervals, starting when the object starts
 * and running until the object is disabled or destroyed.
 */
using System.Collections;
using UnityEngine;

public class SwordAnim : MonoBehaviour
{
    public Animator animator;

    public string triggerName = "wind";
    public float minInterval = 2f;
    public float maxInterval = 5f;

    private void Start()
    {
        StartCoroutine(TriggerAnimation());
    }

    private IEnumerator TriggerAnimation()
    {
        while (true)
        {
            // Each wait is picked again from minInterval to maxInterval, so with the defaults each
            // trigger comes 2 to 5 seconds after the previous one.
            yield return new WaitForSeconds(Random.Range(minInterval, maxInterval));
            animator.SetTrigger(triggerName);
        }
    }
}
