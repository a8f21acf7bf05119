/*
 * Implements a finite state machine whose states and events are keyed by objects and numbered in
 * registration order. Each state's row holds, per event index, the target state's index. Cells
 * default to the state's own index, so an event changes nothing until SetRelation overwrites its
 * cell. Start enters the initial state, Update runs the current state's update callback, and
 * HandleEvent follows the table, calling the old state's leave and the new state's init on a
 * change. Events need at least one state, and Start must come first.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Fsm
{
    /// <summary>
    /// State key to index; indices run from 0 to _statesAmount - 1 in AddState order.
    /// </summary>
    private Dictionary<object, int> _states;
    private Dictionary<object, int> _events;
    private ArrayList _stateInfos;
    /// <summary>
    /// One ArrayList per state index, whose element at an event index is the boxed index of the
    /// target state.
    /// </summary>
    private ArrayList _relations;
    /// <summary>
    /// Cached _stateInfos entry for _currentStateIndex; null until Start.
    /// </summary>
    private StateInfo _currentStateInfo;

    private int _statesAmount;
    private int _eventsAmount;

	/// <summary>
	/// -1 means Start has not run yet.
	/// </summary>
	private int _currentStateIndex;
	private int _previousStateIndex;

    private string _debugLabel;
    private bool _printStateChanges;
    private bool _printEventsHandled;
	

    public Fsm()
    {
        _debugLabel = string.Empty;
        _printEventsHandled = false;
        _printStateChanges = false;

        _statesAmount = 0;
        _eventsAmount = 0;

        _states = new Dictionary<object, int>();
        _events = new Dictionary<object, int>();
        _stateInfos = new ArrayList(); 
        _relations = new ArrayList(); 

        _currentStateIndex = -1;
        _previousStateIndex = -1;
        _currentStateInfo = null;
       
    }

    public void Destroy()
    {        
        _states.Clear();
        _events.Clear();
        _stateInfos.Clear();
        foreach( ArrayList relation in _relations )
        {
            relation.Clear();
        }
        _relations.Clear();

        _currentStateInfo = null;

        _states = null;
        _events = null;
        _stateInfos = null;
        _relations = null;
    }

    public object CurrentStateKey
    {
        get { return _currentStateInfo.key; }
    }

    public object PreviousStateKey
    {
        // Right after Start this equals the initial state, because Start sets both indices.
        get { return ((StateInfo)_stateInfos[_previousStateIndex]).key; }
    }

    public void AddState( object stateKey )
    {
        AddState(stateKey, null, null, null);
    }

    public void AddState( object stateKey, StateFunction initStateFunc )
    {
        AddState(stateKey, initStateFunc, null, null);
    }

    public void AddState( object stateKey, StateFunction initStateFunc, StateFunction updateStateFunc )
    {
        AddState(stateKey, initStateFunc, updateStateFunc, null);
    }

    /// <summary>
    /// The new row gets one cell per existing event, each set to the new state's index, so those
    /// events stay in this state by default. A duplicate key makes Dictionary.Add throw before any
    /// list is touched.
    /// </summary>
    public void AddState( object stateKey, StateFunction initStateFunc, StateFunction updateStateFunc, StateFunction leaveStateFunc )
    {
        _states.Add(stateKey,_statesAmount);
        ArrayList relatedEvents = new ArrayList();
        for(int i=0; i<_eventsAmount; i++)
        {
            relatedEvents.Add( _statesAmount );
        }
        _relations.Add(relatedEvents);
        _stateInfos.Add(new StateInfo(stateKey,initStateFunc,updateStateFunc,leaveStateFunc));
        _statesAmount++;
    }

    /// <summary>
    /// Appends one cell to every row, holding that row's own index. With states A(0) and B(1), a
    /// new event E gives A→A and B→B. A duplicate key throws from Dictionary.Add before any row
    /// grows.
    /// </summary>
    public void AddEvent( object eventKey )
    {
        if( _statesAmount == 0 )
        {
            Debug.LogError(_debugLabel + " -> It is necessary to add at least 1 state if you wish to add an Event");
            return;
        }
        _events.Add(eventKey,_eventsAmount);
        for(int i=0; i<_statesAmount; i++)
        {
            ((ArrayList)_relations[i]).Add(i);
        }
        _eventsAmount++;
    }

    /// <summary>
    /// Overwrites the cell in the original state's row and the event's column with the result
    /// state's index; unknown keys are logged and resolve to -1.
    /// </summary>
    public void SetRelation( object originalStateKey, object triggerEventKey, object resultStateKey )
    {
        ((ArrayList)_relations[getIndexByKey(originalStateKey,_states)])[getIndexByKey(triggerEventKey,_events)] = getIndexByKey(resultStateKey,_states);
    }

    /// <summary>
    /// Runs only the init callback; no leave callback runs because there is no earlier state.
    /// </summary>
    public void Start( object initialStateKey )
    {
        _currentStateIndex = getIndexByKey(initialStateKey,_states);
        _previousStateIndex = _currentStateIndex;

        _currentStateInfo = _stateInfos[_currentStateIndex] as StateInfo;
        if (_currentStateInfo.initFunc != null)
        {
            _currentStateInfo.initFunc();
        }
    }

    public void Update()
    {
        if (_currentStateIndex == -1)
        {
            Debug.LogError(_debugLabel + " -> The fsm has not been started");
        }
        if( _currentStateInfo.updateFunc != null )
        {
            _currentStateInfo.updateFunc();                    
        }
    }

    public void HandleEvent( object eventKey )
    {
        HandleEvent(eventKey,null);
    }

    /// <summary>
    /// Reads the target from the current row at the event's column. If the event maps back to the
    /// current state, nothing runs unless resetStateKey names that state, which reruns its init
    /// callback.
    /// </summary>
    public void HandleEvent(object eventKey, object resetStateKey)
    {
        if(_printEventsHandled)
        {
            Debug.Log (_debugLabel + " -> event handled: " + eventKey);  
        }

        if (_currentStateIndex == -1)
        {
            Debug.LogError (_debugLabel + " -> The fsm has not been started");
        }
        int resultStateIndex = (int)((ArrayList)_relations [_currentStateIndex]) [getIndexByKey (eventKey, _events)];

        if( _currentStateIndex != resultStateIndex )
        {         
            // The indices move first, but _currentStateInfo still points at the old state, so the
            // leave callback below belongs to the old state.
            _previousStateIndex = _currentStateIndex;
            _currentStateIndex = resultStateIndex;
            if (_currentStateInfo.leaveFunc != null) 
            {
                _currentStateInfo.leaveFunc ();        
            }
            _currentStateInfo = _stateInfos [_currentStateIndex] as StateInfo;
            
            if(_printStateChanges)
            {
                Debug.Log (_debugLabel + " -> event " + eventKey + " changed state to: " +  _currentStateInfo.key ); 
            }    
            if (_currentStateInfo.initFunc != null) 
            {
                _currentStateInfo.initFunc (); 
                
            }
        }
        else
        {
            // Keys are compared through ToString, so an enum key and a string holding its name
            // both match.
            if( resetStateKey != null && resetStateKey.ToString() == _currentStateInfo.key.ToString() )
            {
                if (_currentStateInfo.initFunc != null) 
                {
                    if(_printStateChanges)
                    {
                        Debug.Log (_debugLabel + " -> event " + eventKey + " caused a reset on: " +  _currentStateInfo.key );  
                    }
                    _currentStateInfo.initFunc ();                     
                }
                else
                {
                    Debug.LogWarning( _debugLabel + " -> You are resetting a state that does have a initFunc"  );
                }
            }
        }
    }

    public void SetDebugLabel(string debugLabel)
    {
        _debugLabel = debugLabel;
    }

    public void EnableStateChangesPrint( bool enable )
    {
        _printStateChanges = enable;
    }

    public void EnableEventsHandledPrint(bool enable)
    {
        _printEventsHandled = enable;
    }

    /// <summary>
    /// Returns the registered index, or -1 after logging an error for an unknown key.
    /// </summary>
    private int getIndexByKey( object key, Dictionary<object, int> dictionary )
    {
        int value = -1;
        if(dictionary.ContainsKey(key))
        {
            value = dictionary[key];
        }
        else
        {
            Debug.LogError(_debugLabel + " -> " + key + " is not a registered state/event");  
        }
        return value;
    }
}

/// <summary>
/// Bundles a state's key with its init, update and leave callbacks; any of them may be null, and
/// Fsm then skips it.
/// </summary>
internal class StateInfo
{
    public object key;
    public StateFunction initFunc;
    public StateFunction updateFunc;
    public StateFunction leaveFunc;

    public StateInfo( object key, StateFunction initFunc, StateFunction updateFunc, StateFunction leaveFunc )
    {
        this.key = key;
        this.initFunc = initFunc;
        this.updateFunc = updateFunc;
        this.leaveFunc = leaveFunc;
    }
}
