/*
 * Adds one more override level: Update forwards through BaseClassExampleMethodOverridingA's Update
 * to the base Update.
 */
using UnityEngine;

public class BaseClassExampleMethodOverridingB : BaseClassExampleMethodOverridingA 
{
    protected override void Update()
    {
        base.Update();
    }
}
