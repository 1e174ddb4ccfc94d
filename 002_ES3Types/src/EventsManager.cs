/*
 * Maps string keys to lists of IEventHandler subscriptions. Send calls each handler under a key
 * with that key and the extra arguments. The dictionary is created on the first Subscribe.
 * Subscribing a handler twice adds two entries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class EventsManager : Singleton<EventsManager>
{
    private Dictionary<string, List<EventHandlerInfo>> _handlersDictionary;

    public void Subscribe(string key, IEventHandler eventHandler, bool shouldAutoUnsubscribe = false)
    {
        _handlersDictionary ??= new Dictionary<string, List<EventHandlerInfo>>();

        if (!_handlersDictionary.ContainsKey(key))
        {
            _handlersDictionary[key] = new List<EventHandlerInfo>();
        }

        _handlersDictionary[key].Add(new EventHandlerInfo
        {
            Handler = eventHandler,
            ShouldAutoUnsubscribe = shouldAutoUnsubscribe
        });
    }

    public void Unsubscribe(string key, IEventHandler eventHandler)
    {
        if (_handlersDictionary != null && _handlersDictionary.ContainsKey(key))
        {
            // Only the first matching entry is removed; a handler subscribed twice needs two
            // calls.
            var index = _handlersDictionary[key].FindIndex(x => x.Handler == eventHandler);
            if (index >= 0)
                _handlersDictionary[key].RemoveAt(index);
        }
    }

    public void Send(string key, params object[] pars)
    {
        if (_handlersDictionary != null && _handlersDictionary.ContainsKey(key))
        {
            // Send walks a copy, so handlers may subscribe or unsubscribe during it. A handler
            // removed mid-send still runs in this pass.
            var handlers = _handlersDictionary[key].ToArray();
            foreach (var handler in handlers)
            {
                handler.Handler.OnEvent(key, pars);
                // Removes this subscription once it has run.
                if (handler.ShouldAutoUnsubscribe)
                    _handlersDictionary[key].Remove(handler);
            }
        }
    }

    public class EventHandlerInfo
    {
        public IEventHandler Handler;
        public bool ShouldAutoUnsubscribe;
    }
}
