/*
 * Handlers live in lists keyed by an event's integer value paired with a layer. Subscribe and
 * Unsubscribe edit only the list for that exact pair. Publish matches just the integer, so it
 * reaches the handlers on every layer. Values pass through Convert.ToInt32, so events of different
 * enums that share a number also share handlers.
 */
using System;
using System.Collections.Generic;

namespace com.norriria.gameworks
{
    public enum TGlobalEvents
    {
        PAUSE_GAME,
        LIVE_GAME,
    }

    public class TEventLayer
    {
        public enum LayerEnum
        {
            AUDIO_EVT,
        }
    }

    public delegate void GameEventHandler(int key, params object[] paramList);

    /// <summary>
    /// A receiver subscribes its handlers in RegisterEvents and removes them in UnRegisterEvents.
    /// </summary>
    public interface IGameEventReceiver
    {
        void RegisterEvents();

        void UnRegisterEvents();
    }

    /// <summary>
    /// Handlers per event and layer; publishing an event calls its handlers on every layer with the
    /// event's number as key.
    /// </summary>
    public class GameEventMgr
    {
        private readonly Dictionary<KeyValuePair<int, TEventLayer.LayerEnum>, List<GameEventHandler>> handlers =
            new Dictionary<KeyValuePair<int, TEventLayer.LayerEnum>, List<GameEventHandler>>();

        public void Subscribe<T>(T evt, GameEventHandler handler, TEventLayer.LayerEnum layer) where T : Enum
        {
            var key = new KeyValuePair<int, TEventLayer.LayerEnum>(Convert.ToInt32(evt), layer);
            if (!handlers.ContainsKey(key))
            {
                handlers[key] = new List<GameEventHandler>();
            }
            // Duplicates are kept, so a handler subscribed twice runs twice per Publish.
            handlers[key].Add(handler);
        }

        public void Unsubscribe<T>(T evt, GameEventHandler handler, TEventLayer.LayerEnum layer) where T : Enum
        {
            var key = new KeyValuePair<int, TEventLayer.LayerEnum>(Convert.ToInt32(evt), layer);
            if (handlers.ContainsKey(key))
            {
                // An emptied list stays in the dictionary, and removing an absent handler does
                // nothing.
                handlers[key].Remove(handler);
            }
        }

        public void Publish<T>(T evt, params object[] paramList) where T : Enum
        {
            int key = Convert.ToInt32(evt);
            // Copying the dictionary and each list lets a handler subscribe or unsubscribe during
            // Publish without breaking the enumeration.
            foreach (var pair in new List<KeyValuePair<KeyValuePair<int, TEventLayer.LayerEnum>, List<GameEventHandler>>>(handlers))
            {
                if (pair.Key.Key == key)
                {
                    foreach (GameEventHandler handler in new List<GameEventHandler>(pair.Value))
                    {
                        handler(key, paramList);
                    }
                }
            }
        }
    }
}
