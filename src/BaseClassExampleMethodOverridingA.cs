/*
 * Update override that only calls the base Update, so BaseClassExample's arithmetic still runs
 * every frame.
 */
using UnityEngine;

public class BaseClassExampleMethodOverridingA : BaseClassExample 
{
    protected override void Update()
    {
        base.Update();
    }
}
