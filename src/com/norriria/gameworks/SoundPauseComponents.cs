/*
 * Pauses and resumes a set of audio sources by setting their pitch when global pause and live
 * events arrive. Awake subscribes both handlers on the audio event layer through the shared event
 * manager, and OnDestroy removes them with the same arguments. A pause event sets each pitch to
 * zero and a live event sets it to one.
 */
using com.norriria.gameworks;
using UnityEngine;

namespace com.norriria.gameworks
{
    public class SoundPauseComponents : MonoBehaviour,IGameEventReceiver
    {
        /// <summary>
        /// Null entries are skipped, and a null array makes pausing and resuming do nothing.
        /// </summary>
        public AudioSource[] CAudiosources;

        void Awake()
        {
            RegisterEvents();
        }

        void OnDestroy()
        {
            UnRegisterEvents();
        }

        public void PauseSound()
        {
            if (CAudiosources == null)
                return;
            for (int i = 0; i < CAudiosources.Length; i++)
            {
                // Pitch zero holds playback in place instead of stopping the source.
                if(CAudiosources[i] != null)
                    CAudiosources[i].pitch = 0f;
            }
        }

        public void RevertSound()
        {

            if (CAudiosources == null)
                return;
            for (int i = 0; i < CAudiosources.Length; i++)
            {
                // Resets to 1 rather than any earlier pitch, so a custom pitch is lost after a
                // pause.
                if (CAudiosources[i] != null)
                    CAudiosources[i].pitch = 1f;
            }

        }

        /// <summary>
        /// The event key and parameters are ignored.
        /// </summary>
        public void SEND_GAME_PAUSE(int key, params object[] paramList)
        {
            Debug.LogWarning("SoundPauseEvents::SEND_GAME_PAUSE");
            PauseSound();
        }

        public void SEND_GAME_LIVE(int key, params object[] paramList)
        {
            Debug.LogWarning("SoundPauseEvents::SEND_GAME_LIVE");
            RevertSound();
        }

        /***
        *EVENTS METHODS
        */
        public void RegisterEvents()
        {
            /*EVENTS REGISTER*/
            Singleton<GameEventMgr>.Instance.Subscribe<TGlobalEvents>(TGlobalEvents.PAUSE_GAME, SEND_GAME_PAUSE, TEventLayer.LayerEnum.AUDIO_EVT);
            Singleton<GameEventMgr>.Instance.Subscribe<TGlobalEvents>(TGlobalEvents.LIVE_GAME, SEND_GAME_LIVE, TEventLayer.LayerEnum.AUDIO_EVT);
        }

        public void UnRegisterEvents()
        {

            /*EVENTS UNREGISTER*/
            Singleton<GameEventMgr>.Instance.Unsubscribe<TGlobalEvents>(TGlobalEvents.PAUSE_GAME, SEND_GAME_PAUSE, TEventLayer.LayerEnum.AUDIO_EVT);
            // These arguments must match the Subscribe call for the handler to be removed.
            Singleton<GameEventMgr>.Instance.Unsubscribe<TGlobalEvents>(TGlobalEvents.LIVE_GAME, SEND_GAME_LIVE, TEventLayer.LayerEnum.AUDIO_EVT);

        }
    }
}
