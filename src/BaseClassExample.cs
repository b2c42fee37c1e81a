/*
 * Each frame, Update derives a float from two square roots and that value's hash code; subclasses
 * chain to it.
 */
using UnityEngine;

public class BaseClassExample : MonoBehaviour 
{
    protected virtual void Update()
    {
        float number = Mathf.Sqrt(46f);

        number += number * Mathf.Sqrt(68f);

        number += number.GetHashCode();
    }
}
