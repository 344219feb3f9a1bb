/*
 * Offers a smaller tracking surface: start an advertisement or a content part as video or audio,
 * each with a metadata map and an AdType or ContentType, then Stop.
 */
using System.Collections.Generic;
namespace jalvoLio.Streaming
{
    public interface IReducedRequirementsStreamingAnalytics
    {
        void PlayVideoAdvertisement(IReadOnlyDictionary<string, string> metadata, AdType mediaType);

        void PlayAudioAdvertisement(IReadOnlyDictionary<string, string> metadata, AdType mediaType);

        void PlayVideoContentPart(IReadOnlyDictionary<string, string> metadata, ContentType mediaType);

        void PlayAudioContentPart(IReadOnlyDictionary<string, string> metadata, ContentType mediaType);

        void Stop();
    }
}
