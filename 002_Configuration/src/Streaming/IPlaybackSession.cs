/*
 * Models a playback session and its current asset as two similar label stores, each with
 * single-label get, set, contains and remove, plus whole-map access through Labels. The session
 * hands out its asset from GetAsset, and SetAsset takes a label map, with an overload that adds a
 * loop flag.
 */
using System.Collections.Generic;

namespace jalvoLio.Streaming
{
    public interface IPlaybackSession
    {
        string GetLabel(string labelName);

        void SetLabel(string labelName, string labelValue);

        bool ContainsLabel(string labelName);

        void RemoveLabel(string labelname);

        IReadOnlyDictionary<string, string> Labels { get; set; }

        string PlaybackSessionId { get; }

        IAsset GetAsset();

        void SetAsset(IReadOnlyDictionary<string, string> labels);

        void SetAsset(IReadOnlyDictionary<string, string> labels, bool loop);
    }

    public interface IAsset
    {
        int ClipNumber { get; }

        string GetLabel(string labelName);

        void SetLabel(string labelName, string labelValue);

        bool ContainsLabel(string labelName);

        void RemoveLabel(string labelName);

        IReadOnlyDictionary<string, string> Labels
        {
            get;
            set;
        }

        bool AutoCalculatePositions { get; set; }
    }
}
