/*
 * Plays the assigned sequence when any collider enters this trigger, and skips a null sequence.
 */
using UnityEngine;

public class SequencePlainsTrigger : MonoBehaviour
{
    public USSequencer sequence;

    public void OnTriggerEnter(Collider _col)
    {
        if (sequence != null)
        {
            sequence.Play();
        }
    }
}
