/*
 * Defines the string keys that cutscene timeline messages are matched against. The first set holds
 * message names that the cutscene message handler compares ordinally, and the second holds the
 * channel prefixes that pick background music or sound.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

using EventArgs = System.EventArgs;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime
{
    public class CutSceneEventType
    {
        public const string NpcChatEvent = "NPCChat";
        public const string DestroyShipEvent = "DestroyShip";
        public const string PlayAudioEvent = "Audio";
        public const string CutSceneStopEvent = "OnCutsceneStopped";
    }

    public class CutSceneAudioChannelType
    {
        public const string BackGroundAudioChannel = "BG";
        public const string SoundAudioChannel = "Sound";
    }
}
