/*
 * Base state with empty hooks, also registered directly as the pause state.
 */
using UnityEngine;

public class State
{
    public virtual void OnEnter()
    {

    }

    public virtual void OnExit()
    {
        
    }

    public virtual void OnThink()
    {

    }
}
