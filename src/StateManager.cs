/*
 * Holds states keyed by integer and switches lazily: SetState only records the request, and
 * OnThink applies it by calling the old state's OnExit and the new one's OnEnter, then calls the
 * current state's OnThink. -1 means no state.
 */
using UnityEngine;
using System.Collections;

public class StateManager
{
    int currentState = -1;
    int nextState = -1;
    public Hashtable states = new Hashtable();

    public void RegisterState(int index, State state)
    {
        states[index] = state;
    }

    public void ClearStates()
    {
        states.Clear();
    }

    public void SetState(int state)
    {
        nextState = state;
    }

    public int GetCurrentState()
    {
        return currentState;
    }

    public void OnThink()
    {
        // Requesting the current state again does nothing, so its OnEnter does not rerun.
        if (currentState != nextState)
        {
            if (currentState != -1)
            {
                State oldState = (State)states[currentState];
                oldState.OnExit();
            }

            if (nextState != -1)
            {
                State newState = (State)states[nextState];
                newState.OnEnter();
            }
            currentState = nextState;
        }

        if (currentState != -1)
        {
            State state = (State)states[currentState];
            state.OnThink();
        }
    }
}
