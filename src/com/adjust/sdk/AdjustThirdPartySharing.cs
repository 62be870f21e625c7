/*
 * Collects Adjust third-party sharing settings: an optional enabled flag and, per partner name, a
 * flat list of granular option strings.
 */
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class AdjustThirdPartySharing
    {
        /// <summary>
        /// Nullable, so null leaves the flag unset rather than false.
        /// </summary>
        internal bool?                               isEnabled;
        internal Dictionary<string, List<string>>    granularOptions;

        public void addGranularOption(string partnerName, string key, string value)
        {
            if (this.granularOptions == null)
            {
                this.granularOptions = new Dictionary<string, List<string>>();
            }
            if (!this.granularOptions.ContainsKey(partnerName))
            {
                this.granularOptions.Add(partnerName, new List<string>());
            }
            // Key then value are appended as consecutive entries, so each list alternates key,
            // value; nulls become empty strings to keep pairs aligned, e.g. ("p", "k", null) adds
            // "k", "".
            this.granularOptions[partnerName].Add(key ?? string.Empty);
            this.granularOptions[partnerName].Add(value ?? string.Empty);
        }
    }
}
