/*
 * Defines the contract of a streaming analytics tracker: a current State, a playback session
 * holding labels, timing and throttling settings, and many Notify methods through which the player
 * reports what happened. Each plain event comes in four overloads (no arguments, a position, a
 * label map, or both), and each change event adds its new value as a leading argument. Callers
 * observe transitions through the StateChanged event rather than by polling alone.
 */
using System.Collections.Generic;

using Android.Runtime;

namespace jalvoLio.Streaming
{
    public interface IStreamingAnalytics
    {
        /// <summary>
        /// No setter is exposed, so callers can read the state but cannot assign it through this
        /// interface.
        /// </summary>
        State CurrentState { get; }

        /// <summary>
        /// Also read-only here; among the members of this interface, only the CreatePlaybackSession
        /// overloads name session creation.
        /// </summary>
        IPlaybackSession PlaybackSession { get; }

        void Reset();

        /// <summary>
        /// PauseOnBufferingEnabled pairs by name with PauseOnBufferingInterval, and
        /// ThrottlingEnabled with ThrottlingDelay; the interface sets each flag and its number
        /// through separate properties.
        /// </summary>
        bool PauseOnBufferingEnabled { get; set; }

        bool ThrottlingEnabled { get; set; }

        /// <summary>
        /// These intervals, delays and offsets are plain long values, and the type states neither a
        /// unit nor a range, so any bounds have to come from the implementation.
        /// </summary>
        long PlaybackIntervalMergeTolerance { get; set; }

        long ThrottlingDelay { get; set; }

        long PauseOnBufferingInterval { get; set; }

        long KeepAliveInterval { get; set; }

        long LoadTimeOffset { get; set; }

        /// <summary>
        /// An array of maps whose values are nullable longs, so an entry may hold null as well as a
        /// number, and the array can carry several such maps.
        /// </summary>
        IReadOnlyDictionary<string, long?>[] HeartbeatIntervals { get; set; }

        /// <summary>
        /// Window length and offset have setters but no getters here, so once passed in they cannot
        /// be read back through this interface.
        /// </summary>
        void SetDVRWindowLength(long newDvrWindowLength);

        void SetDVRWindowOffset(long newDvrWindowOffset);

        void CreatePlaybackSession();

        /// <summary>
        /// Unlike the parameterless overload, this one accepts an initial label map together with
        /// the request for a new session.
        /// </summary>
        void CreatePlaybackSession(IReadOnlyDictionary<string, string> labels);

        /// <summary>
        /// SetLabel writes one name and SetLabels writes a whole map, while GetLabels returns an
        /// IReadOnlyDictionary, whose type offers no way to change entries, so changes go back
        /// through the setters.
        /// </summary>
        void SetLabel(string labelName, string labelValue);

        void SetLabels(IReadOnlyDictionary<string, string> labels);

        string GetLabel(string labelName);

        IReadOnlyDictionary<string, string> GetLabels();
        
        bool ContainsLabel(string name);

        /// <summary>
        /// Handlers receive StateChangedEventArgs; as with any C# event, a subscribed handler stays
        /// referenced by the tracker until it is removed with -=.
        /// </summary>
        event System.EventHandler<StateChangedEventArgs> StateChanged;

        bool NotifyPlay();

        bool NotifyPlay(long position);

        bool NotifyPlay(IReadOnlyDictionary<string, string> labels);

        /// <summary>
        /// When both are given, position always comes before labels, the same order used by every
        /// other overload in this interface that takes both.
        /// </summary>
        bool NotifyPlay(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyPause();

        bool NotifyPause(long position);

        bool NotifyPause(IReadOnlyDictionary<string, string> labels);

        bool NotifyPause(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyEnd();

        bool NotifyEnd(long position);

        bool NotifyEnd(IReadOnlyDictionary<string, string> labels);

        bool NotifyEnd(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyBufferStart();

        bool NotifyBufferStart(long position);

        bool NotifyBufferStart(IReadOnlyDictionary<string, string> labels);

        bool NotifyBufferStart(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyBufferStop();

        bool NotifyBufferStop(long position);

        bool NotifyBufferStop(IReadOnlyDictionary<string, string> labels);

        bool NotifyBufferStop(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyLoad();

        bool NotifyLoad(long position);

        bool NotifyLoad(IReadOnlyDictionary<string, string> labels);

        bool NotifyLoad(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyEngage();

        bool NotifyEngage(long position);

        bool NotifyEngage(IReadOnlyDictionary<string, string> labels);

        bool NotifyEngage(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifySeekStart();

        bool NotifySeekStart(long position);

        bool NotifySeekStart(IReadOnlyDictionary<string, string> labels);

        bool NotifySeekStart(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifySkipAd();

        bool NotifySkipAd(long position);

        bool NotifySkipAd(IReadOnlyDictionary<string, string> labels);

        bool NotifySkipAd(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyCustomEvent();

        bool NotifyCustomEvent(long position);

        bool NotifyCustomEvent(IReadOnlyDictionary<string, string> labels);

        bool NotifyCustomEvent(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyCallToAction();

        bool NotifyCallToAction(long position);

        bool NotifyCallToAction(IReadOnlyDictionary<string, string> labels);

        bool NotifyCallToAction(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyError();

        bool NotifyError(long position);

        bool NotifyError(IReadOnlyDictionary<string, string> labels);

        bool NotifyError(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyTransferPlayback();

        bool NotifyTransferPlayback(long position);

        bool NotifyTransferPlayback(IReadOnlyDictionary<string, string> labels);

        bool NotifyTransferPlayback(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyDRMFail();

        bool NotifyDRMFail(long position);

        bool NotifyDRMFail(IReadOnlyDictionary<string, string> labels);

        bool NotifyDRMFail(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyDRMApprove();

        bool NotifyDRMApprove(long position);

        bool NotifyDRMApprove(IReadOnlyDictionary<string, string> labels);

        bool NotifyDRMApprove(long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyDRMDeny();

        bool NotifyDRMDeny(long position);

        bool NotifyDRMDeny(IReadOnlyDictionary<string, string> labels);

        bool NotifyDRMDeny(long position, IReadOnlyDictionary<string, string> labels);

        /// <summary>
        /// From here on each family leads with its new value: an int for bitrate, playback rate and
        /// volume, and a string for window state, audio, video and subtitle tracks and CDN, with
        /// the optional position and labels after it in the usual order.
        /// </summary>
        bool NotifyChangeBitrate(int newBitrate);

        bool NotifyChangeBitrate(int newBitrate, long position);

        bool NotifyChangeBitrate(int newBitrate, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangeBitrate(int newBitrate, long position, IReadOnlyDictionary<string, string> labels);

        /// <summary>
        /// Playback rate is an int, so a fractional speed such as 1.5 cannot be passed directly and
        /// must be expressed as some integer.
        /// </summary>
        bool NotifyChangePlaybackRate(int newPlaybackRate);

        bool NotifyChangePlaybackRate(int newPlaybackRate, long position);

        bool NotifyChangePlaybackRate(int newPlaybackRate, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangePlaybackRate(int newPlaybackRate, long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangeVolume(int newVolume);

        bool NotifyChangeVolume(int newVolume, long position);

        bool NotifyChangeVolume(int newVolume, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangeVolume(int newVolume, long position, IReadOnlyDictionary<string, string> labels);

        /// <summary>
        /// Window state is a free string rather than an enum, so any value compiles and the
        /// signature does not limit it to a fixed set of names.
        /// </summary>
        bool NotifyChangeWindowState(string newState);

        bool NotifyChangeWindowState(string newState, long position);

        bool NotifyChangeWindowState(string newState, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangeWindowState(string newState, long position, IReadOnlyDictionary<string, string> labels);

        /// <summary>
        /// The track-change families take strings, so the signatures themselves do not exclude null
        /// or empty values; any such check belongs to the implementation.
        /// </summary>
        bool NotifyChangeAudioTrack(string newAudio);

        bool NotifyChangeAudioTrack(string newAudio, long position);

        bool NotifyChangeAudioTrack(string newAudio, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangeAudioTrack(string newAudio, long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangeVideoTrack(string newVideo);

        bool NotifyChangeVideoTrack(string newVideo, long position);

        bool NotifyChangeVideoTrack(string newVideo, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangeVideoTrack(string newVideo, long position, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangeSubtitleTrack(string newSubtitle);

        bool NotifyChangeSubtitleTrack(string newSubtitle, long position);

        bool NotifyChangeSubtitleTrack(string newSubtitle, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangeSubtitleTrack(string newSubtitle, long position, IReadOnlyDictionary<string, string> labels);

        /// <summary>
        /// The CDN family closes the interface and follows the same string pattern as the track
        /// changes above it.
        /// </summary>
        bool NotifyChangeCDN(string newCDN);

        bool NotifyChangeCDN(string newCDN, long position);

        bool NotifyChangeCDN(string newCDN, IReadOnlyDictionary<string, string> labels);

        bool NotifyChangeCDN(string newCDN, long position, IReadOnlyDictionary<string, string> labels);
    }
}
