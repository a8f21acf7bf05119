/*
 * Implements named signals: a publisher calls Emit, and every connected listener's delegate
 * receives the dispatcher object plus zero to eight typed arguments. Listeners are dictionary
 * keys, so one listener holds at most one connection per signal. SignalBase keeps the event name
 * and the shared connect, disconnect and logging helpers; each subclass owns its own delegate type
 * and connection dictionary. Messages are logged only while Config.EventsDebugMode is on.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class SignalBase
{
	/// <summary>
	/// Used only in debug log messages.
	/// </summary>
	private string _eventName;

	public SignalBase (string eventName)
	{
		_eventName = eventName;
	}

	protected void HandleDebugEmitterMessage (object dispatcher)
	{
		// Called once per Emit, before any listener runs.
		if (Config.EventsDebugMode) {
			Debug.Log ("SignalBase::HandleDebugEmitterMessage: " + dispatcher + " has emitted event: " + _eventName);		
		}
	}

	protected void HandleDebugReceiversMessage (object receiver)
	{
		// Called once per listener, just before its delegate is invoked.
		if (Config.EventsDebugMode) {
			Debug.Log ("SignalBase::HandleDebugReceiversMessage: " + receiver + " has received event: " + _eventName);		
		}
	}

	/// <summary>
	/// A listener already present keeps its original delegate; the new one is dropped rather than
	/// replacing it or letting Dictionary.Add throw.
	/// </summary>
	protected void SafeConnect<ConnectionType> (Dictionary<object, ConnectionType> connections, object listener, ConnectionType connection)
	{
		if (connections.ContainsKey (listener)) {
			if (Config.EventsDebugMode) {
				Debug.Log ("SignalBase::SafeConnect: " + listener + " is already listening to event: " + _eventName);
			}
		} else {
			if (Config.EventsDebugMode) {
				Debug.Log ("SignalBase::SafeConnect: " + listener + " is now connected to event: " + _eventName);
			}
			connections.Add (listener, connection);		
		}
	}

	/// <summary>
	/// Removing a listener that is not connected changes nothing apart from the optional log.
	/// </summary>
	protected void SafeDisconnect<ConnectionType> (Dictionary<object, ConnectionType> connections, object listener)
	{
		if (connections.ContainsKey (listener)) {
			if (Config.EventsDebugMode) {
				Debug.Log ("SignalBase::SafeDisconnect: " + listener + " has disconnected from: " + _eventName);
			}
			connections.Remove (listener);		
		} else {
			if (Config.EventsDebugMode) {
				Debug.Log ("SignalBase::SafeDisconnect: " + listener + " is not listening to event: " + _eventName);
			}
		}
	}

	protected void SafeDisconnectAll<ConnectionType> (Dictionary<object, ConnectionType> connections)
	{
		// The count check only picks the log message; clearing an empty dictionary would change
		// nothing.
		if (connections.Count > 0) {
			if (Config.EventsDebugMode) {
				Debug.Log ("SignalBase::SafeDisconnectAll: All listeners haven been disconnected from: " + _eventName);
			}
			connections.Clear ();
		} else {
			if (Config.EventsDebugMode) {
				Debug.Log ("SignalBase::SafeDisconnectAll: " + _eventName + " has no listeners to remove.");
			}		
		}
	}
}

/// <summary>
/// Variant whose listeners receive only the dispatcher.
/// </summary>
public class SignalSimple : SignalBase
{
	public delegate void Connection (object dispatcher);
	/// <summary>
	/// Keyed by listener object, so call order follows dictionary enumeration, which Dictionary
	/// does not define.
	/// </summary>
	private Dictionary<object, Connection> _connections = new Dictionary<object, Connection> ();

	public SignalSimple (string eventName) : base (eventName)
	{		
	}

	/// <summary>
	/// Logs, then calls each listener in turn with the same dispatcher. Adding a listener to this
	/// signal from inside a callback changes the dictionary mid-enumeration, which makes the
	/// enumerator throw.
	/// </summary>
	public void Emit (object dispatcher)
	{
		HandleDebugEmitterMessage (dispatcher);
		foreach (KeyValuePair<object, Connection> listenerPair in _connections) {
			HandleDebugReceiversMessage (listenerPair.Key);
			listenerPair.Value (dispatcher);
		}
	}

	/// <summary>
	/// The listener key is what Disconnect later needs; passing the same delegate under a different
	/// key makes a second connection.
	/// </summary>
	public void Connect (object listener, Connection connection)
	{
		SafeConnect<Connection> (_connections, listener, connection);
	}

	/// <summary>
	/// Matches by the listener key given to Connect, not by delegate.
	/// </summary>
	public void Disconnect (object listener)
	{
		SafeDisconnect<Connection> (_connections, listener);
	}

	/// <summary>
	/// Empties the dictionary, so later Emits reach no one until listeners connect again.
	/// </summary>
	public void DisconnectAll ()
	{
		SafeDisconnectAll<Connection> (_connections);
	}
}

/// <summary>
/// One-argument variant; the classes below repeat its pattern with two to eight typed arguments.
/// </summary>
public class Signal<T1> : SignalBase
{
	public delegate void Connection (object dispatcher, T1 arg1);
	private Dictionary<object, Connection> _connections = new Dictionary<object, Connection> ();

	public Signal (string eventName) : base (eventName)
	{		
	}

	/// <summary>
	/// Every listener receives the same arg1 value, in the same order as for SignalSimple.
	/// </summary>
	public void Emit (object dispatcher, T1 arg1)
	{
		HandleDebugEmitterMessage (dispatcher);
		foreach (KeyValuePair<object, Connection> listenerPair in _connections) {
			HandleDebugReceiversMessage (listenerPair.Key);
			listenerPair.Value (dispatcher, arg1);
		}
	}

	/// <summary>
	/// A second Connect from the same listener is ignored, even if the delegate differs.
	/// </summary>
	public void Connect (object listener, Connection connection)
	{
		SafeConnect<Connection> (_connections, listener, connection);
	}

	public void Disconnect (object listener)
	{
		SafeDisconnect<Connection> (_connections, listener);
	}

	public void DisconnectAll ()
	{
		SafeDisconnectAll<Connection> (_connections);
	}
}

/// <summary>
/// Two-argument variant with the same connect, disconnect and emit rules.
/// </summary>
public class Signal<T1, T2> : SignalBase
{
	public delegate void Connection (object dispatcher, T1 arg1, T2 arg2);
	private Dictionary<object, Connection> _connections = new Dictionary<object, Connection> ();

	public Signal (string eventName) : base (eventName)
	{		
	}

	/// <summary>
	/// Both arguments go unchanged to every listener.
	/// </summary>
	public void Emit (object dispatcher, T1 arg1, T2 arg2)
	{
		HandleDebugEmitterMessage (dispatcher);
		foreach (KeyValuePair<object, Connection> listenerPair in _connections) {
			HandleDebugReceiversMessage (listenerPair.Key);
			listenerPair.Value (dispatcher, arg1, arg2);
		}
	}

	public void Connect (object listener, Connection connection)
	{
		SafeConnect<Connection> (_connections, listener, connection);
	}

	public void Disconnect (object listener)
	{
		SafeDisconnect<Connection> (_connections, listener);
	}

	public void DisconnectAll ()
	{
		SafeDisconnectAll<Connection> (_connections);
	}
}

/// <summary>
/// Three-argument variant of the same pattern.
/// </summary>
public class Signal<T1, T2, T3> : SignalBase
{
	public delegate void Connection (object dispatcher, T1 arg1, T2 arg2, T3 arg3);
	private Dictionary<object, Connection> _connections = new Dictionary<object, Connection> ();

	public Signal (string eventName) : base (eventName)
	{		
	}

	/// <summary>
	/// Logs once, then once per listener before invoking it with all three arguments.
	/// </summary>
	public void Emit (object dispatcher, T1 arg1, T2 arg2, T3 arg3)
	{
		HandleDebugEmitterMessage (dispatcher);
		foreach (KeyValuePair<object, Connection> listenerPair in _connections) {
			HandleDebugReceiversMessage (listenerPair.Key);
			listenerPair.Value (dispatcher, arg1, arg2, arg3);
		}
	}

	public void Connect (object listener, Connection connection)
	{
		SafeConnect<Connection> (_connections, listener, connection);
	}

	public void Disconnect (object listener)
	{
		SafeDisconnect<Connection> (_connections, listener);
	}

	public void DisconnectAll ()
	{
		SafeDisconnectAll<Connection> (_connections);
	}

}

/// <summary>
/// Four-argument variant of the same pattern.
/// </summary>
public class Signal<T1, T2, T3, T4> : SignalBase
{
	public delegate void Connection (object dispatcher, T1 arg1, T2 arg2, T3 arg3, T4 arg4);
	private Dictionary<object, Connection> _connections = new Dictionary<object, Connection> ();

	public Signal (string eventName) : base (eventName)
	{		
	}

	/// <summary>
	/// Passes the four arguments unchanged to each listener in enumeration order.
	/// </summary>
	public void Emit (object dispatcher, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
	{
		HandleDebugEmitterMessage (dispatcher);
		foreach (KeyValuePair<object, Connection> listenerPair in _connections) {
			HandleDebugReceiversMessage (listenerPair.Key);
			listenerPair.Value (dispatcher, arg1, arg2, arg3, arg4);
		}
	}

	public void Connect (object listener, Connection connection)
	{
		SafeConnect<Connection> (_connections, listener, connection);
	}

	public void Disconnect (object listener)
	{
		SafeDisconnect<Connection> (_connections, listener);
	}

	public void DisconnectAll ()
	{
		SafeDisconnectAll<Connection> (_connections);
	}
}

/// <summary>
/// Five-argument variant of the same pattern.
/// </summary>
public class Signal<T1, T2, T3, T4, T5> : SignalBase
{
	public delegate void Connection (object dispatcher, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);
	private Dictionary<object, Connection> _connections = new Dictionary<object, Connection> ();

	public Signal (string eventName) : base (eventName)
	{		
	}

	/// <summary>
	/// Passes the five arguments unchanged to each listener.
	/// </summary>
	public void Emit (object dispatcher, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
	{
		HandleDebugEmitterMessage (dispatcher);
		foreach (KeyValuePair<object, Connection> listenerPair in _connections) {
			HandleDebugReceiversMessage (listenerPair.Key);
			listenerPair.Value (dispatcher, arg1, arg2, arg3, arg4, arg5);
		}
	}

	public void Connect (object listener, Connection connection)
	{
		SafeConnect<Connection> (_connections, listener, connection);
	}

	public void Disconnect (object listener)
	{
		SafeDisconnect<Connection> (_connections, listener);
	}

	public void DisconnectAll ()
	{
		SafeDisconnectAll<Connection> (_connections);
	}
}

/// <summary>
/// Six-argument variant of the same pattern.
/// </summary>
public class Signal<T1, T2, T3, T4, T5, T6> : SignalBase
{
	public delegate void Connection (object dispatcher, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6);
	private Dictionary<object, Connection> _connections = new Dictionary<object, Connection> ();

	public Signal (string eventName) : base (eventName)
	{		
	}

	/// <summary>
	/// Passes the six arguments unchanged to each listener.
	/// </summary>
	public void Emit (object dispatcher, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6)
	{
		HandleDebugEmitterMessage (dispatcher);
		foreach (KeyValuePair<object, Connection> listenerPair in _connections) {
			HandleDebugReceiversMessage (listenerPair.Key);
			listenerPair.Value (dispatcher, arg1, arg2, arg3, arg4, arg5, arg6);
		}
	}

	public void Connect (object listener, Connection connection)
	{
		SafeConnect<Connection> (_connections, listener, connection);
	}

	public void Disconnect (object listener)
	{
		SafeDisconnect<Connection> (_connections, listener);
	}

	public void DisconnectAll ()
	{
		SafeDisconnectAll<Connection> (_connections);
	}
}

/// <summary>
/// Seven-argument variant of the same pattern.
/// </summary>
public class Signal<T1, T2, T3, T4, T5, T6, T7> : SignalBase
{
	public delegate void Connection (object dispatcher, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7);
	private Dictionary<object, Connection> _connections = new Dictionary<object, Connection> ();

	public Signal (string eventName) : base (eventName)
	{		
	}

	/// <summary>
	/// Passes the seven arguments unchanged to each listener.
	/// </summary>
	public void Emit (object dispatcher, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7)
	{
		HandleDebugEmitterMessage (dispatcher);
		foreach (KeyValuePair<object, Connection> listenerPair in _connections) {
			HandleDebugReceiversMessage (listenerPair.Key);
			listenerPair.Value (dispatcher, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
		}
	}

	public void Connect (object listener, Connection connection)
	{
		SafeConnect<Connection> (_connections, listener, connection);
	}

	public void Disconnect (object listener)
	{
		SafeDisconnect<Connection> (_connections, listener);
	}

	public void DisconnectAll ()
	{
		SafeDisconnectAll<Connection> (_connections);
	}
}

/// <summary>
/// Eight-argument variant, the widest signal here.
/// </summary>
public class Signal<T1, T2, T3, T4, T5, T6, T7, T8> : SignalBase
{
	public delegate void Connection (object dispatcher, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8);
	private Dictionary<object, Connection> _connections = new Dictionary<object, Connection> ();

	public Signal (string eventName) : base (eventName)
	{		
	}

	/// <summary>
	/// Passes all eight arguments unchanged to each listener.
	/// </summary>
	public void Emit (object dispatcher, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8)
	{
		HandleDebugEmitterMessage (dispatcher);
		foreach (KeyValuePair<object, Connection> listenerPair in _connections) {
			HandleDebugReceiversMessage (listenerPair.Key);
			listenerPair.Value (dispatcher, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
		}
	}

	public void Connect (object listener, Connection connection)
	{
		SafeConnect<Connection> (_connections, listener, connection);
	}

	public void Disconnect (object listener)
	{
		SafeDisconnect<Connection> (_connections, listener);
	}

	/// <summary>
	/// Like every variant, this clears only this signal's own dictionary.
	/// </summary>
	public void DisconnectAll ()
	{
		SafeDisconnectAll<Connection> (_connections);
	}
}
