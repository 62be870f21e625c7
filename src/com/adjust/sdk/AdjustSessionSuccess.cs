/*
 * Holds an Adjust session-success result with Adid, message, timestamp and a parsed JSON response
 * that can be rebuilt from a string or serialized back.
 */
using System.Collections.Generic;
using AdjustSdk.Pcm;
using AdjustSdk.Pcm.Json;

namespace com.adjust.sdk
{
    public class AdjustSessionSuccess
    {
        public string Adid { get; set; }
        public string Message { get; set; }
        public string Timestamp { get; set; }
        public Dictionary<string, object> JsonResponse { get; set; }

        public void BuildJsonResponseFromString(string jsonResponseString)
        {
            // The raw string passes through AdjustUtils.ReadJsonResponse before being
            // deserialized.
            JsonResponse = AdjustJson.Deserialize(AdjustUtils.ReadJsonResponse(jsonResponseString));
        }

        public string GetJsonResponse()
        {
            return AdjustJson.Serialize(JsonResponse);
        }
    }
}
