/*
 * Gives each streaming event a fixed integer code, from Play at 0 up to Cdn at 26, with Undefined
 * at -1 outside that range.
 */
using System;
using Android.Runtime;

namespace jalvoLio.Streaming
{
    public enum EventType : int
    {
        /// <summary>
        /// Every member has an explicit value, so reordering or inserting members leaves existing
        /// codes unchanged.
        /// </summary>
        Undefined = -1,
        Play = 0,
        Pause = 1,
        PauseOnBuffering = 2,
        End = 3,
        Buffer = 4,
        BufferStop = 5,
        KeepAlive = 6,
        HeartBeat = 7,
        Custom = 8,
        Load = 9,
        Start = 10,
        SeekStart = 11,
        AdSkip = 12,
        Cta = 13,
        Error = 14,
        Transfer = 15,
        DrmFailed = 16,
        DrmApproved = 17,
        DrmDenied = 18,
        BitRate = 19,
        PlaybackRate = 20,
        Volume = 21,
        WindowState = 22,
        Audio = 23,
        Video = 24,
        Subs = 25,
        Cdn = 26,
    }
}
