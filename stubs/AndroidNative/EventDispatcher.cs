// Stand-in for the phone plugin's event dispatcher (named and numbered events) and its event object.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent {
	public string name;
	public object data;
	public IDispatcher dispatcher;

	public CEvent(string name, object data, IDispatcher dispatcher) {
		this.name = name;
		this.data = data;
		this.dispatcher = dispatcher;
	}
}

public class EventDispatcher : MonoBehaviour, IDispatcher {
	// keys are event names (string) or numbers (boxed int); both handler kinds share a list
	private Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();

	private void Add(object key, Delegate handler) {
		List<Delegate> list;
		if(!listeners.TryGetValue(key, out list)) {
			list = new List<Delegate>();
			listeners[key] = list;
		}
		list.Add(handler);
	}

	private void Remove(object key, Delegate handler) {
		List<Delegate> list;
		if(listeners.TryGetValue(key, out list))
			list.Remove(handler);
	}

	private void Send(object key, object data) {
		List<Delegate> list;
		if(!listeners.TryGetValue(key, out list))
			return;
		// a copy, so a handler may remove itself while being called
		foreach(Delegate d in list.ToArray()) {
			if(d is EventHandlerFunction)
				((EventHandlerFunction)d)();
			else
				((DataEventHandlerFunction)d)(new CEvent(key.ToString(), data, this));
		}
	}

	public void addEventListener(string eventName, EventHandlerFunction handler) { Add(eventName, handler); }
	public void addEventListener(int eventID, EventHandlerFunction handler) { Add(eventID, handler); }
	public void addEventListener(string eventName, DataEventHandlerFunction handler) { Add(eventName, handler); }
	public void addEventListener(int eventID, DataEventHandlerFunction handler) { Add(eventID, handler); }

	public void removeEventListener(string eventName, EventHandlerFunction handler) { Remove(eventName, handler); }
	public void removeEventListener(int eventID, EventHandlerFunction handler) { Remove(eventID, handler); }
	public void removeEventListener(string eventName, DataEventHandlerFunction handler) { Remove(eventName, handler); }
	public void removeEventListener(int eventID, DataEventHandlerFunction handler) { Remove(eventID, handler); }

	public void dispatchEvent(int eventID) { Send(eventID, null); }
	public void dispatchEvent(int eventID, object data) { Send(eventID, data); }
	public void dispatchEvent(string eventName) { Send(eventName, null); }
	public void dispatchEvent(string eventName, object data) { Send(eventName, data); }

	public void dispatch(int eventID) { Send(eventID, null); }
	public void dispatch(int eventID, object data) { Send(eventID, data); }
	public void dispatch(string eventName) { Send(eventName, null); }
	public void dispatch(string eventName, object data) { Send(eventName, data); }

	public void clearEvents() { listeners.Clear(); }
}
